/*
 * Return flight under the same MovementLimit of (100, 100): the single objective completes when
 * the helicopter comes within 100 units of the base at (96, -2256).
 */
using UnityEngine;

public class Mission08 : Mission
{
	static string[] objectives = {
		"Return to your base.",
		"Mission accomplished!"
	};
	
	public Mission08 () : base(new Rect(-500, -8500, 1000, 7000), objectives)
	{
		nextMission = "Mission09";
		prevMission = "Mission07";
		thisMission = "Mission08";
		
		introTitle = titles[7];
		outroTitle = titles[8];
		
		introDescription = descriptions[7];
		outroDescription = descriptions[8];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(96, -2256);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().MovementLimit = new Vector2(100, 100);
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
			// Distance uses x and z only. Example: a helicopter at (150, -2200) is offset by 54
			// and 56, a distance of about 77.8, which completes the objective.
			if (Vector2.Distance(objectivePosition, new Vector2(GameObject.FindGameObjectWithTag("MI24").transform.position.x, GameObject.FindGameObjectWithTag("MI24").transform.position.z)) < 100) {
				objective = 1;
			}
			break;
		}
		
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
