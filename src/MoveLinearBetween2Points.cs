/*
 * Moves its object back and forth between two points over a cycle of timeToMove seconds, driven by
 * the game clock, and stops moving once the normal level controller reports the show-down.
 */
using UnityEngine;

public class MoveLinearBetween2Points : MonoBehaviour {

	public Vector3 startPoint;
	public Vector3 endPoint;
	public int timeToMove;
	private float elapsedTime;
	Process process;
	
	private void Start () {
		this.process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
	}
	
	// Update is called once per frame
	private void Update () {
		if (!this.process.IsShowDown()) {
			// With timeToMove 4 and Time.time 9 the phase is 1, halfway to endPoint; at 11 it is
			// 3, halfway back.
			this.elapsedTime = Time.time % timeToMove;
			if (elapsedTime < timeToMove * 0.5f) {
				transform.position = GetLinear(startPoint, endPoint, elapsedTime,
				                               timeToMove * 0.5f);
			} else {
				transform.position = GetLinear(endPoint, startPoint, elapsedTime - timeToMove * 0.5f,
				                               timeToMove * 0.5f);
			}
		}
	}
	
	private Vector3 GetLinear(Vector3 start, Vector3 end, float aktuell, float duration) {
		if (aktuell >=  duration) {
			return end;
		} else {
			return start + (end - start) / duration * aktuell;
		}
	}
}
