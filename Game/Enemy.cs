/*
 * Turret logic for ground enemies that fire at one target object, the helicopter. Each frame the
 * target's distance switches the alert state. Coming within ALERT_RANGE adds this object to the
 * target's HelicopterController enemy list and starts any attached AIActor. Going beyond
 * UNALERT_RANGE removes it again. While alerted, the Head child turns toward the target, and the
 * Gun child fires when range, aim, reload time and line of sight allow. Subclasses override Start
 * and Update and call these versions when they need them.
 */
using UnityEngine;

[RequireComponent(typeof(Character))]
public class Enemy : MonoBehaviour {
	
	protected GameObject head;
	protected GameObject gun;
	
	protected float maxRange = Globals.ALERT_RANGE;
	
	protected float minRange;
	
	public float fireRate = 1.0f;
	protected float fireTime;
	protected float headRotationSpeed = 100f; 
	protected float aimAngle = 10;
	public float fireAngle;
	
	
	protected bool alerted = false;
	
	public GameObject enemy;
	public GameObject bulletResource;

	public virtual void Start () {
		// Needs a child named Head with a child named Gun; Update uses both.
		head = transform.FindChild("Head").gameObject;
		gun = transform.FindChild("Head").transform.FindChild("Gun").gameObject;
	}

	public virtual void Update () {
		if(enemy != null)
		{
			float dist = Vector3.Distance(transform.position, enemy.transform.position);
			if(!alerted && dist < Globals.ALERT_RANGE)
			{
				alerted = true;
				if(GetComponent<AIActor>())
					GetComponent<AIActor>().Calculate = true;
				enemy.GetComponent<HelicopterController>().Enemies.Add(gameObject);
			} 
			else if (alerted && dist > Globals.UNALERT_RANGE)
			{
				enemy.GetComponent<HelicopterController>().Enemies.Remove(gameObject);
				
				alerted = false;
			}
			
			if(alerted)
			{
				// Rad2Deg turns radians into degrees. Atan2(dx, dz) gives yaw with 0 along +Z,
				// shifted into 0–360 like eulerAngles.y. A target due +X gives 90.
				float angle = Mathf.Rad2Deg * Mathf.Atan2(enemy.transform.position.x - transform.position.x, enemy.transform.position.z - transform.position.z);
				
				if(angle < 0)
					angle += 360;
				if (Time.timeScale > 0.5f) {
					head.transform.rotation = Quaternion.RotateTowards(head.transform.rotation, Quaternion.Euler(0, angle, 0), headRotationSpeed * Time.deltaTime);
				}
				fireTime += Time.deltaTime;
				if(dist > minRange && dist < maxRange)
				{
					// Fires only when the head's yaw is within aimAngle of the bearing, more than
					// fireRate seconds have passed, and nothing lies on the line from the gun to
					// the target.
					if(InRange(angle, head.transform.eulerAngles.y, aimAngle) && fireTime > fireRate && !Physics.Linecast(gun.transform.position, enemy.transform.position))
					{
						fireTime = 0;
						GameObject flyingBullet = (GameObject)Instantiate(bulletResource);
						flyingBullet.layer = LayerMask.NameToLayer("EnemyBullets");
						flyingBullet.transform.position = gun.transform.position;
						flyingBullet.transform.LookAt(enemy.transform.position);
						// Pitch and yaw each get a random offset of up to fireAngle degrees, and
						// roll is set to zero.
						flyingBullet.transform.eulerAngles = new Vector3(flyingBullet.transform.eulerAngles.x + Random.Range(-fireAngle, fireAngle),
													flyingBullet.transform.eulerAngles.y + Random.Range(-fireAngle, fireAngle), 0);
						if(gun.GetComponent<ParticleSystem>())
							gun.GetComponent<ParticleSystem>().Play();
					}
					else if(gun.GetComponent<ParticleSystem>())
						gun.GetComponent<ParticleSystem>().Stop();
				}
				else if(gun.GetComponent<ParticleSystem>())
					gun.GetComponent<ParticleSystem>().Stop();
			}
		}
	}
	
	// Checks if a value is in range with a center and offset
	public bool InRange(float value, float center, float offset)
	{
		// Both ends are included: center 90 with offset 10 accepts 80 to 100.
		return value >= center - offset && value <= center + offset;
	}
	
	// Getter for enemy status
	public bool Alerted {
		get {return alerted;} 
	}
	
	// Called when enemy is destroyed while playing game. Removes enemy gameobject from HelicopterController's enemy list.
	public virtual void OnDestroy() {
		if(enemy != null)
			enemy.GetComponent<HelicopterController>().Enemies.Remove(gameObject);
	}
}
