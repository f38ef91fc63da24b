/*
 * Drives a projectile: StartShoot turns on gravity, places it and pushes it once, while HitCage
 * plays its particles, then hides and freezes it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public Bullet() {
	}
	
	public void StartShoot(Vector3 start, Vector3 force) {
		rigidbody.useGravity=true;
		rigidbody.transform.position = start;
		rigidbody.AddForce(force);
	}
	
	public void HitCage() {
		particleSystem.Play();
	  	gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		(gameObject.GetComponent("Halo") as Behaviour).enabled = false;
	}
}
