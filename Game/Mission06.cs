/*
 * Points the marker at the Headquarters-tagged object, limits the helicopter to 3 missiles and no
 * homing missiles, and finishes once that object no longer exists.
 */
using UnityEngine;

public class Mission06 : Mission
{
	static string[] objectives = {
		"Destroy the building in which Enemy 6 is hiding.",
		"Mission accomplished!"
	};
	
	public Mission06 () : base(new Rect(-750, -5500, 1500, 4000), objectives)
	{
		nextMission = "Mission07";
		prevMission = "Mission05";
		thisMission = "Mission06";
		
		introTitle = titles[5];
		outroTitle = titles[6];
		
		introDescription = descriptions[5];
		outroDescription = descriptions[6];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(GameObject.FindGameObjectWithTag("Headquarters").transform.position.x, GameObject.FindGameObjectWithTag("Headquarters").transform.position.z);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfMissiles = 3.0f;
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfHomingMissiles = 0.0f;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
	}
	
	public override void InternalUpdate ()
	{
		base.InternalUpdate ();
		
		switch (objective) {
		case 0:
			// FindGameObjectWithTag gives null when no such object remains, which compares equal
			// to false.
			if (GameObject.FindGameObjectWithTag("Headquarters") == false) {
				objective = 1;
			}
			break;
		}
		
		// Failure needs life exactly 0; once objective is -1 the switch no longer matches.
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
