using UnityEngine;

public class HomingMissileCache : PowerUp {
	
	// Use this for initialization
	public override void Start () {
		// Super call
		base.Start();
	}
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	protected override void Refill()
	{
		// Super call
		base.Refill();
		// Each pickup adds four homing missiles to the hero's count.
		user.NumOfHomingMissiles+=4.0f;
	}
}
