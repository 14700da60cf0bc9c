using UnityEngine;
using System.Collections.Generic;

public class AIWaypoint
{
	/// <summary>
	/// Each new instance takes the next value of a shared static counter.
	/// </summary>
	static int ids = 0;
	public int id = ids++;
	public float af;
	public float ag;
	public float ah;
	public Vector3 position;
	public AIWaypoint parent;
	public List<AIWaypoint> neighbours = new List<AIWaypoint>();
	
}
