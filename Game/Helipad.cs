/*
 * Spawns a row of soldier objects beside a pad and, while Anim is true, walks them across it so
 * they show only near the pad and the point 150 units to its right. Start and the NumberOfSoldiers
 * setter create the soldiers, give each a rest position and park it hidden units below that
 * position. Update moves them, raises or sinks each one, and sets the finished flag once the walk
 * is over; reading Finished then resets everything for another run. Separately, Update plays the
 * LandingFlare particles only while no Enemy-tagged object is within Globals.ALERT_RANGE.
 */
using UnityEngine;

public class Helipad : MonoBehaviour
{
	public GameObject hostageResource;
	
	/// <summary>
	/// Chooses both layout and end test: true lays soldiers out from 100 units along the pad's
	/// right axis facing -90 degrees, false lays them out backwards from the pad facing +90
	/// degrees.
	/// </summary>
	public bool load = true;
	public int numberOfSoldiers = 6;
	public string hostageAnimation = "run";
	
	protected int hostageSpeed = 15;
	/// <summary>
	/// Soldiers are parked this many units below their row height to keep them out of view instead
	/// of being deactivated.
	/// </summary>
	protected int hidden = 100;
	
	protected bool anim = false;
	protected bool finished = false;
	protected float lastDistance = 300.0f;
	
	protected GameObject[] hostages;
	protected Vector3[] positions;
	
	protected AudioSource landTakeOffSound;
	
	// Use this for initialization
	void Start ()
	{
		hostages = new GameObject[numberOfSoldiers];
		positions = new Vector3[numberOfSoldiers];
		
		for (int i = 0 ; i < numberOfSoldiers ; i++) {
			hostages[i] = Instantiate(hostageResource) as GameObject;
			hostages[i].animation.Play(hostageAnimation);
			foreach (AnimationState state in hostages[i].animation) {
				// A random clip offset of 0 to 10 seconds keeps the soldiers from moving in step.
				state.time = Random.value * 10;
				state.speed = 1.5f;
			}
			
			hostages[i].transform.rotation = transform.rotation;
			if (load) {
				hostages[i].transform.Rotate(0, -90, 0);
			} else {
				hostages[i].transform.Rotate(0, 90, 0);
			}
			
			positions[i] = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			if (load) {
				// Example: soldier 2 rests 120 units along transform.right when loading, or 20
				// units along -right when unloading.
				positions[i] += i * 10 * transform.right + 100 * transform.right;
			} else {
				positions[i] -= i * 10 * transform.right;
			}
			
			// Jitter of up to 2.5 units either way on each axis breaks up the straight row.
			positions[i].x += Random.value * 5 - 2.5f;
			positions[i].y += Random.value * 5 - 2.5f;
			positions[i].z += Random.value * 5 - 2.5f;
			
			hostages[i].transform.position = new Vector3(positions[i].x, positions[i].y - hidden, positions[i].z);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (anim) {
			for (int i = 0 ; i < numberOfSoldiers ; i++) {
				hostages[i].transform.position +=  hostages[i].transform.forward * Time.deltaTime * hostageSpeed;
				
				Vector3 helicopterLoadPos = transform.position + transform.right * 150;
				// A soldier is raised to pad height only while it is within 150 units, in x and z,
				// of both the pad and the load point 150 units to its right; everywhere else it is
				// sunk by hidden.
				if (Vector2.Distance(new Vector2(hostages[i].transform.position.x, hostages[i].transform.position.z), new Vector2(transform.position.x, transform.position.z)) < 150) {
					if (Vector2.Distance(new Vector2(hostages[i].transform.position.x, hostages[i].transform.position.z), new Vector2(helicopterLoadPos.x, helicopterLoadPos.z)) < 150) {
						hostages[i].transform.position = new Vector3(hostages[i].transform.position.x, transform.position.y, hostages[i].transform.position.z);
						continue;
					}
				}
				
				hostages[i].transform.position = new Vector3(hostages[i].transform.position.x, transform.position.y - hidden, hostages[i].transform.position.z);
			}
			
			float currentDistance = Vector2.Distance(new Vector2(hostages[numberOfSoldiers - 1].transform.position.x, hostages[numberOfSoldiers - 1].transform.position.z), new Vector2(transform.position.x, transform.position.z));
			// Loading ends once the last soldier, which starts farthest out, begins moving away
			// from the pad again while more than 20 units from it; unloading ends once the first
			// soldier is over 150 units from its start.
			if ((load && currentDistance > lastDistance && currentDistance > 20) || (!load && Vector2.Distance(new Vector2(hostages[0].transform.position.x, hostages[0].transform.position.z), new Vector2(positions[0].x, positions[0].z)) > 150)) {
				finished = true;
			}
			lastDistance = currentDistance;
		}
		
		if (transform.FindChild("LandingFlare")) {
			bool emit = true;
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
				if (Vector3.Distance(enemy.transform.position, transform.position) < Globals.ALERT_RANGE) {
					emit = false;
					break;
				}
			}
			ParticleSystem emitter = transform.FindChild("LandingFlare").gameObject.GetComponent<ParticleSystem>();
			// Play and Stop are called only on a change of state, so the effect is not restarted
			// every frame.
			if (emit && !emitter.isPlaying) {
				emitter.Play();
			} else if (!emit && emitter.isPlaying) {
				emitter.Stop();
			}
		}
	}
	
	public bool Anim {
		get {
			return anim;
		}
		set {
			anim = value;
		}
	}
	
	public bool Finished {
		get {
			// Reading Finished consumes the flag: the first true read stops the walk, resets
			// lastDistance and sends every soldier back to its hidden start, and later reads give
			// false until another walk ends.
			if (finished) {
				anim = false;
				finished = false;
				lastDistance = 300.0f;
				
				for (int i = 0 ; i < numberOfSoldiers ; i++) {
					hostages[i].transform.position = new Vector3(positions[i].x, positions[i].y - hidden, positions[i].z);
				}
				
				return true;
			}
			return false;
		}
	}
	
	public int NumberOfSoldiers {
		get {
			return numberOfSoldiers;
		}
		// Earlier soldier objects are destroyed here; new ones are instantiated for the new count.
		set {
			for (int i = 0 ; i < hostages.Length ; i++) {
				Destroy(hostages[i]);
			}
			numberOfSoldiers = value;
			
			hostages = new GameObject[numberOfSoldiers];
			positions = new Vector3[numberOfSoldiers];
			
			// Same layout as Start; it reads load, so callers set load before assigning a new
			// count.
			for (int i = 0 ; i < numberOfSoldiers ; i++) {
				hostages[i] = Instantiate(hostageResource) as GameObject;
				hostages[i].animation.Play(hostageAnimation);
				foreach (AnimationState state in hostages[i].animation) {
					state.time = Random.value * 10;
					state.speed = 1.5f;
				}
				
				hostages[i].transform.rotation = transform.rotation;
				if (load) {
					hostages[i].transform.Rotate(0, -90, 0);
				} else {
					hostages[i].transform.Rotate(0, 90, 0);
				}
				
				positions[i] = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				if (load) {
					positions[i] += i * 10 * transform.right + 100 * transform.right;
				} else {
					positions[i] -= i * 10 * transform.right;
				}
				
				positions[i].x += Random.value * 5 - 2.5f;
				positions[i].y += Random.value * 5 - 2.5f;
				positions[i].z += Random.value * 5 - 2.5f;
				
				hostages[i].transform.position = new Vector3(positions[i].x, positions[i].y - hidden, positions[i].z);
			}
		}
	}
}
