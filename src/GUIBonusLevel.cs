/*
 * Shows the bonus level's hit count in a box near the top right while made visible, reading the
 * count every frame from the controller on the Castle object.
 */
using UnityEngine;

public class GUIBonusLevel : MonoBehaviour {
	
	private float screenWidth;
	private float screenHeight;
	private GUISkin levelSkin = null;  
	private Rect rectGUI;
	private ProcessBonusLevel processBonusLevel;
	private bool visible;
	
	private void Start () {
		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;
		
		rectGUI = new Rect(screenWidth * 0.6f, screenHeight * 0.02f, screenWidth * 0.2f, screenHeight * 0.12f);  
		
		this.levelSkin = (GUISkin)Resources.Load("Skins/LevelSkin", typeof(GUISkin));  
		this.levelSkin.box.fontSize = (int)this.screenWidth / 20;
		
		this.processBonusLevel = GameObject.FindGameObjectWithTag("Castle").GetComponent<ProcessBonusLevel>();
	}
	
	private void OnGUI() {
		if (visible) {
			GUI.skin = levelSkin;  
			
			// The total of 28 is fixed text and is not read from the scene.
			GUI.Box(rectGUI, this.processBonusLevel.GetObjectCount() + "/28");
		}
	}

	public void setVisible(bool value) {
		this.visible = value;
	}	
}
