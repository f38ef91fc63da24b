/*
 * Tracks damage to the cage and moves it through three stages: intact, damaged and destroyed.
 * Collisions add impulse-based damage only after the first ball is played, and leaving the ±5 area
 * counts as destruction. CalcDamage maps the total damage to a stage and calls UpdateCage to
 * change the visuals and collider. It notifies Process once, when the cage is destroyed.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	
	private Process process;
	
	// intern
	private float damage;
	private int stage;
	private float impuls; // opfer
	
	// opfer eigenschaften:
	private GameObject wobby, wobbyBody;
	
	public Material materialsRusty;
	
	// erweiterung: geländer verstärkung
	public GameObject[] railings;
	public GameObject cover;
	
	
	public Mesh[] meshes;
	
	public Material[] materialsWobby;
	
	private int levelRelativeNumber;
	

	void Start () {
		process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
		
		wobby = GameObject.FindGameObjectWithTag("wobby");
		wobbyBody = GameObject.FindGameObjectWithTag("wobbyBody");
		
		levelRelativeNumber = process.GetLevelRelativeNumber();
		
		// materialsWobby holds three blocks indexed by levelRelativeNumber n: arms at n-1, body at
		// 10+n-1 and destroyed body at 5+n-1. For n = 2 these are entries 1, 11 and 6.
		GameObject.FindGameObjectWithTag("wobbyArmLeft").renderer.material = materialsWobby[levelRelativeNumber-1];
		GameObject.FindGameObjectWithTag("wobbyArmRight").renderer.material = materialsWobby[levelRelativeNumber-1];
		
		wobbyBody.renderer.material = materialsWobby[10+levelRelativeNumber-1];
	}
	
	
	void OnCollisionEnter(Collision collision) {
		
		if (process.GetBallsPlayed() > 0) {
			if (collision.gameObject.rigidbody != null) {
				// kollision dynamisch
				
				impuls = collision.gameObject.rigidbody.mass * collision.relativeVelocity.magnitude;
				// Hits from objects whose names start with Schuss count double. Mass 2 at relative
				// speed 4 gives 8, doubled to 16, which destroys the cage in one hit.
				if (collision.gameObject.name.StartsWith("Schuss")) {
									
					impuls *= 2.0f;
					
					collision.gameObject.GetComponent<Bullet>().HitCage();
					
					SoundManager.PlayTargetSound();
				}
				damage += impuls;
				CalcDamage();
				
			} else {
				// kollision statisch
				
				float divisor = 4.4f;
				// Static hits use this object's own mass, divided by 4.4. Mass 11 at speed 1 adds
				// 2.5, which is enough for stage 1.
				impuls = (rigidbody.mass * collision.relativeVelocity.magnitude)/divisor;
				damage += impuls;
				CalcDamage();
			}
		}
		
	}
	
	
	void Update () {
		
		if (stage != 2) {// wenn noch im spiel
			// teste ob bewohner außerhalb des gebietes gelangt ist
			if (Mathf.Abs(transform.position.x) > 5 || Mathf.Abs(transform.position.z) > 5) {
				// Setting damage to 100 guarantees the destroyed stage.
				damage = 100;
				CalcDamage();
			}
		}
		
	}
	
	
	private void CalcDamage() {
		// Once stage 2 is reached, all later damage is ignored, so CageDestroyed is called only
		// once.
		if (stage != 2) { // wenn im spiel
			if (damage >= 12) {
				stage = 2;
				UpdateCage();
				
				process.CageDestroyed();
				
			} else if (damage > 1) {
				stage = 1;
				UpdateCage();
			}
		}
	}
	
	
	public void UpdateCage() {
		// The cover shows only at stage 0. Railings rust at stage 1 and vanish at stage 2, when
		// the collider switches to meshes[1].
		bool showCover = true;
		
		switch (stage) {
		case 0:
			showCover = true;
			GetComponent<MeshCollider>().sharedMesh = meshes[0];
			break;
		case 1:
			showCover = false;
			GetComponent<MeshCollider>().sharedMesh = meshes[0];
			break;
		case 2:
			showCover = false;
			GetComponent<MeshCollider>().sharedMesh = meshes[1];
			
			wobbyBody.renderer.material = materialsWobby[5+levelRelativeNumber-1];
			break;
		}
		
		foreach (GameObject go in railings) {
			if (stage == 0) {
				// nichts zu tun
			} else if (stage == 1) {
				go.renderer.material = materialsRusty;
			} else if (stage == 2) {
				go.renderer.enabled = false;
			}
		}
		
		cover.renderer.enabled = showCover;
	}
	
	
	public void PlayWobbieWink() {
		wobby.animation.Play("wink");
	}
	
	public void PlayWobbyHappy() {
		wobby.animation.Play("happy");
		
		SoundManager.PlayHappySound();
	}
	
	public void PlayWobbieWorry() {
		wobby.animation.Play("worry");
		
		SoundManager.PlayDisappointedSound();
	}
}
