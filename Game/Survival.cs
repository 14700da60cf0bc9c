/*
 * Runs an endless survival mission inside a 3000 by 3000 area from (-500, -500) to (2500, 2500).
 * Every spawnPeriod seconds, InternalUpdate spawns a random enemy prefab at objectivePosition,
 * sets it on the ground and aims it at the MI24-tagged helicopter. It sometimes assigns the enemy
 * a power-up resource, then picks a new random spot.
 */
using UnityEngine;

public class Survival : Mission {
	
	public LayerMask groundLayer;
	public System.Collections.Generic.List<GameObject> enemyResources = new System.Collections.Generic.List<GameObject>();
	public System.Collections.Generic.List<GameObject> powerUpResources = new System.Collections.Generic.List<GameObject>();
	float spawnTime;
	private float spawnPeriod = 5.0f;
	public Survival() : base (
		// Mission boundaries
		new Rect(-500, -500, 3000, 3000),
		
		// Objective titles
		new string[] {"Destroy as many enemies as you can.\nSurvive for as long as you can!", "Mission accomplished!"}) {
		
		// Mission
		nextMission = "MainMenu";
		prevMission = "MainMenu";
		thisMission = "Survival";
		
		// Survival title and description
		introTitle = "SURVIVAL";
		outroTitle = string.Empty;
		
		introDescription = "Destroy as many enemies as you can.\nSurvive for as long as you can!";
		outroDescription = string.Empty;
	}
	
	// Use this for initialization
	public override void Start () {
		//  SUPER START
		base.Start();
		
		// Boss position
		objectivePosition = new Vector2(Random.Range(boundaries.xMin, boundaries.xMax), Random.Range(boundaries.yMin, boundaries.yMax));
	}
	
	// Is called by update method
	public override void InternalUpdate () {
		base.InternalUpdate();
		
		spawnTime+=Time.deltaTime;
		if(spawnTime>spawnPeriod)
		{
			// Subtracting rather than zeroing keeps the overshoot, so 5.02 s leaves 0.02 s toward
			// the next spawn.
			spawnTime-=spawnPeriod;
			// Spawn enemy
			GameObject enemy = Instantiate(enemyResources[Random.Range(0, enemyResources.Count)]) as GameObject;
			enemy.layer = LayerMask.NameToLayer("Enemy");
			RaycastHit hit = new RaycastHit();
			// Casts straight down from y 30 to y -100 against groundLayer, and the enemy is placed
			// 2 units above the hit point.
			bool success = Physics.Linecast(new Vector3(objectivePosition.x, 30, objectivePosition.y), new Vector3(objectivePosition.x, -100, objectivePosition.y), out hit, groundLayer.value);
			enemy.transform.position = new Vector3(objectivePosition.x, hit.point.y+2, objectivePosition.y);
			enemy.GetComponent<Enemy>().enemy = GameObject.FindGameObjectWithTag("MI24");
			
			//Spawn power up maybe
			if(Random.value < 0.2)
			{
				// Runs for about one spawn in five, since Random.value must be below 0.2.
				enemy.GetComponent<Character>().powerUpResource = powerUpResources[Random.Range(0, powerUpResources.Count)];
			}
			
			objectivePosition = new Vector2(Random.Range(boundaries.xMin, boundaries.xMax), Random.Range(boundaries.yMin, boundaries.yMax));
		}
	}
}
