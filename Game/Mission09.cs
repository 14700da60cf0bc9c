/*
 * Sets the marker to (-3000, -2000) and the missile count to 10; the objective completes once no
 * Enemy-tagged object remains in the scene.
 */
using UnityEngine;

public class Mission09 : Mission
{
	static string[] objectives = {
		"Secure the weapon cache.",
		"Mission accomplished!"
	};
	
	/// <summary>
	/// Boundaries span x from -3500 to 500 and -2500 to -1500 on the second axis, enclosing the
	/// marker.
	/// </summary>
	public Mission09 () : base(new Rect(-3500, -2500, 4000, 1000), objectives)
	{
		nextMission = "Mission10";
		prevMission = "Mission08";
		thisMission = "Mission09";
		
		introTitle = titles[8];
		outroTitle = titles[9];
		
		introDescription = descriptions[8];
		outroDescription = descriptions[9];
	}
	
	public override void Start ()
	{
		base.Start();
		
		objectivePosition = new Vector2(-3000, -2000);
		
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().numOfMissiles = 10.0f;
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
			if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0) {
				objective = 1;
			}
			break;
		}
		
		if (objective != -1 && helicopter.GetComponent<Character>().Life == 0) {
			objective = -1;
		}
	}
}
