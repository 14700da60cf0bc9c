/*
 * Missile weapon that, when it collides, damages the Character it struck and each other
 * "Enemy"-tagged object closer than aoe. It then removes itself and spawns its own explosion. A
 * target whose hit call returns true is destroyed and replaced by its explosion, and drops its
 * power-up at helicopter height if it has one.
 */
using UnityEngine;

public class Missile : Weapon {

	public GameObject explosionResource;

	private float aoe;

	public override void Start () {
		deathTime = 0.01f;

		base.Start ();
		speed = 100;
		aoe = 15;
	}
	
	public override void Update () {
		base.Update ();
	}

	public override void OnCollisionEnter (Collision collision) {
		Character ch = collision.gameObject.GetComponent<Character>();
		// ch is null when the struck object has no Character, and then only the area pass runs.
		if(ch && ch.hit(damage)) {
			Destroy(collision.gameObject);

			GameObject go = Instantiate(ch.ExplosionResource) as GameObject;
			go.transform.position = ch.transform.position;

			if(ch.PowerUpResource) {
				GameObject powerUp = Instantiate(ch.PowerUpResource) as GameObject;
				powerUp.transform.position = new Vector3(ch.transform.position.x, Globals.HELICOPTER_Y, ch.transform.position.z);
			}
		}

		//Check for areas of effect
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Enemy")) {
			// Skipping the struck object stops the missile from hitting it a second time.
			if(gameObject != collision.gameObject) {
				checkAOE(gameObject);
			}
		}

		// Unity's Destroy takes effect at the end of the frame, so the collider is switched off
		// first to stop further collisions before then.
		GetComponent<BoxCollider>().enabled = false;
		Destroy(this.gameObject);

		GameObject go2 = Instantiate(explosionResource) as GameObject;
		go2.transform.position = this.gameObject.transform.position;
	}

	protected virtual void checkAOE(GameObject gameObject) {
		// With aoe 15, an enemy 10 units away is hit, and one exactly 15 away is not.
		if(Vector3.Distance(gameObject.transform.position, transform.position) < aoe) {
			Character ch = gameObject.gameObject.GetComponent<Character>();

			if(ch.hit(damage)) {
				Destroy(gameObject.gameObject);
				
				GameObject go = Instantiate(ch.ExplosionResource) as GameObject;
				go.transform.position = ch.transform.position;

				if(ch.PowerUpResource) {
					GameObject powerUp = Instantiate(ch.PowerUpResource) as GameObject;
					powerUp.transform.position = new Vector3(ch.transform.position.x, Globals.HELICOPTER_Y, ch.transform.position.z);
				}
			}
		}
	}
}
