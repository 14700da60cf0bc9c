using UnityEngine;

public class Bunker : Enemy {

	// Use this for initialization
	public override void Start () {
		// The base Start runs first, so Head and Head/Gun children must exist.
		base.Start();
		minRange = 100.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
}
