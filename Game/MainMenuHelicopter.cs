/*
 * Starts the land animation ten seconds into the clip and spins the main rotor at 200 degrees per
 * second around y and the tail rotor at 300 degrees per second around x, scaled by frame time.
 */
using UnityEngine;

public class MainMenuHelicopter : MonoBehaviour
{
	protected GameObject body;
	protected GameObject mainRotor;
	protected GameObject tailRotor;
	protected GameObject leftMachineGun;
	protected GameObject rightMachineGun;
	
	// Use this for initialization
	void Start ()
	{
		body = transform.FindChild("Body").gameObject;
		mainRotor = transform.FindChild("MainRotor").gameObject;
		tailRotor = transform.FindChild("TailRotor").gameObject;
		
		animation.Play("land");
		animation["land"].time = 10;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float mainRotorSpeed = 200; // deg/sec.
		float tailRotorSpeed = 300;
		
		mainRotor.transform.Rotate(0, mainRotorSpeed * Time.deltaTime, 0);
		tailRotor.transform.Rotate(tailRotorSpeed * Time.deltaTime, 0, 0);
	}
}
