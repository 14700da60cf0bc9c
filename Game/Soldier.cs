/*
 * A foot enemy driven by AIActor. It chases when the target is at least 125 units away, midway
 * between 100 and 150, and holds position otherwise by targeting itself. The run animation plays
 * only while it chases. When its position has not changed since the last frame, it turns to face
 * the target's x and z at height zero.
 */
using UnityEngine;

[RequireComponent(typeof(AIActor))]
public class Soldier : Enemy {
	protected Vector3 oldPosition;

	// Use this for initialization
	public override void Start () {
		base.Start();
		minRange = 100.0f;
		maxRange = 150f;
		oldPosition = transform.position;
		GetComponent<AIActor>().target = gameObject;
	}

	// Update is called once per frame
	public override void Update () {
		if (enemy != null) {
			base.Update();
			if(alerted)
			{
				Vector3 newPos = transform.position;
				if (GetComponent<AIActor>().target == gameObject && animation.IsPlaying("run")) {
					animation.Stop("run");
				}
				if (GetComponent<AIActor>().target == enemy && !animation.IsPlaying("run")) {
					animation.Play("run");	
				}
				
				if(newPos == oldPosition)
				{
					Vector3 newDir = enemy.transform.position;
					newDir.y = 0;
					transform.LookAt(newDir);
				}
				
				if (Vector3.Distance(transform.position, enemy.transform.position) >= (maxRange + minRange)/2) {
					GetComponent<AIActor>().target = enemy;
				} else {
					GetComponent<AIActor>().target = gameObject;
				}
			}
			oldPosition = transform.position;
		}
	}
}
