/*
 * Draws a targeting reticle on helicopterController.Target. Two rings spin in opposite directions
 * at 180 degrees per second, the reticle jumps to the target each frame, and a camera-facing
 * health bar takes its width from the target's Life.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	public HelicopterController helicopterController;
	protected GameObject innerCircle, outherCircle, healthBar;
	protected float rotationSpeed = 180.0f;
	// Use this for initialization
	void Start () {
		innerCircle = transform.FindChild("InnerCircle").gameObject;
		outherCircle = transform.FindChild("OutherCircle").gameObject;
		healthBar = transform.FindChild("HealthBar").gameObject;
		// All three renderers start hidden and stay so until a target exists.
		outherCircle.renderer.enabled = innerCircle.renderer.enabled = healthBar.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		innerCircle.transform.Rotate(0.0f, Time.deltaTime*rotationSpeed, 0.0f);
		outherCircle.transform.Rotate(0.0f, -Time.deltaTime*rotationSpeed, 0.0f);
		
		// Proper orientation for health bar
		healthBar.transform.LookAt(GameObject.FindGameObjectWithTag("MainCamera").transform.position);
		healthBar.transform.rotation = Camera.main.transform.rotation;
		// The LookAt result above is replaced by a copy of the camera rotation, which is then
		// tilted -90 degrees about x.
		healthBar.transform.Rotate(-90.0f, 0.0f, 0.0f);
		
		// Check for target
		if (helicopterController.Target){
			outherCircle.renderer.enabled = innerCircle.renderer.enabled = healthBar.renderer.enabled = true;
			
			// Set position
			transform.position = helicopterController.Target.transform.position;
		}
		else
		{
			outherCircle.renderer.enabled = innerCircle.renderer.enabled = healthBar.renderer.enabled = false;
		}
		
		// Check for target again to set health bar position
		if(helicopterController.Target)
		{
			// Life goes straight into the x scale, so a Life of 0.5 draws the bar at scale 0.5.
			healthBar.transform.localScale = new Vector3(helicopterController.Target.GetComponent<Character>().Life, 
															healthBar.transform.localScale.y, 
															healthBar.transform.localScale.z);
		}
	}
}
