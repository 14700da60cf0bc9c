/*
 * Starts with one passenger aboard and a reloaded weapon stock, then requires fewer than half of
 * the Enemy-tagged objects to remain before the marker moves south to (96, -2256); landing there
 * with no passengers left completes the mission.
 */
using UnityEngine;

public class Mission04 : Mission
{
	static string[] objectives = {
		"Return captain back to base.",
		"We have taken up shelter in secondary base. Bring The Captain here.",
		"Mission accomplished!"
	};
	
	public Mission04 () : base(new Rect(-500, -500, 3000, 1000), objectives)
	{
		nextMission = "Mission05";
		prevMission = "Mission03";
		thisMission = "Mission04";
		
		introTitle = titles[3];
		outroTitle = titles[4];
		
		introDescription = descriptions[3];
		outroDescription = descriptions[4];
	}
	
	protected int numberOfEnemies;
	
	public override void Start ()
	{
		base.Start();
		
		helicopter.GetComponent<HelicopterController>().NumberOfPassengers = 1;
		
		objectivePosition = new Vector2(-106, -324);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfMissiles = 10.0f;
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfHomingMissiles = 3.0f;
		
		// Counted once at start; objective 0 compares the live count with this.
		numberOfEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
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
			// Integer division: with 9 enemies the threshold is 4, so objective 0 ends when 3 or
			// fewer remain.
			if (GameObject.FindGameObjectsWithTag("Enemy").Length < numberOfEnemies / 2) {
				objective = 1;
				
				// The new boundaries reach from -2500 to 500 on the second axis, taking in the
				// southern base.
				boundaries = new Rect(-500, -2500, 1000, 3000);
				
				objectivePosition = new Vector2(96, -2256);
			}
			break;
		case 1:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers == 0) {
				objective = 2;
			}
			break;
		}
		
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
