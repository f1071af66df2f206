using UnityEngine;

/// <summary>
/// Walks its object from waypoint to waypoint at speed units per second, in a loop.
/// </summary>
public class PatrolBehavior : MonoBehaviour {
	public Transform[] waypoints;
	public float speed = 2;
	private int current;

	void Update () {
		Vector3 toTarget = waypoints[current].position - transform.position;
		float step = speed * Time.deltaTime;
		if (toTarget.magnitude <= step) {
			transform.position = waypoints[current].position;
			current = (current + 1) % waypoints.Length;
		}
		else
			transform.position = transform.position + toTarget.normalized * step;
	}
}
