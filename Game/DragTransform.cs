/*
 * An empty component listed in the Add Component menu under Scripts.
 */
using UnityEngine;

[AddComponentMenu("Scripts/DragTransform")]
public class DragTransform : MonoBehaviour {
	
}
