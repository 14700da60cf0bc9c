using UnityEngine;

/// <summary>
/// deathTime is set before base.Start copies it into timer; at 320, this is the fastest weapon
/// shown.
/// </summary>
public class Bullet : Weapon {
	// Use this for initialization
	public override void Start () {
		// New death time
		this.deathTime = 0.03f;
		
		// Super start
		base.Start();
		
		// New speed
		speed = 320.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		// Super update
		base.Update();
	}
	public override void OnCollisionEnter(Collision collision)
	{
		// Super collision
		base.OnCollisionEnter(collision);
	}
}
