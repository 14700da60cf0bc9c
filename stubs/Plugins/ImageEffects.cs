// Stand-ins for three camera image effects, written for this project: they would only change how
// the picture looks, so each is a component with nothing but what a MonoBehaviour has.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}

public class NoiseEffect : MonoBehaviour
{
}

public class Fisheye : MonoBehaviour
{
}
