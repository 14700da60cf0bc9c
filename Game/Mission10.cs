using UnityEngine;

/// <summary>
/// Final mission: objective 0 is met once no object tagged "Enemy" remains, and -1 marks the hero's
/// death.
/// </summary>
public class Mission10 : Mission {
	public Mission10() : base (
		// Mission boundaries
		new Rect(-6500, -2500, 4000, 1000),
		
		// Objective titles
		new string[] {"End this war.", "Mission accomplished!"}) {
		
		// Mission
		nextMission = "Win";
		prevMission = "Mission09";
		thisMission = "Mission10";
		
		// Titles and descriptions
		introTitle = titles[9];
		outroTitle = titles[10];
		
		introDescription = descriptions[9];
		outroDescription = descriptions[10];
	}
	// Use this for initialization
	public override void Start () {
		//  SUPER START
		base.Start();
		
		// Boss position
		objectivePosition = new Vector2(-6000.0f, -2000.0f);
		
		// Gimme missiles
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().NumOfMissiles = 100.0f;
		GameObject.FindGameObjectWithTag("MI24").GetComponent<HelicopterController>().NumOfHomingMissiles = 100.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		// SUPER UPDATE
		base.Update();
	}
	
	// Is called by update method
	public override void InternalUpdate () {
		base.InternalUpdate();
		switch(objective)
		{
			case 0:
				// Check for no enemies
				if(GameObject.FindGameObjectsWithTag("Enemy").Length==0)
				{
					// Objective met
					objective=1;
				}
				break;
		}
		
		// Check for hero death
		if(objective!=-1 && helicopter.GetComponent<Character>().Life==0.0f)
		{
			// This check runs in every objective except -1, so dying after the area is cleared
			// still ends in -1.
			objective = -1;
		}
	}
}
