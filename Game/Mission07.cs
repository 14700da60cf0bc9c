/*
 * Chase mission: the helicopter's MovementLimit is set to (100, 100), it gets 10 missiles and 10
 * homing missiles, and the marker follows the Enemy6-tagged object. The objective completes when
 * that object passes z = -8000, whether or not the convoy was destroyed.
 */
using UnityEngine;

public class Mission07 : Mission
{
	static string[] objectives = {
		"We have lost the target.\n Destroy as much of the convoy as you can.",
		"Mission accomplished!"
	};
	
	public Mission07 () : base(new Rect(-500, -8500, 1000, 4000), objectives)
	{
		nextMission = "Mission08";
		prevMission = "Mission06";
		thisMission = "Mission07";
		
		introTitle = titles[6];
		outroTitle = titles[7];
		
		introDescription = descriptions[6];
		outroDescription = descriptions[7];
	}
	
	public override void Start ()
	{
		base.Start();
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().MovementLimit = new Vector2(100, 100);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfMissiles = 10.0f;
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfHomingMissiles = 10.0f;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
		
		// Refreshed every frame after base.Update, so the marker tracks the moving target.
		objectivePosition = new Vector2(GameObject.FindGameObjectWithTag("Enemy6").transform.position.x, GameObject.FindGameObjectWithTag("Enemy6").transform.position.z);
	}
	
	public override void InternalUpdate ()
	{
		base.InternalUpdate ();
		
		switch (objective) {
		case 0:
			// Boundaries reach -8500 on the second axis, so the target crosses -8000 inside the
			// area.
			if (GameObject.FindGameObjectWithTag("Enemy6").transform.position.z < -8000) {
				objective = 1;
			}
			break;
		}
		
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
