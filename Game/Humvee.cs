/*
 * A mobile enemy whose head keeps its world heading while the body turns, by rotating back by each
 * frame's yaw change. When alerted, it chases the target while at least 150 units away, midway in
 * its 100 to 200 range, and otherwise holds still by aiming AIActor at itself.
 */
using UnityEngine;

[RequireComponent(typeof(AIActor))]
public class Humvee : Enemy {
	
	protected float oldRotation;

	// Use this for initialization
	public override void Start () {
		base.Start();
		minRange = 100.0f;
		maxRange = 200.0f;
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
