using UnityEngine;

public class SamSite : Enemy {
	
	// Use this for initialization
	public override void Start () {
		// The base Start runs first for Head/Gun. maxRange stays at ALERT_RANGE.
		base.Start();
		minRange = 100.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
}
