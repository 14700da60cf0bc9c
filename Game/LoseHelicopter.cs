using UnityEngine;

public class LoseHelicopter : MonoBehaviour
{
	protected GameObject mainRotor;
	
	// Use this for initialization
	void Start ()
	{
		mainRotor = transform.FindChild("MainRotor").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only the main rotor turns on the defeat screen.
		float mainRotorSpeed = 100; // deg/sec.
		
		mainRotor.transform.Rotate(0, mainRotorSpeed * Time.deltaTime, 0);
	}
}
