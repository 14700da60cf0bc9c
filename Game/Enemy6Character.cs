using UnityEngine;

public class Enemy6Character : Character {

	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}

	public override bool hit(float damage)
	{
		base.hit(damage);
		// Health never stays below a third of its maximum. For example, with health 90 it stops at
		// 30, and the call always returns false.
		if (currentHealth < health/3) {
			currentHealth = health/3;
		}
		return false;
	}
}
