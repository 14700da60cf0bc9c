using UnityEngine;

/// <summary>
/// Base pickup: collected when the MI24 comes within 30 units on the XZ plane, with height ignored;
/// subclasses override Refill.
/// </summary>
public class PowerUp : MonoBehaviour {
	protected HelicopterController user;
	protected GameObject powerUp;
	protected float rotationSpeed = 100.0f;
	// Use this for initialization
	public virtual void Start () {
		// Hero
		user = GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>();
		
		// Sub gameObjects
		powerUp = transform.FindChild("PowerUp").gameObject;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Check for instance
		if(user)
		{
			// Get distance
			if(Vector2.Distance(new Vector2(user.transform.position.x, user.transform.position.z), new Vector2(transform.position.x, transform.position.z))<30.0f)
			{
				// Destroy takes effect at the end of the frame, so the spin below still runs this
				// frame.
				Refill ();
				Destroy(gameObject);
			}
		}
		
		// Rotate again
		float delta = rotationSpeed*Time.deltaTime;
		powerUp.transform.Rotate(delta, delta, delta);
	}
	
	protected virtual void Refill()
	{
		
	}
}
