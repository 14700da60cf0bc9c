using UnityEngine;

public class OldBunker : Bunker {
	
	// Use this for initialization
	public override void Start () {
		// Same as Bunker. Both overrides only forward to the base.
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
}
