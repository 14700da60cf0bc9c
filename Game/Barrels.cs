using UnityEngine;

public class Barrels : Enemy {
	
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
	}
	
	/// <summary>
	/// Clearing enemy stops Update here and keeps OnDestroy from touching the helicopter's enemy
	/// list.
	/// </summary>
	public virtual void DestroyBarrels() {
		alerted = false;
		enemy = null;
	}
	
	// Called when enemy is destroyed while playing game. Removes enemy gameobject from HelicopterController's enemy list.
	public override void OnDestroy()
	{
		for (int i = transform.childCount - 1; i >= 0; i--) {
			transform.GetChild(i).parent = transform.parent;
		}
		base.OnDestroy();
	}
}
