/*
 * Counts its object once toward the bonus score when it drops below height 1.2 or moves more than
 * one unit away from x zero.
 */
using UnityEngine;

public class ObjectBonusLevel : MonoBehaviour {

	private bool done;
	
	void Start () {
	}
	
	void Update () {
		if (!this.done) {
			if (transform.position.y < 1.2f || Mathf.Abs(transform.position.x) > 1f) {
				GameObject.FindGameObjectWithTag("Castle").GetComponent<ProcessBonusLevel>().InkrementCount();
				this.done = true;
			}
		}
	}
}
