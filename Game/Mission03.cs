/*
 * Two-stage rescue: pick up the platoon and return it to base at (-106, -324), then fly to a
 * second site and pick up one more load to finish. Destroying the HostageGroup object on pickup
 * removes that group from the scene, and the boundaries widen once the platoon is delivered.
 */
using UnityEngine;

public class Mission03 : Mission
{
	static string[] objectives = {
		"Your platoon is in conflict with enemy troops and they need medical care.",
		"Return them back to base!",
		"The Captain was not with them. He is held captive at enemy base nearby. Go and free him!.",
		"Mission accomplished!"
	};
	
	public Mission03 () : base(new Rect(-500, -500, 1000, 3000), objectives)
	{
		nextMission = "Mission04";
		prevMission = "Mission02";
		thisMission = "Mission03";
		
		introTitle = titles[2];
		outroTitle = titles[3];
		
		introDescription = descriptions[2];
		outroDescription = descriptions[3];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(3, 1933);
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
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers > 0) {
				objective = 1;
				
				Destroy(GameObject.FindGameObjectWithTag("HostageGroup"));
				
				objectivePosition = new Vector2(-106, -324);
			}
			break;
		case 1:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers == 0) {
				objective = 2;
				
				// Width 3000 extends x to 2500, so the second site at x 2041 now lies inside the
				// area.
				boundaries = new Rect(-500, -500, 3000, 1000);
				
				objectivePosition = new Vector2(2041, -144);
			}
			break;
		case 2:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers > 0) {
				// Objective 3 is the last index, so picking up the captive ends the mission
				// without a return flight.
				objective = 3;
			}
			break;
		}
		
		// Failure needs life exactly 0, and once objective is -1 no case matches.
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
