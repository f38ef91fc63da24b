/*
 * Shows the loading text and the tip for the level stored under LevelActive, keeps the dontDestroy
 * object across the load, then switches scenes.
 */
using UnityEngine;

public class LoadingLevel : MonoBehaviour {
	
	private float screenWidth;
	
	private GUIText textLoading;
	private GUIText textTipp;
	
	private GameObject dontDestroy;
	
	// Use this for initialization
	void Start () {
		screenWidth = Screen.width;
		
		textLoading = GameObject.FindGameObjectWithTag("Text").guiText;
		textTipp = GameObject.FindGameObjectWithTag("tipp").guiText;
		
		textLoading.fontSize = (int)screenWidth/10;
		textTipp.fontSize = (int)screenWidth/25;
		
		textLoading.text = TextManager.GetText("LOADING");
		int levelNo = PlayerPrefs.GetInt("LevelActive");
		textTipp.text = TextManager.GetText("LVL_" + levelNo + "_TIPP");
		
		dontDestroy = GameObject.FindGameObjectWithTag("dontDestroy");
		DontDestroyOnLoad(dontDestroy);
		
		// Terrain replaces the current scene, then Level_N loads additively on top of it. For
		// example, LevelActive 3 gives Level_3 and the tip key LVL_3_TIPP.
		Application.LoadLevel("Terrain");
		Application.LoadLevelAdditive("Level_" + levelNo);
	}
}
