/*
 * Training mission whose objectives advance in a fixed order, each checked every frame against
 * scene objects or the helicopter's HelicopterController: barrels alerted, barrels destroyed,
 * missiles picked up, weapon 1 selected, bunker destroyed, homing missiles equipped, no enemies
 * left. The helicopter's life is pushed back up to 0.5 whenever it falls lower, and this mission
 * never sets the failure index.
 */
using UnityEngine;

public class Mission01 : Mission
{
	protected GameObject barrels = null;
	protected GameObject oldBunker = null;
	protected GameObject[] abandonedTanks = null;
	
	static string[] objectives = {
		"Tilt your device to move!\nGet close to barrels!",
		"Touch screen to shoot!\nDestroy the barrels!",
		"Some enemies may drop weapons cache!\nGo over missiles to pick them up!",
		"Touch weapon images to switch weapons!\nTouch 2 to equip missile launcher!",
		"Blow up that old bunker!\nStrafe by touching on screen direction arrows to avoid being hit.",
		"Pick up homing missiles and Touch 3 to equip them!",
		"Touch the target image to switch between targets!\nDestroy abandoned tanks!",
		"Training accomplished!"
	};
	
	/// <summary>
	/// Boundaries span -500 to 500 on both axes.
	/// </summary>
	public Mission01 () : base(new Rect(-500, -500, 1000, 1000), objectives)
	{
		nextMission = "Mission02";
		prevMission = "MainMenu";
		thisMission = "Mission01";
		
		introTitle = titles[0];
		outroTitle = titles[1];
		
		introDescription = descriptions[0];
		outroDescription = descriptions[1];
	}
	
	public override void Start ()
	{
		base.Start();
		
		barrels = GameObject.FindGameObjectWithTag("Barrels");
		oldBunker = GameObject.FindGameObjectWithTag("OldBunker");
		abandonedTanks = GameObject.FindGameObjectsWithTag("AbandonedTank");
		
		objectivePosition = new Vector2(barrels.transform.position.x, barrels.transform.position.z);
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
			// Barrels is tested first so that a destroyed barrel object is not queried for its
			// component.
			if (barrels && barrels.GetComponent<Enemy>().Alerted) {
				objective = 1;
			}
			break;
		case 1:
			if (barrels == false) {
				objective = 2;
			}
			break;
		case 2:
			if (helicopter.GetComponent<HelicopterController>().NumOfMissiles > 0) {
				objective = 3;
			}
			break;
		case 3:
			if (helicopter.GetComponent<HelicopterController>().Weapon == 1) {
				objective = 4;
				
				objectivePosition = new Vector2(oldBunker.transform.position.x, oldBunker.transform.position.z);
			}
			break;
		case 4:
			if (oldBunker == false) {
				objective = 5;
			}
			break;
		case 5:
			// A player who destroys the tanks before equipping homing missiles skips ahead instead
			// of being held here.
			if ((helicopter.GetComponent<HelicopterController>().NumOfHomingMissiles > 0 &&
				helicopter.GetComponent<HelicopterController>().Weapon == 2) || 
				AbandonedTanksDestroyed) {
			
				objective = 6;
				
				objectivePosition = new Vector2(-170, 260);
			}
			break;
		case 6:
			// Objective 7 is the last index, which makes the base class start the fade-out.
			if (helicopter.GetComponent<HelicopterController>().Enemies.Count == 0) {
				objective = 7;
			}
			break;
		}
		
		// Clamped every frame, so life never stays below 0.5 past this check.
		if (helicopter.GetComponent<Character>().Life < 0.5f) {
			helicopter.GetComponent<Character>().Life = 0.5f;
		}
	}
	
	/// <summary>
	/// True when every abandoned tank is destroyed; an empty array also gives true.
	/// </summary>
	public bool AbandonedTanksDestroyed {
		get {
			// Unity's overloaded comparison makes destroyed tanks equal null, so the array found
			// in Start needs no refreshing.
			foreach (GameObject abandonedTank in abandonedTanks) {
				if (abandonedTank != null) {
					return false;
				}
			}
			return true;
		}
	}
}
