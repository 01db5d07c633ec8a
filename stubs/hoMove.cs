// Stand-in for the hoMove path-mover plug-in, written from its callers here: moves its object along a list of
// waypoint transforms at a speed; Stop() halts it; isFiringState turns true when the last waypoint is reached.
using UnityEngine;

public class hoMove : MonoBehaviour {

	public Transform[] waypoints;
	public float speed = 5f;
	public bool isFiringState;
	int next;
	bool stopped;

	public void Stop () {
		stopped = true;
	}

	void Update () {
		if (stopped || next >= waypoints.Length) return;
		Vector3 gap = waypoints[next].position - transform.position;
		float step = speed * Time.deltaTime;
		if (gap.magnitude > step) {
			transform.position += gap.normalized * step;
			return;
		}
		transform.position = waypoints[next].position;
		if (++next == waypoints.Length) isFiringState = true;
	}
}
