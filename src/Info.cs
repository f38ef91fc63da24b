/*
 * Shows a four-page illustrated help sequence with a Next button, then loads the Table scene.
 * Start works out every rectangle and font size once from the screen size and fetches all page
 * texts through TextManager. OnGUI then reads the status field to pick which page to draw, so it
 * relies on Start having run first. Pressing Next moves status from 1 up to 5, and page 5 shows
 * the loading text while requesting the scene change. OnGUI also watches for two multi-touch
 * gestures that write level progress and seal counts into PlayerPrefs.
 */
using UnityEngine;

public class Info : MonoBehaviour {
	
	private float screenWidth;
	private float screenHeight;
	
	/// <summary>
	/// Unlike the other texts, this one is fetched by a field initializer rather than in Start.
	/// </summary>
	private string buttonNextString = TextManager.GetText("INFO_NEXT");
	
	/// <summary>
	/// Current page: 1 to 4 are help pages and 5 triggers loading; any other value only logs an
	/// error in OnGUI.
	/// </summary>
	private int status = 1;
	
	// cage pictures
	public GUISkin infoSkin;
	/// <summary>
	/// Page 2 draws these in a 2x2 grid, stages 0 and 1 on top and 2 and 3 below.
	/// </summary>
	public Texture2D cageStage0;
	public Texture2D cageStage1;
	public Texture2D cageStage2;
	public Texture2D cageStage3;
	/// <summary>
	/// Page 4 draws these top to bottom in the order wood, metal, stone, beside the MAT1 to MAT3
	/// names.
	/// </summary>
	public Texture2D picWood;
	public Texture2D picStone;
	public Texture2D picMetal;
	/// <summary>
	/// Page 3 stacks these top to bottom, from no seal to three seals.
	/// </summary>
	public Texture2D noSeal;
	public Texture2D oneSeal;
	public Texture2D twoSeals;
	public Texture2D threeSeals;
	
	private int fontSizeTitle;
	private int fontSizeText;
	private int buttonFontSize;
	
	/// <summary>
	/// Sizes in pixels, set in Start from the screen height; sealsWidth is three times sealsHeight.
	/// </summary>
	private float pictureSizeCage;
	private float pictureSizeCubes;
	private float sealsHeight;
	private float sealsWidth;
	
	private string textInfo1;
	private string titleInfo1;
	private string titleInfo2;
	private string titleInfo3; 
	private string titleInfo4;
	private string textLoading;
	private string[] textInfo2;
	private string[] textInfo3;
	private string[] textInfo4Mat;
	private string[] textInfo4Text;
	
	private Rect rectTitel;
	private Rect rectButtonNext;
	private Rect rectTextInfo1;
	private Rect rectLoading;
	private Rect[] rectPictureInfo2;
	private Rect[] rectTextInfo2;
	private Rect[] rectPictureInfo3;
	private Rect[] rectTextInfo3;
	private Rect[] rectPictureInfo4;
	private Rect[] rectNameInfo4;
	private Rect[] rectTextInfo4;
	
	/// <summary>
	/// These flags are never reset, so each gesture takes effect at most once while this component
	/// exists.
	/// </summary>
	private bool backdoorOpend1;
	private bool backdoorOpend2;
	
	
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		rectButtonNext = new Rect(screenWidth*0.76f, screenHeight*0.04f, screenWidth*0.20f, screenHeight*0.15f);
		
		// The (int) cast applies to screenHeight before the division, so at 1080 px high the sizes
		// are 135, 72 and 54. Writing into the skin's styles changes them for every later GUI call
		// that uses infoSkin.
		fontSizeTitle = (int)screenHeight/8;
		fontSizeText = (int)screenHeight/15;
		buttonFontSize = (int)screenHeight/20;
		infoSkin.box.fontSize = fontSizeTitle;
		infoSkin.label.fontSize = fontSizeText;
		infoSkin.button.fontSize = buttonFontSize;
		
		// At 1080 px high, cage pictures are 360 square, cube pictures and seal rows are 180 high,
		// and seal images are 540 wide.
		pictureSizeCage = screenHeight/3;
		pictureSizeCubes = screenHeight/6;
		sealsHeight = screenHeight/6;
		sealsWidth = sealsHeight*3;
		
		
		rectTitel = new Rect(screenWidth*0.1f, screenHeight*0.005f, screenWidth*0.8f, screenHeight*0.2f);
		
		rectTextInfo1 = new Rect(screenWidth*0.02f, screenHeight*0.2f, screenWidth*0.96f, screenHeight*0.7f);
		
		
		rectPictureInfo2 = new Rect[4];
		// Columns start at 5% and 50% of the width. The top row starts at 20% of the height and
		// the bottom row ends at 95%, so at 1080 px the bottom row starts at 1026 - 360 = 666.
		rectPictureInfo2[0] = new Rect(screenWidth*0.05f, screenHeight*0.2f, pictureSizeCage, pictureSizeCage);
		rectPictureInfo2[1] = new Rect(screenWidth*0.50f, screenHeight*0.2f, pictureSizeCage, pictureSizeCage);
		rectPictureInfo2[2] = new Rect(screenWidth*0.05f, screenHeight*0.95f-pictureSizeCage, pictureSizeCage, pictureSizeCage);
		rectPictureInfo2[3] = new Rect(screenWidth*0.50f, screenHeight*0.95f-pictureSizeCage, pictureSizeCage, pictureSizeCage);
		
		rectTextInfo2 = new Rect[4];
		// Each caption starts at its picture's right edge and is as tall as the picture, so the
		// MiddleLeft alignment centres it vertically beside the image.
		rectTextInfo2[0] = new Rect(screenWidth*0.05f+pictureSizeCage, screenHeight*0.2f, screenWidth*0.30f, pictureSizeCage);
		rectTextInfo2[1] = new Rect(screenWidth*0.50f+pictureSizeCage, screenHeight*0.2f, screenWidth*0.30f, pictureSizeCage);
		rectTextInfo2[2] = new Rect(screenWidth*0.05f+pictureSizeCage, screenHeight*0.95f-pictureSizeCage, screenWidth*0.30f, pictureSizeCage);
		rectTextInfo2[3] = new Rect(screenWidth*0.50f+pictureSizeCage, screenHeight*0.95f-pictureSizeCage, screenWidth*0.30f, pictureSizeCage);
		
		rectPictureInfo3 = new Rect[4];
		// Rows step by sealsHeight plus 2% of the height. At 1080 px the tops are 216, 417.6,
		// 619.2 and 820.8, and the last row ends at 1000.8.
		rectPictureInfo3[0] = new Rect(screenWidth*0.02f, screenHeight*0.2f, sealsWidth, sealsHeight);
		rectPictureInfo3[1] = new Rect(screenWidth*0.02f, screenHeight*0.22f+sealsHeight, sealsWidth, sealsHeight);
		rectPictureInfo3[2] = new Rect(screenWidth*0.02f, screenHeight*0.24f+2*sealsHeight, sealsWidth, sealsHeight);
		rectPictureInfo3[3] = new Rect(screenWidth*0.02f, screenHeight*0.26f+3*sealsHeight, sealsWidth, sealsHeight);
		
		rectTextInfo3 = new Rect[4];
		// The text column starts 3% of the width past the seal image's right edge.
		rectTextInfo3[0] = new Rect(screenWidth*0.05f+sealsWidth, screenHeight*0.2f, screenWidth*0.7f, sealsHeight);
		rectTextInfo3[1] = new Rect(screenWidth*0.05f+sealsWidth, screenHeight*0.22f+sealsHeight, screenWidth*0.7f, sealsHeight);
		rectTextInfo3[2] = new Rect(screenWidth*0.05f+sealsWidth, screenHeight*0.24f+2*sealsHeight, screenWidth*0.7f, sealsHeight);
		rectTextInfo3[3] = new Rect(screenWidth*0.05f+sealsWidth, screenHeight*0.26f+3*sealsHeight, screenWidth*0.7f, sealsHeight);
		
		
		rectPictureInfo4 = new Rect[3];
		// Cube pictures step down by pictureSizeCubes plus 10% of the height, starting at 23%.
		rectPictureInfo4[0] = new Rect(screenWidth*0.05f, screenHeight*0.23f, pictureSizeCubes, pictureSizeCubes);
		rectPictureInfo4[1] = new Rect(screenWidth*0.05f, screenHeight*0.33f+pictureSizeCubes, pictureSizeCubes, pictureSizeCubes);
		rectPictureInfo4[2] = new Rect(screenWidth*0.05f, screenHeight*0.43f+2*pictureSizeCubes, pictureSizeCubes, pictureSizeCubes);
		
		rectNameInfo4 = new Rect[3];
		// Each name box is picture-sized and ends 1% of the height below its picture's top. At
		// 1080 px the first box spans 79.2 to 259.2 against a picture top of 248.4, so the
		// LowerCenter label sits along the picture's upper edge.
		rectNameInfo4[0] = new Rect(screenWidth*0.05f, screenHeight*0.24f-pictureSizeCubes, pictureSizeCubes, pictureSizeCubes);
		rectNameInfo4[1] = new Rect(screenWidth*0.05f, screenHeight*0.34f, pictureSizeCubes, pictureSizeCubes);
		rectNameInfo4[2] = new Rect(screenWidth*0.05f, screenHeight*0.44f+pictureSizeCubes, pictureSizeCubes, pictureSizeCubes);
		
		rectTextInfo4 = new Rect[3];
		// Descriptions start 5% of the width right of the pictures and are 1.5 picture heights
		// tall.
		rectTextInfo4[0] = new Rect(screenWidth*0.1f+pictureSizeCubes, screenHeight*0.2f, screenWidth*0.8f, pictureSizeCubes*1.5f);
		rectTextInfo4[1] = new Rect(screenWidth*0.1f+pictureSizeCubes, screenHeight*0.3f+pictureSizeCubes, screenWidth*0.8f, pictureSizeCubes*1.5f);
		rectTextInfo4[2] = new Rect(screenWidth*0.1f+pictureSizeCubes, screenHeight*0.41f+2*pictureSizeCubes, screenWidth*0.8f, pictureSizeCubes*1.5f);
		
		// A full-screen box, so the centred loading label lands in the middle of the screen.
		rectLoading = new Rect(0.0f, 0.0f, screenWidth, screenHeight);
		
		
		// All page strings are cached here once, and later calls in this class never fetch them
		// again.
		titleInfo1 = TextManager.GetText("INFO1_TITLE");
		textInfo1 = TextManager.GetText("INFO1_TEXT");
		
		titleInfo2 = TextManager.GetText("INFO2_TITLE");
		textInfo2 = new string[4];
		textInfo2[0] = TextManager.GetText("INFO2_TEXT1");
		textInfo2[1] = TextManager.GetText("INFO2_TEXT2");
		textInfo2[2] = TextManager.GetText("INFO2_TEXT3");
		textInfo2[3] = TextManager.GetText("INFO2_TEXT4");
		
		titleInfo3 = TextManager.GetText("INFO3_TITLE");
		textInfo3 = new string[4];
		textInfo3[0] = TextManager.GetText("INFO3_TEXT1");
		textInfo3[1] = TextManager.GetText("INFO3_TEXT2");
		textInfo3[2] = TextManager.GetText("INFO3_TEXT3");
		textInfo3[3] = TextManager.GetText("INFO3_TEXT4");
		
		titleInfo4 = TextManager.GetText("INFO4_TITLE");
		textInfo4Mat = new string[4];
		textInfo4Text = new string[4];
		textInfo4Mat[0] = TextManager.GetText("INFO4_MAT1");
		textInfo4Text[0] = TextManager.GetText("INFO4_TEXT1");
		textInfo4Mat[1] = TextManager.GetText("INFO4_MAT2");
		textInfo4Text[1] = TextManager.GetText("INFO4_TEXT2");
		textInfo4Mat[2] = TextManager.GetText("INFO4_MAT3");
		textInfo4Text[2] = TextManager.GetText("INFO4_TEXT3");
		
		textLoading = TextManager.GetText("LOADING");
		
	}
	
	
	void OnGUI () {
		// Assigning the skin on every call makes the controls below use infoSkin's styles,
		// including the font sizes set in Start.
		GUI.skin = infoSkin;
		
		// Because && short-circuits, GUI.Button is never called at status 5, so no button is drawn
		// there. A click raises status before the switch, so the next page is drawn in the same
		// pass.
		if (status < 5 && GUI.Button(rectButtonNext, buttonNextString)) {
			SoundManager.PlayButtonSound();
			status++;
		}
		
		switch (status) {
		case 1:
			GUI.Box(rectTitel, titleInfo1);
			// Alignment belongs to the shared label style and persists between calls, so each page
			// sets it before its first label.
			infoSkin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(rectTextInfo1, textInfo1);
			break;
		case 2:
			GUI.Box(rectTitel, titleInfo2);
			infoSkin.label.alignment = TextAnchor.MiddleLeft;
			GUI.DrawTexture(rectPictureInfo2[0], cageStage0);
			GUI.DrawTexture(rectPictureInfo2[1], cageStage1);
			GUI.DrawTexture(rectPictureInfo2[2], cageStage2);
			GUI.DrawTexture(rectPictureInfo2[3], cageStage3);
			GUI.Label(rectTextInfo2[0], textInfo2[0]);
			GUI.Label(rectTextInfo2[1], textInfo2[1]);
			GUI.Label(rectTextInfo2[2], textInfo2[2]);
			GUI.Label(rectTextInfo2[3], textInfo2[3]);
			break;
		case 3:
			GUI.Box(rectTitel, titleInfo3);
			infoSkin.label.alignment = TextAnchor.MiddleLeft;
			GUI.DrawTexture(rectPictureInfo3[0], noSeal);
			GUI.DrawTexture(rectPictureInfo3[1], oneSeal);
			GUI.DrawTexture(rectPictureInfo3[2], twoSeals);
			GUI.DrawTexture(rectPictureInfo3[3], threeSeals);
			GUI.Label(rectTextInfo3[0], textInfo3[0]);
			GUI.Label(rectTextInfo3[1], textInfo3[1]);
			GUI.Label(rectTextInfo3[2], textInfo3[2]);
			GUI.Label(rectTextInfo3[3], textInfo3[3]);
			break;
		case 4:
			GUI.Box(rectTitel, titleInfo4);
			infoSkin.label.alignment = TextAnchor.MiddleLeft;
			GUI.DrawTexture(rectPictureInfo4[0], picWood);
			GUI.DrawTexture(rectPictureInfo4[1], picMetal);
			GUI.DrawTexture(rectPictureInfo4[2], picStone);
			// Page 4 changes alignment twice: names are bottom-centred against the picture tops,
			// and descriptions are aligned top-left.
			infoSkin.label.alignment = TextAnchor.LowerCenter;
			GUI.Label(rectNameInfo4[0], textInfo4Mat[0]);
			GUI.Label(rectNameInfo4[1], textInfo4Mat[1]);
			GUI.Label(rectNameInfo4[2], textInfo4Mat[2]);
			infoSkin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(rectTextInfo4[0], textInfo4Text[0]);
			GUI.Label(rectTextInfo4[1], textInfo4Text[1]);
			GUI.Label(rectTextInfo4[2], textInfo4Text[2]);
			break;
		case 5:
			infoSkin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(rectLoading, textLoading);
			// The loading label is drawn in the same pass that requests the Table scene.
			Application.LoadLevel("Table");
			break;
		default:
			print("Fehler in Info: Ungültiger Status");
			break;
		}
		
		// Backdoor fuer Entwicklung
		if (!backdoorOpend1 && Input.touchCount == 7) {
			// This needs exactly seven touches in one pass: touches 0 to 4 held still, touch 5
			// just lifted and touch 6 just placed.
			if (Input.GetTouch(0).phase == TouchPhase.Stationary &&
				Input.GetTouch(1).phase == TouchPhase.Stationary &&
				Input.GetTouch(2).phase == TouchPhase.Stationary &&
				Input.GetTouch(3).phase == TouchPhase.Stationary &&
				Input.GetTouch(4).phase == TouchPhase.Stationary &&
			    Input.GetTouch(5).phase == TouchPhase.Ended &&
				Input.GetTouch(6).phase == TouchPhase.Began) {
				// Marks ten levels as done and gives levels 1 to 10 three seals each.
				PlayerPrefs.SetInt("LevelDone", 10);
				for(int i = 1; i <= 10; i++) {
					PlayerPrefs.SetInt("Level"+i+"Seal", 3);
					backdoorOpend1 = true;
				}
				
				SoundManager.PlaySealSound();
				print("backdoor1 opened");
			}
		}
		// This needs exactly eight touches that all end in the same pass, and it affects only the
		// active level.
		if (!backdoorOpend2 && Input.touchCount == 8) {
			// make sure all touches are finished
			if (Input.GetTouch(0).phase == TouchPhase.Ended &&
				Input.GetTouch(1).phase == TouchPhase.Ended &&
				Input.GetTouch(2).phase == TouchPhase.Ended &&
				Input.GetTouch(3).phase == TouchPhase.Ended &&
				Input.GetTouch(4).phase == TouchPhase.Ended &&
			    Input.GetTouch(5).phase == TouchPhase.Ended &&
			    Input.GetTouch(6).phase == TouchPhase.Ended &&
				Input.GetTouch(7).phase == TouchPhase.Ended) {
				// LevelDone is only ever raised. With LevelDone 3 and LevelActive 5 it becomes 5,
				// but with LevelDone 7 it stays 7. The active level always gets three seals.
				int activeLevel = PlayerPrefs.GetInt("LevelActive");
				if (PlayerPrefs.GetInt("LevelDone") < activeLevel) {
					PlayerPrefs.SetInt("LevelDone", activeLevel);
				}
				
				PlayerPrefs.SetInt("Level"+activeLevel+"Seal", 3);
				backdoorOpend2 = true;
				
				SoundManager.PlaySealSound();
				
				print("backdoor2 opened");
			}
		}
	}
}
