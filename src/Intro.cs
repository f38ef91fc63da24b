/*
 * Plays a six-slide intro that pairs the INTRO1 to INTRO6 texts with backgrounds[0] to [5], then
 * loads the Table scene after the last slide. Each new touch by the first finger advances status
 * by one, so backgrounds needs at least six entries.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	
	private float screenWidth;
	
	private int status;
	
	private GUIText text;
	private GUITexture background;
	
	public Texture2D[] backgrounds;
	
	void Start () {
		screenWidth = Screen.width;
		
		text = GameObject.FindGameObjectWithTag("Text").guiText;
		// The font size scales with the screen width, so a 1920 px wide screen gives 64.
		text.fontSize = (int)screenWidth/30;
		
		background = GameObject.FindGameObjectWithTag("background").guiTexture;
	}
	
	void Update () {
		
		// status rises before the switch, so a tap shows the next slide in the same frame. The
		// text and texture are assigned again on every frame.
		if (Input.touchCount > 0) { 
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				SoundManager.PlayIntroSound();
				status++;
			}
		}
		
		switch (status) {
		case 0:
			text.text = TextManager.GetText("INTRO1");
			background.texture = backgrounds[0];
			break;
		case 1:
			text.text = TextManager.GetText("INTRO2");
			background.texture = backgrounds[1];
			break;
		case 2:
			text.text = TextManager.GetText("INTRO3");
			background.texture = backgrounds[2];
			break;
		case 3:
			text.text = TextManager.GetText("INTRO4");
			background.texture = backgrounds[3];
			break;
		case 4:
			text.text = TextManager.GetText("INTRO5");
			background.texture = backgrounds[4];
			break;
		case 5:
			text.text = TextManager.GetText("INTRO6");
			background.texture = backgrounds[5];
			break;
		case 6:
			text.text = TextManager.GetText("LOADING");
			Application.LoadLevel("Table");
			break;
		default:
			print("Fehler im Intro: Ungültiger Status");
			break;
		}
	}
}
