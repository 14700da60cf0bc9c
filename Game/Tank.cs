/*
 * Uses the same scheme as Humvee. The head is counter-rotated by the body's yaw change, and
 * AIActor chases the target once it is at least (maxRange + 100)/2 away, where maxRange stays at
 * ALERT_RANGE.
 */
using UnityEngine;

[RequireComponent(typeof(AIActor))]
public class Tank : Enemy {
	
	protected float oldRotation;

	// Use this for initialization
	public override void Start () {
		base.Start();
		minRange = 100.0f;
		oldRotation = transform.eulerAngles.y;
		GetComponent<AIActor>().target = gameObject;
	}

	// Update is called once per frame
	public override void Update () {
		if (enemy != null) {
			float newRotation = transform.eulerAngles.y;
			head.transform.Rotate(0, oldRotation - newRotation, 0);
			base.Update();
			if(alerted)
			{
				if (Vector3.Distance(transform.position, enemy.transform.position) >= (maxRange + minRange)/2) {
					GetComponent<AIActor>().target = enemy;
				} else {
					GetComponent<AIActor>().target = gameObject;
				}
			}
			oldRotation = transform.eulerAngles.y;
		}
	}
}
