using UnityEngine;

public class MissileCache : PowerUp {
	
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
		// Each pickup adds ten regular missiles to the hero's count.
		user.NumOfMissiles+=10.0f;
	}
}
