/*
 * Uses the same collision damage model as Target but has four stages, logs every damage value and
 * never reports back to Process. Stage 1 starts above 0.5 damage, stage 2 at 5 and the final stage
 * 3 at 10. At each stage UpdateCage resizes and lowers the railings and swaps their material, the
 * collider mesh and the cover visibility.
 */
using UnityEngine;

public class TargetFake : MonoBehaviour {
	
	private Process process;
	
	public Mesh[] meshes;
	private float damage;
	private int stage;
	private float impuls; // opfer
	public Material[] materialsGridBar;
	private Transform gitterstab;
	
	// erweiterung: geländer verstärkung
	public GameObject[] railings;
	public GameObject cover;
	
	

	void Start () {
		process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
	}
	
	
	void OnCollisionEnter(Collision collision) {
		
		// Damage counts only after the first ball has been played.
		if (process.GetBallsPlayed() > 0) {
			if (collision.gameObject.rigidbody != null) {
				// kollision dynamisch
				
				impuls = collision.gameObject.rigidbody.mass * collision.relativeVelocity.magnitude;
				if (collision.gameObject.name.StartsWith("Schuss")) {
					
					print("doppelter Schaden durch Geschoss");
					
					impuls *= 2.0f;
					
					collision.gameObject.GetComponent<Bullet>().HitCage();
				}
				damage += impuls;
				print("Kollosion mit dynamischem Element: +" + impuls + ", ergibt " + damage);
				CalcDamage();
				
			} else {
				// kollision statisch
				
				float divisor = 4.4f;
				// Static hits use this object's own mass divided by 4.4, as in Target.
				impuls = (rigidbody.mass * collision.relativeVelocity.magnitude)/divisor;
				damage += impuls;
				print("Kollosion mit statischem Element: +" + impuls + ", ergibt " + damage);
				CalcDamage();
			}
		}
		
	}
	
	
	void Update () {
		
		if (stage != 3) {// wenn noch im spiel
			// teste ob bewohner außerhalb des gebietes gelangt ist
			if (Mathf.Abs(transform.position.x) > 5 || Mathf.Abs(transform.position.z) > 5) {
				print("Kaefig ist ausserhalb des Bereichs -> Gewonnen");
				// Setting damage to 10 forces stage 3, whatever damage came before.
				damage = 10;
				CalcDamage();
			}
		}
		
	}
		
	
	private void CalcDamage() {
		
		print(damage);
		
		if (stage != 3) { // wenn im spiel
			// For example, a total of 0.3 leaves stage 0, 6 gives stage 2, and 12 ends at stage 3,
			// after which nothing changes.
			if (damage >= 10) {
				stage = 3;
				UpdateCage();
			} else if (damage >= 5) {
				stage = 2;
				UpdateCage();
			} else if (damage > 0.5) {
				stage = 1;
				UpdateCage();
			}
		}
	}
	
	
	public void UpdateCage() {
		// These defaults match stage 0.
		float railingsHeigh = 0.45f;
		float railingsScale = 0.45f;
		bool showCover = true;
		bool showGitter = false;
		
		switch (stage) {
		case 0:
			railingsHeigh = 0.45f;
			railingsScale = 0.45f;
			
			showCover = true;
			
			GetComponent<MeshCollider>().sharedMesh = meshes[0];
			break;
			
		case 1:
			railingsHeigh = 0.45f;
			railingsScale = 0.45f;
			
			showCover = false;
			
			GetComponent<MeshCollider>().sharedMesh = meshes[0];
			break;
			
		case 2:
			// At stage 2 the railings shrink to scale 0.25 at height 0.252 and use
			// materialsGridBar[1]. Stage 3 flattens them to scale 0 at height -0.01.
			railingsHeigh = 0.252f;
			railingsScale = 0.25f;
			
			showCover = false;
			showGitter = true;
			
			GetComponent<MeshCollider>().sharedMesh = meshes[1];
			break;
			
		case 3:
			railingsHeigh = -0.01f;
			railingsScale = 0.0f;
			
			showCover = false;
			
			GetComponent<MeshCollider>().sharedMesh = meshes[2];
			
			break;
		}
		
		
		foreach (GameObject go in railings) {
			// Only the Y scale and Y position change; X and Z keep their current values.
			go.transform.localScale = new Vector3(go.transform.localScale.x, railingsScale, go.transform.localScale.z);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, railingsHeigh, go.transform.localPosition.z);
			
			if (showGitter) {
				go.renderer.material = materialsGridBar[1];
			} else {
				go.renderer.material = materialsGridBar[0];
			}
		}
		
		cover.renderer.enabled = showCover;
	}
}
