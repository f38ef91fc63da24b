/*
 * Counts frames in Update and, once more than a second of real time has passed, stores that count
 * as the FPS figure drawn by OnGUI; F1 toggles the label on and off.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour {

	int frame;
	double frameStartTime;
	float fps;
	bool bShow;

	// Use this for initialization
	void Start () {
		frameStartTime = Time.realtimeSinceStartup;
		bShow = true;
	}
	
	// Update is called once per frame
	void Update () {
		frame++;
		if( Time.realtimeSinceStartup-frameStartTime > 1d) {
			fps=frame;
			frame=0;
			frameStartTime=Time.realtimeSinceStartup;
		}
		if(Input.GetKeyDown(KeyCode.F1)) {
			if(bShow)
				bShow=false;
			else
				bShow=true;
		}
	}

	void OnGUI() {
		if(bShow)
			GUI.Label (new Rect( 0, 0, 200, 20), "FPS : " + fps.ToString ("f2"));
	}
}
