using UnityEngine;

public class AabandonedAbramsM1A1 : Enemy {
	
	// Use this for initialization
	public override void Start () {
		// Base Start and Update are not called. This only registers once when alerted and never
		// aims or fires.
		minRange = 100.0f;
	}
	
	// Update is called once per frame
	public override void Update () {
		if(enemy != null)
		{
			float dist = Vector3.Distance(transform.position, enemy.transform.position);
			if(!alerted && dist < Globals.ALERT_RANGE)
			{
				alerted = true;
				enemy.GetComponent<HelicopterController>().Enemies.Add(gameObject);
			}
		}
	}
}
