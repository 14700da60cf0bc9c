using UnityEngine;
using System.Collections.Generic;

public class AIWaypoint
{
	/// <summary>
	/// Each new instance takes the next value of a shared static counter.
	/// </summary>
	static int ids = 0;
	public int id = ids++;
	// Path search scores: g is the cost from the start, h the straight distance left, f = g + h.
	public float f;
	public float g;
	public float h;
	public Vector3 position;
	public AIWaypoint parent;
	public List<AIWaypoint> neighbours = new List<AIWaypoint>();
	
}
