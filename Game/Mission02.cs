/*
 * Rescue mission: picking up any passenger moves the marker to the base at (-106, -324), and
 * dropping everyone there reaches the final objective. Zero helicopter life marks the mission
 * failed.
 */
using UnityEngine;

public class Mission02 : Mission
{
	static string[] objectives = {
		"Your platoon has been captured! They are kept at the small enemy base nearby. Go there and rescue them.",
		"Return your platoon back to base!",
		"Mission accomplished!"
	};
	
	/// <summary>
	/// Boundaries span x from -2500 to 500 and the second axis from -500 to 500.
	/// </summary>
	public Mission02 () : base(new Rect(-2500, -500, 3000, 1000), objectives)
	{
		nextMission = "Mission03";
		prevMission = "Mission01";
		thisMission = "Mission02";
		
		introTitle = titles[1];
		outroTitle = titles[2];
		
		introDescription = descriptions[1];
		outroDescription = descriptions[2];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(-2004, -152);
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
				
				objectivePosition = new Vector2(-106, -324);
			}
			break;
		case 1:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers == 0) {
				objective = 2;
			}
			break;
		}
		
		// The -1 guard keeps a failed mission failed; no switch case matches -1, so progress
		// stops.
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
