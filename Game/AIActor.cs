/*
 * Moves an actor with a CharacterController along a waypoint path toward a fixed point or a
 * followed target. Update turns toward the first path point, steps forward, adds gravity and tilts
 * the body to the ground below it. While Calculate is set, Update starts three coroutines. One
 * replans the path, one trims points that can be skipped, and one replans when the actor has
 * barely moved. All three share the corotine flag: each clears it at once and sets it again after
 * refreshRate seconds, so no new coroutines start until one of them finishes its wait. Paths come
 * from the AIWaypointMaster found by tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class AIActor : MonoBehaviour
{
	public float moveSpeed; // Movement speed.
	public float turnSpeed; // Turn speed.
	/// <summary>
	/// A path point closer than this is dropped; twice this value also pads the near-destination
	/// test in LookForDest.
	/// </summary>
	public float minDistance; // Minimal distance between two points.
	public float refreshRate; // Refresh rate.
	
	
	private AIWaypointMaster master;
	private CharacterController controller;
	
	private bool calculate = false;
	private Vector3 goTo; // Destination.
	public GameObject target;
	
	private List<Vector3> path = new List<Vector3>() ;
	/// <summary>
	/// Set by LookForDest; while true, Update stops steering and only applies gravity.
	/// </summary>
	private bool nearDest; // true if near destination;
	
	private Vector3 lastPos;
	
	private bool corotine = true;
	private bool seeDest = true;
	
	public LayerMask groundLayer;
	
	// Use this for initialization
	public virtual void Start()
	{
		master = GameObject.FindWithTag("WaypointMaster").GetComponent<AIWaypointMaster>();
		controller = GetComponent<CharacterController>();
		
		if (moveSpeed == 0) {
			moveSpeed = 1;
		}
		
		if (turnSpeed == 0) {
			turnSpeed = 1;
		}
		
		if (!master) {
			Debug.Log("WaypointMaster is not defined");
		}
		
		if (!controller) {
			Debug.Log("CharacterController is not found");
		}
	}
	
	// AI loop.
	public virtual void Update()
	{
		if (master) {
			if(calculate && corotine) {
			StartCoroutine(LookForDest());  
        	StartCoroutine(FindPath());
			StartCoroutine(checkLastPos());
			}
			
			// Move the object.
			Vector3 moveDir = new Vector3();
			if (path.Count != 0 && !nearDest) {

				// The last path point follows the target every frame at height 1, the same height
				// the planners give goTo, so the path end moves with the target between replans.
				if (target) {
					Vector3 tempPos = target.transform.position;
					tempPos.y = 1;
					path[path.Count - 1] = tempPos;
				} else {
					path[path.Count - 1] = goTo;
				}

				Vector3 dest = path[0]; 
				Vector3 direction = dest - transform.position;//Destination rotation.
				
				Quaternion lookRotation = Quaternion.identity;
				
				if (direction != Vector3.zero) {
					lookRotation = Quaternion.LookRotation(direction);
				}
				
				transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * turnSpeed);
				
				// Not rotating on z- and x- axises.
				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
				
				direction.Normalize();
				if (controller.isGrounded) {
					// A fixed step per frame that is not scaled by time, and only taken while
					// grounded: moveSpeed 5 moves 0.05 units each frame.
					moveDir = transform.forward * (moveSpeed / 100);
				}
				
				if (Vector3.Distance(transform.position, path[0]) < minDistance) {
					path.RemoveAt(0);
				}
			}
			// Gravity is added as a per-frame vertical displacement even when the actor is not
			// steering, so the controller keeps settling onto the ground.
			moveDir.y += Physics.gravity.y * Time.deltaTime;
			
			controller.Move(moveDir);
			
			float raycastDist = 100;
			RaycastHit hit = new RaycastHit();
			
			Vector3 origin = transform.position;
			// The linecast runs from 50 units above the actor to 50 below it, looking for ground
			// on groundLayer.
			origin.y += raycastDist/2;
			
			Physics.Linecast(origin, new Vector3(origin.x, origin.y - raycastDist, origin.z),out hit, groundLayer.value);
			
			// Removes the part of forward that lies along the ground normal, so the actor faces
			// along the slope; on flat ground with normal (0,1,0) the horizontal forward stays as
			// it is.
			Vector3 forward = transform.forward - Vector3.Dot(transform.forward, hit.normal)*hit.normal;
			
			transform.rotation = Quaternion.LookRotation(forward, hit.normal);
		}
	}
	
	// Sets destination and path for object.
	public void GoTo(Vector3 dest)
	{
		goTo = dest;
		path = master.FindPath(transform.position, goTo);
	}
	
	// Find new path after refreshRate seconds.
	IEnumerator FindPath()
	{
		corotine = false;
		if (target) {
			goTo = target.transform.position;
		}
		goTo.y = 1;
		path = master.FindPath(transform.position, goTo);
		yield return new WaitForSeconds(refreshRate);
		corotine = true;
	}
	
	// Optimize path after refreshRate seconds.
	IEnumerator LookForDest()
	{
		corotine = false;
		if (target) {
			goTo = target.transform.position;
			goTo.y = 1;
			
			Collider followCollider = target.GetComponent<Collider>();
			
			nearDest = false; // If destination object has collider trye to find out how close our object and destination object are.
			if (followCollider) {
				// This is half the diagonal of the target's bounds, about 1.73 for a 2x2x2 box.
				// With radius 0.5 and minDistance 1, the actor counts as near within 0.5 + 1.73 +
				// 2 = 4.23 units.
				float boundBox = Vector3.Distance(followCollider.bounds.max, followCollider.bounds.center);
				
				if (Vector3.Distance(transform.position, goTo) <= controller.radius + boundBox + minDistance * 2) {
					nearDest = true; 
				}
			}
		}
		if (path.Count != 0 || (target && !nearDest)) {
			
			GameObject tempGameObj = new GameObject();
		
			seeDest = false;
			if (path.Count > 1) {
				tempGameObj.transform.position = path[path.Count - 2];
			} else {
				tempGameObj.transform.position = transform.position;
			}
			
			tempGameObj.transform.LookAt(goTo);
			
			float dist = Vector3.Distance(tempGameObj.transform.position, goTo);
			// Two rays, offset sideways by the controller radius, check that the actor's full
			// width could travel straight from the last waypoint to goTo.
			if (dist > 0 && !Physics.Raycast(tempGameObj.transform.TransformPoint(controller.radius, 0, 0), tempGameObj.transform.forward, dist, master.IgnoreLayerMask) && !Physics.Raycast(tempGameObj.transform.TransformPoint(-controller.radius, 0, 0), tempGameObj.transform.forward, dist, master.IgnoreLayerMask)) {
				seeDest = true;
			}
		
			if (path.Count > 1) {
				tempGameObj.transform.position = transform.position;
				Vector3 temp = path[1];
				tempGameObj.transform.LookAt(temp);
		
				dist = Vector3.Distance(transform.position, path[1]);
				
				if (dist > 0 && !Physics.Raycast(tempGameObj.transform.TransformPoint(controller.radius, 0, 0), tempGameObj.transform.forward, dist, master.IgnoreLayerMask) && !Physics.Raycast(tempGameObj.transform.TransformPoint(-controller.radius, 0, 0), tempGameObj.transform.forward, dist, master.IgnoreLayerMask)) {
					// If the actor's width fits straight to the second point, the first point is
					// skipped.
					path.RemoveAt(0);
				}
			}
			
			// The helper object only aims the rays and is removed on each pass.
			Destroy(tempGameObj);
			
		}
		yield return new WaitForSeconds(refreshRate);
		corotine = true;
	}
	
	// Checks if the bot stucked.
	IEnumerator checkLastPos()
	{
		corotine = false;
		// Moving less than 0.6 units within one refreshRate while a path remains counts as stuck
		// and starts a replan.
		if (Vector3.Distance(lastPos, transform.position) < 0.6f && !nearDest && path.Count != 0) {
			seeDest = false;
			StartCoroutine(FindPath());
		}
		lastPos = transform.position;
		yield return new WaitForSeconds(refreshRate);
		corotine = true;
	}
	
	// Draws path in editor.
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Locals, so drawing leaves the actor's own path and destination as they are.
		Vector3 goTo = this.goTo;
		if (target) {
			goTo = target.transform.position;
			goTo.y = 1;
		}
		
		if (master == null) {
			master = GameObject.FindWithTag("WaypointMaster").GetComponent<AIWaypointMaster>();
		} 
		
		// Recomputed on every editor draw with the same planner that play mode uses.
		List<Vector3> path = master.FindPath(transform.position, goTo);
		
		//Draw path
		for (int i = 0; i < path.Count - 1; i++) {
			Gizmos.DrawLine(path[i], path[i + 1]); 
		}
	}
	
	public bool Calculate {
		get { return calculate; }
		set { calculate = value; }
	}
}
