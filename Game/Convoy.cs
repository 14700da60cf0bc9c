/*
 * An enemy that only joins the helicopter's enemy list once it is in alert range, and drives
 * straight ahead at 25 units per second while the mission has started and is not fading in.
 */
using UnityEngine;

public class Convoy : Enemy {
	
	protected float speed = 25f;
	
	// Use this for initialization
	public override void Start () {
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
		if (GameObject.FindGameObjectWithTag("Mission").GetComponent<Mission>().Started && !GameObject.FindGameObjectWithTag("Mission").GetComponent<Mission>().FadingIn) {
			transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
		}
	}
}
