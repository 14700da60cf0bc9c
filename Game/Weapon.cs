/*
 * Base for projectiles. Start copies deathTime into timer, so subclasses set it before calling
 * base.Start, and then plays one random AudioSource, muted when Globals.getMute() is true. Update
 * moves the object along its forward axis at speed units per second and destroys it below y -10 or
 * above y 150. On contact, hit(damage) is called on any Character struck; when that returns true,
 * the target is destroyed and an explosion spawns there, plus any power-up at
 * Globals.HELICOPTER_Y.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	protected float speed;
	protected float deathTime;
	protected float timer;
	
	public float damage;
	public float Damage
	{
		get
		{
			return damage;
		}
		set
		{
			damage = value;
		}
	}
	
	
	// Use this for initialization
	public virtual void Start () {
		// Death time
		timer = deathTime;
		
		// Sound lol
		if(GetComponents<AudioSource>().Length>0)
		{
			// A random value of 0.7 with 3 sources gives index 2.
			int index = Mathf.FloorToInt(Random.value*GetComponents<AudioSource>().Length);
			AudioSource source = GetComponents<AudioSource>()[index];
			if(Globals.getMute())
			{
				source.volume = 0.0f;
			}
			source.Play();
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		transform.Translate(transform.forward*speed*Time.deltaTime, Space.World);
		// Bullet will be out of scope
		if(transform.position.y<-10.0f || transform.position.y>150.0f)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the code after it still runs.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Destroy missile after weapon
		Destroy(gameObject);
		
		// Colliders
		GetComponent<BoxCollider>().enabled = false;
		
		// Look for target to destroy
		Character target = collision.gameObject.GetComponent<Character>();
		if(target && target.hit(damage))
		{
			// Destroy target
			Destroy(collision.gameObject);
			GameObject explosion = Instantiate(target.ExplosionResource) as GameObject;
			explosion.transform.position = target.transform.position;
			
			// PowerUp
			if(target.PowerUpResource)
			{
				GameObject powerUp = Instantiate(target.PowerUpResource) as GameObject;
				powerUp.transform.position = new Vector3(target.transform.position.x, Globals.HELICOPTER_Y, target.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Same damage path as OnCollisionEnter, but the weapon itself is not destroyed here; only its
	/// BoxCollider is turned off.
	/// </summary>
	public virtual void OnTriggerEnter(Collider collider)
	{
		// Colliders
		GetComponent<BoxCollider>().enabled = false;
		
		// Look for target to destroy
		Character target = collider.gameObject.GetComponent<Character>();
		if(target && target.hit(damage))
		{
			// Destroy target
			Destroy(collider.gameObject);
			GameObject explosion = Instantiate(target.ExplosionResource) as GameObject;
			explosion.transform.position = target.transform.position;
			
			// PowerUp
			if(target.PowerUpResource)
			{
				GameObject powerUp = Instantiate(target.PowerUpResource) as GameObject;
				powerUp.transform.position = new Vector3(target.transform.position.x, Globals.HELICOPTER_Y, target.transform.position.z);
			}
		}
	}
}
