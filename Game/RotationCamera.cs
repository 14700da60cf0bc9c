using UnityEngine;

/// <summary>
/// Orbits the target at its starting horizontal distance, keeps its own height and always faces the
/// target.
/// </summary>
public class RotationCamera : MonoBehaviour {
	public GameObject target;
		
	// constants
	private float distance;
	private float angle;
	
	// Use this for initialization
	void Start () {
		// Get constant values
		distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), 
											new Vector2(target.transform.position.x, target.transform.position.z));
		// The orbit angle in radians at which Update puts the camera where it stands now.
		angle = Mathf.Atan2(target.transform.position.z - transform.position.z, 
												target.transform.position.x - transform.position.x);
		Debug.Log(angle);
	}
	
	// Update is called once per frame
	void Update () {
		// Angle is in radians and drops by π/14 each second, so one full orbit takes 2π / (π/14) =
		// 28 seconds.
		angle -= Time.deltaTime*Mathf.PI/14.0f;
		transform.position = new Vector3(target.transform.position.x-distance*Mathf.Cos(angle),
											transform.position.y,
											target.transform.position.z-distance*Mathf.Sin(angle));
		transform.LookAt(target.transform.position);
	}
}
