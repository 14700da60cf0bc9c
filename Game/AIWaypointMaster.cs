/*
 * Builds a waypoint graph from this object's children and plans paths over it for AIActor. Start
 * turns each child into an AIWaypoint and destroys the child objects; Initialize does the same but
 * keeps the children. FindPath returns a direct two-point path when no obstacle blocks the
 * straight ray. Otherwise it searches on f = g + h. A node's line-of-sight neighbours are built
 * when it is expanded with an empty list. These lists are kept between calls until FreeNeighbours
 * clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIWaypointMaster : MonoBehaviour
{
	/// <summary>
	/// Rays are cast only against this mask; with the mask at 0 they hit nothing, so every pair of
	/// points counts as visible.
	/// </summary>
	public LayerMask obsticlesLayer = 0; // Leave it blank if you want to ignore all layers.
	
	public int IgnoreLayerMask {
		get { return obsticlesLayer.value; }
	}
	private List<AIWaypoint> waypoints = new List<AIWaypoint>();
	/// <summary>
	/// These search lists are shared by every FindPath call, and each call clears them first.
	/// </summary>
	private List<AIWaypoint> opendList = new List<AIWaypoint>();
	private List<AIWaypoint> closedList = new List<AIWaypoint>();
	
	public bool gizmosDraw = true;
	
	void Start()
	{
		waypoints.Clear();
		foreach (Transform child in transform) {
			AIWaypoint waypInst = new AIWaypoint();
			waypInst.position = child.transform.position;
			waypoints.Add(waypInst);
			Destroy(child.transform.gameObject); 
		}

	}
	
	void FindNeighbours(AIWaypoint waypInst)
	{
		waypInst.neighbours.Clear();
		Vector3 heading;
		foreach (AIWaypoint tempWayp in waypoints) {
			if (tempWayp.id != waypInst.id) {
				heading = tempWayp.position - waypInst.position;
				heading.Normalize();	
				// Two nodes are linked when no obstacle lies on the ray between them; each call
				// checks every other waypoint.
				if (!Physics.Raycast(waypInst.position, heading, Vector3.Distance(waypInst.position ,tempWayp.position), IgnoreLayerMask)) {
					waypInst.neighbours.Add(tempWayp);
				}
			}
		}
	}
	
	void FreeNeighbours()
	{
		foreach (AIWaypoint waypInst in waypoints) {
			waypInst.neighbours.Clear();
		}
	}
	
	public List<Vector3> FindPath(Vector3 start, Vector3 destination)
	{
		List<Vector3> path = new List<Vector3>();
		
		AIWaypoint oldNeighbour = null;
		
		opendList.Clear();
		closedList.Clear();
		foreach (AIWaypoint waypInst in waypoints) {
		    // Parents are cleared so that no chain left from an earlier search is followed.
		    waypInst.parent = null;
		}
		
		// The start is a fresh node outside waypoints with g 0. It still uses up an id from the
		// static counter.
		AIWaypoint startPoint = new AIWaypoint();
		// For a start at (0,0,0) and a destination at (10,0,0), h and f are both 10.
		startPoint.h = Vector3.Distance(start, destination);
		startPoint.f = startPoint.h;
		startPoint.position = start;
		opendList.Add(startPoint);
		
		Vector3 heading = destination - start;	
		heading.Normalize();	
		if (!Physics.Raycast(start, heading,Vector3.Distance(start ,destination), IgnoreLayerMask)) {
			path.Add(start);
			path.Add(destination);
			
			return path;
		}
		
		while (opendList.Count != 0) {
			// This is a linear scan for the lowest f. On ties the earliest entry wins.
			float minimal = opendList[0].f;
			int min = 0;
			
			for (int i = 0; i < opendList.Count; i++) {
				if (opendList[i].f < minimal) {
					minimal = opendList[i].f;
					min = i;
				}
			}
			if (opendList[min].neighbours.Count == 0) {
				FindNeighbours(opendList[min]);
			}
			closedList.Add(opendList[min]);
			opendList.RemoveAt(min);
			
			AIWaypoint lastCheck = closedList[closedList.Count - 1];
			foreach (AIWaypoint child in lastCheck.neighbours) {
				int inclosedList = 0;
				foreach (AIWaypoint checkInst in closedList) {
					if(child.id == checkInst.id) {
						inclosedList = 1;
						break;
					}
				}
				if (inclosedList == 0) {
					foreach (AIWaypoint checkInst in opendList) {
						if (child.id == checkInst.id) {
							inclosedList = 1;
							float t = Vector3.Distance(closedList[closedList.Count - 1].position, child.position);
								// A node that is already open gets a new parent only when the
								// route through the node just closed is shorter.
								if (closedList[closedList.Count - 1].g + t < child.g) {
									child.parent = closedList[closedList.Count - 1];
									child.g = closedList[closedList.Count - 1].g + t;
									child.h = Vector3.Distance(child.position, destination);
									child.f = child.g + child.h;
								}
						}
					}
					if (inclosedList == 0) {
						child.parent = closedList[closedList.Count - 1];
						child.g = closedList[closedList.Count - 1].g + Vector3.Distance(closedList[closedList.Count - 1].position, child.position); 
						child.h = Vector3.Distance(child.position, destination);
						child.f = child.g + child.h;
						opendList.Add(child);
					}
					heading = destination - child.position;		
					heading.Normalize();		
					// Among the nodes seen, the one with the lowest f that has a clear ray to the
					// destination becomes the final waypoint. The search only ends when the open
					// list empties.
					if (!Physics.Raycast(child.position, heading, Vector3.Distance(child.position, destination), IgnoreLayerMask)) {
						if (oldNeighbour == null) {
							oldNeighbour = child;
						} else if (child.f < oldNeighbour.f) {
							oldNeighbour = child;
						}
					}
				}
			}
		}
		// The path runs from the start, through each parent of the chosen node, to the
		// destination. With start S and waypoints A then B, where B sees the destination, it is
		// [S, A, B, destination]. If no node sees the destination, the path stays empty.
		if (oldNeighbour != null) {
			path.Add(destination);
			for (AIWaypoint parentNode = oldNeighbour; parentNode != null; parentNode = parentNode.parent) {
				path.Insert(0, parentNode.position);
			}
		}
		
		return path;
	}
		
	void OnDrawGizmos()
	{
		if (gizmosDraw) {
			Gizmos.color = Color.green;
			// Draws each pair of children once (j > i), in green where the straight line between
			// them is unobstructed.
			for (int i = 0; i < transform.childCount - 1; i++) {
				for(int j = i + 1; j < transform.childCount; j++)
				if (!Physics.Linecast(transform.GetChild(i).position, transform.GetChild(j).position, IgnoreLayerMask)) {
					Gizmos.DrawLine(transform.GetChild(i).position, transform.GetChild(j).position);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the node list from the current children without destroying them, so the earlier
	/// nodes and their neighbour links are dropped.
	/// </summary>
	public void Initialize()
	{
		waypoints.Clear();
		foreach (Transform child in transform) {
			AIWaypoint waypInst = new AIWaypoint();
			waypInst.position = child.transform.position;
			waypoints.Add(waypInst);
		}
	}
}
