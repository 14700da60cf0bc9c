using UnityEngine;

public class Cross : PowerUp {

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
		// Base Refill runs first, then the pickup heals the hero's Character.
		user.gameObject.GetComponent<Character>().heal();
	}
}
