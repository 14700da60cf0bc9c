/*
 * Switches a night-vision look on and off with the N key, enabling or disabling the required
 * grayscale, noise and fisheye effects together and removing sun shadows while it is on.
 */
using UnityEngine;

[RequireComponent(typeof (GrayscaleEffect))]
[RequireComponent(typeof (NoiseEffect))]
[RequireComponent(typeof (Fisheye))]
public class NightVision : MonoBehaviour {

	protected GrayscaleEffect grayscale;
	protected NoiseEffect noise;
	protected Fisheye fisheye;
	
	public bool on;
	public bool On
	{
		get
		{
			return on;
		}
		set
		{
			// Needs Start to have run first, since the three effect fields are fetched there.
			fisheye.enabled = noise.enabled = grayscale.enabled = on = value;
			// Light fade
			Light light = GameObject.FindGameObjectWithTag("SunLight").GetComponent<Light>();
			light.shadowStrength = on?0.0f:0.75f;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Fx
		grayscale = GetComponent<GrayscaleEffect>();
		noise = GetComponent<NoiseEffect>();
		fisheye = GetComponent<Fisheye>();
		
		fisheye.enabled = noise.enabled = grayscale.enabled = on;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.N))
		{
			On = !On;
		}
	}
}
