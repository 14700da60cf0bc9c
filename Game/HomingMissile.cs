using UnityEngine;

/// <summary>
/// The target comes from outside through the Target property; with none set, the missile flies
/// straight.
/// </summary>
public class HomingMissile : Missile {
	protected GameObject target;
	protected float rotationSpeed = 2.0f;
	// Use this for initialization
	public override void Start () {
		// Time of destruction
		this.deathTime = 0.01f;
		
		// Super call
		base.Start();
		
		//Speed
		speed = 100.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		// Target
		if(target)
		{
			// Turns a rotationSpeed*deltaTime fraction of the way toward the target each frame,
			// for example 2 × 0.016 ≈ 3% at 60 fps.
			transform.rotation = Quaternion.Slerp(transform.rotation, 
											Quaternion.LookRotation(target.transform.position - transform.position), 
											rotationSpeed*Time.deltaTime);
		}
		// SUper call
		base.Update();
	}
	public override void OnCollisionEnter(Collision collision)
	{
		// Super call
		base.OnCollisionEnter(collision);
	}
	public GameObject Target
	{
		get
		{
			return target;
		}
		set
		{
			target = value;
		}
	}
}
