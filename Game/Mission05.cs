/*
 * Escort mission driven by the passenger count: pick up the platoon, drop it near the office
 * building, collect it again from the extraction point and return it to (96, -2256). Each drop or
 * pickup also reconfigures Helipad components so the soldier walk matches the next step. The
 * camera's GrayscaleEffect is switched off when CalibrateMenuGui.qualityVal is false.
 */
using UnityEngine;

public class Mission05 : Mission
{
	static string[] objectives = {
		"Pick up what was left of your platoon.",
		"Leave the platoon in front of office building at the edge of town.",
		"Clear the extraction point and pick up your platoon.",
		"Return them back to base.",
		"Mission accomplished!"
	};
	
	public Mission05 () : base(new Rect(-500, -2500, 1000, 1000), objectives)
	{
		nextMission = "Mission06";
		prevMission = "Mission04";
		thisMission = "Mission05";
		
		introTitle = titles[4];
		outroTitle = titles[5];
		
		introDescription = descriptions[4];
		outroDescription = descriptions[5];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(96, -2256);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfMissiles = 10.0f;
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfHomingMissiles = 3.0f;
		
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		if (CalibrateMenuGui.qualityVal == false) {
			camera.GetComponent<GrayscaleEffect>().enabled = false;
		}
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
				
				// Boundaries now span x from -750 to 750 and -4500 to -1500 on the second axis,
				// covering the drop and extraction points.
				boundaries = new Rect(-750, -4500, 1500, 3000);
				
				objectivePosition = new Vector2(272, -3627);
			}
			break;
		case 1:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers == 0) {
				objective = 2;
				
				objectivePosition = new Vector2(-300, -4142);
				
				GameObject[] helipads = GameObject.FindGameObjectsWithTag("Helipad");
				foreach (GameObject helipadObj in helipads) {
					Helipad helipad = helipadObj.GetComponent<Helipad>();
					// load is set false before NumberOfSoldiers because the setter lays out and
					// rotates the new soldiers according to load; afterwards the pad holds 6
					// soldiers.
					if (helipad.numberOfSoldiers == 4 && helipad.load == true) {
						helipad.load = false;
						helipad.NumberOfSoldiers = 6;
					}
				}
			}
			break;
		case 2:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers > 0) {
				objective = 3;
				
				objectivePosition = new Vector2(96, -2256);
				
				GameObject[] helipads = GameObject.FindGameObjectsWithTag("Helipad");
				foreach (GameObject helipadObj in helipads) {
					Helipad helipad = helipadObj.GetComponent<Helipad>();
					// Only helipads that still hold 4 soldiers with load false are switched back
					// to loading.
					if (helipad.numberOfSoldiers == 4 && helipad.load == false) {
						helipad.load = true;
					}
				}
			}
			break;
		case 3:
			if (helicopter.GetComponent<HelicopterController>().NumberOfPassengers == 0) {
				objective = 4;
			}
			break;
		}
		
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
