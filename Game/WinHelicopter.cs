/*
 * Animates a decorative hovering helicopter. The rotors spin at 400 and 600 degrees per second.
 * Each frame the object is nudged vertically by 0.01 times the sine of a phase advancing 0.8π per
 * second, a 2.5 s cycle, and yawed by 0.02 times the sine of a phase advancing 0.25π, an 8 s
 * cycle.
 */
using UnityEngine;

public class WinHelicopter : MonoBehaviour {
	protected GameObject body;
	protected GameObject mainRotor;
	protected GameObject tailRotor;
	protected float heightOffset;
	protected float angleOffset;
	protected float heightFrequency = 0.8f*Mathf.PI;
	protected float heightAmplitude = 0.01f;
	protected float angleFrequency = 0.25f*Mathf.PI;
	protected float angleAmplitude = 0.02f;

	// Use this for initialization
	void Start () {
		body = transform.FindChild("Body").gameObject;
		mainRotor = transform.FindChild("MainRotor").gameObject;
		tailRotor = transform.FindChild("TailRotor").gameObject;
		// The starting phase is a random value between -0.01 and 0.01.
		heightOffset = Random.value*2.0f*heightAmplitude-heightAmplitude;
	}
	
	// Update is called once per frame
	void Update () {
		// Decorative rotors
		float mainRotorFrequency = 400.0f;
		float tailRotorFrequency = 600.0f;
		
		mainRotor.transform.Rotate(0.0f, mainRotorFrequency*Time.deltaTime, 0.0f);
		tailRotor.transform.Rotate(tailRotorFrequency*Time.deltaTime, 0.0f, 0.0f);
		
		// New move code
		heightOffset+=heightFrequency*Time.deltaTime;
		transform.Translate(0.0f, heightAmplitude*Mathf.Sin(heightOffset), 0.0f, Space.Self);
		
		// New rotation code
		angleOffset+=angleFrequency*Time.deltaTime;
		transform.Rotate(0.0f, angleAmplitude*Mathf.Sin(angleOffset), 0.0f, Space.Self);
	}
}
