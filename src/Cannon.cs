/*
 * Turns joystick input into the cannon's aim while the camera is not in view mode. It keeps a
 * horizontal and a vertical angle in degrees and tilts the barrel object by the vertical one.
 * Other code reads the angles and the muzzle position to launch shots.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	
	private const int maxAngleHor = 25;
	private const int minAngleVer = 10;
	private const int maxAngleVer = 30;
	private float angleHor = 0;
	private float angleVer = 20;
	public MyCamera myCamera;
	private Joystick joystick;
	public GameObject ShootPosition;
	public GameObject Rohr;

	private Rect rect;

	private Vector2 rotationPoint;
	
	private void Start () {
		this.joystick = GameObject.FindGameObjectWithTag("joystick").GetComponent<Joystick>();
	}
	
	private void Update() {
		if (!myCamera.IsCameraInViewMode()) {
			// Joystick axes run about -1 to 1, so each angle changes by at most 3 degrees per
			// second before clamping.
			angleHor = angleHor + joystick.position.x * 3 * Time.deltaTime;
			angleHor = Mathf.Min(maxAngleHor, Mathf.Max(-maxAngleHor, angleHor));
			
			angleVer = angleVer + joystick.position.y * 3 * Time.deltaTime;
			angleVer = Mathf.Min(maxAngleVer, Mathf.Max(minAngleVer, angleVer));
			MoveRohr();
		}
	}
	
	private void MoveRohr() {
		Vector3 vec = Rohr.transform.eulerAngles;
		Rohr.transform.eulerAngles = new Vector3(vec.x, vec.y, 90 - angleVer);
	}
	
	public void MakeCloud() {
		this.ShootPosition.particleSystem.Play();
	}

	public float GetAngleHor() {
		return this.angleHor;
	}
	
	public float GetAngleVer() {
		return this.angleVer;
	}
	
	public Vector3 GetShootPosition() {
		return this.ShootPosition.transform.position;
	}
}
