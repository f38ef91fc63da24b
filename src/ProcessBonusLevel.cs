/*
 * Runs the bonus level as a state machine stepped in Update. Wait shows a start button, Intro
 * plays the camera intro until IntroFinished moves on, and Normal switches the controls on once.
 * Shoot plays a timed firing sequence, and after the third ball ShowDown turns the camera and,
 * after a delay, opens a stats dialog. GUIShoot starts shots through Shoot, hit objects report
 * through InkrementCount, and the HUD scripts read ballsPlayed and objectCount. Reload restarts
 * the level with the camera intro skipped.
 */
using UnityEngine;




public class ProcessBonusLevel : MonoBehaviour {

	

	private float screenWidth;

	private float screenHeight;

	/// <summary>
	/// The exit and retry buttons appear once the Normal state has been entered.
	/// </summary>
	protected bool isTableButtonVisible = false;

	protected bool isRetryButtonVisible = false;

	private float buttonShowDownWidth;

	private float buttonShowDownHeight;

	private float buttonShowDownPositionX;

	private float buttonShowDownPositionY;

	protected bool showStatsDialog = false;

	private GUISkin levelSkin = null;  

	private GUISkin menuSkin = null;  

	private Texture2D pictureExit; 

	private Texture2D pictureRetry;

	protected int ballsPlayed = 0;

	protected Vector3 shootStartVec;

	protected Vector3 shootForceVec;

	protected int shootForce;

	protected float shootAngleHoricontal;

	protected float shootAngleVertical;

	public Vector3 showDownPosition = new Vector3(0, 40, 5);

	/// <summary>
	/// shootFactor is shootFactorMin plus shootFactorMax times the force: force 57 gives 300 + 570
	/// = 870.
	/// </summary>
	protected int shootFactor;

	protected float shootFactorMax = 10f;

	protected int shootFactorMin = 300;

	protected float startTime;

	protected float elapsedTime;

	protected MyCamera myKamera;

	protected GUIShoot scriptSchussabgabe;

	protected Cannon scriptKanone;

	protected Bullet scriptGeschoss;

	protected GUIBalls scriptAnzahlSchuesse;

	private GUIBonusLevel scriptGUIBonusLevel;

	protected GUIText bannerText;

	protected GUIText guiStatsText;

	protected GUIText loadingText;

	protected GUITexture myGUITexture;

	protected GUITexture bannerTexture;

	protected Joystick joystick;

	private GameObject statsBackground;

	private bool firstShowStatsDialog = true;

	/// <summary>
	/// One-shot flags: each state's setup runs on the first frame that sees it, and the Shoot steps
	/// re-arm one another so the sequence repeats for each ball.
	/// </summary>
	protected bool firstShoot1 = true;

	protected bool firstShoot2 = true;

	protected bool firstShoot3 = true;

	protected bool firstIntro = true;

	protected bool firstNormal = true;

	protected bool firstShowDown = true;

	/// <summary>
	/// These texts are fetched when the component is created, before Awake runs.
	/// </summary>
	private string stringLoading = TextManager.GetText("LOADING");

	private string buttonShowDownAgain = TextManager.GetText("LVL_BONUSLEVEL_BUTTON_AGAIN");

	private string stringStart = TextManager.GetText("START");

	protected bool isShowDown = false;

	private string stringShowDown;

	private Rect rectButtonShowDownAgain;

	private Rect rectButtonTable;

	private Rect rectButtonRetry;

	private Rect rectButtonStart;

	private int objectCount = 0;

	/// <summary>
	/// Seconds between entering ShowDown and showing the stats dialog.
	/// </summary>
	protected int delayToShowStats = 3;
	
	protected enum Status {
		Wait,
		Intro,
		Normal,
		Shoot,
		ShowDown
	}
	
	protected Status status = Status.Intro;

	
	public void Awake () {
		
		// The joystick stays hidden and locked until the Normal state.
		joystick = GameObject.FindGameObjectWithTag("joystick").GetComponent<Joystick>();
		joystick.isVisible = false;
		joystick.isMoveHorEnabled = false;
		joystick.isMoveVerEnabled = false;
		
		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;
		
		rectButtonTable = new Rect(screenWidth * 0.02f, screenHeight * 0.05f, screenWidth * 0.15f, screenHeight * 0.2f);  
		rectButtonRetry = new Rect(screenWidth * 0.02f, screenHeight * 0.3f, screenWidth * 0.15f, screenHeight * 0.2f);  
		rectButtonShowDownAgain = new Rect(screenWidth * 0.2f, screenHeight * 0.5f, screenWidth * 0.6f, screenHeight * 0.2f);  
		
		this.scriptAnzahlSchuesse = GameObject.FindGameObjectWithTag("GUIBalls").GetComponent<GUIBalls>();
		this.myKamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MyCamera>();
		this.scriptSchussabgabe = GameObject.FindGameObjectWithTag("GUIShoot").GetComponent<GUIShoot>();
		this.scriptKanone = GameObject.FindGameObjectWithTag("cannon").GetComponent<Cannon>(); 
		this.scriptGUIBonusLevel = this.gameObject.GetComponent<GUIBonusLevel>();
		
		// Reload stores 1 here, so a replay skips both the start button and the camera intro.
		if (PlayerPrefs.GetInt("SkipCameraIntro") == 1) {
			this.status = Status.Normal;
			this.myKamera.GotoStartPosition();
		} else {
			this.status = Status.Wait;
		}
		
		this.bannerText = GameObject.FindGameObjectWithTag("bannerText").guiText;
		this.bannerTexture = GameObject.FindGameObjectWithTag("bannerTexture").guiTexture;
		this.myGUITexture = GameObject.FindGameObjectWithTag("texture").guiTexture;
		this.guiStatsText = GameObject.FindGameObjectWithTag("statsText").guiText;  
		this.loadingText = GameObject.FindGameObjectWithTag("loading").guiText;  
		
		this.levelSkin = (GUISkin)Resources.Load("Skins/LevelSkin", typeof(GUISkin));  
		this.menuSkin = (GUISkin)Resources.Load("Skins/MenuSkin", typeof(GUISkin));  
		
		this.pictureExit = (Texture2D)Resources.Load("Pictures/levelExit");  
		this.pictureRetry = (Texture2D)Resources.Load("Pictures/levelRetry");  
		
		// Font sizes and padding scale with screen width; for example, button text is a twelfth of
		// it.
		this.bannerText.fontSize = (int)this.screenWidth / 30;
		this.guiStatsText.fontSize = (int)this.screenWidth / 20;  
		this.loadingText.fontSize = (int)this.screenWidth / 12;  
		this.levelSkin.button.fontSize = (int)this.screenWidth / 12;
		this.levelSkin.button.padding = new RectOffset((int)this.screenWidth / 50, (int)this.screenWidth / 50, (int)this.screenWidth / 50, (int)this.screenWidth / 50);

		this.menuSkin.button.fontSize = (int)this.screenWidth / 20;  

		this.bannerText.text = "Bonuslevel";
		
		this.statsBackground = GameObject.FindGameObjectWithTag("statsBackground");

		rectButtonStart = new Rect(screenWidth * 0.2f, screenHeight * 0.4f, screenWidth * 0.6f, screenHeight * 0.2f);  
	}
	
	private void OnGUI() {
		GUI.skin = levelSkin;  
		
		if (this.status == Status.Wait) {  
			GUI.skin = menuSkin;  
			if (GUI.Button(rectButtonStart, stringStart)) {
				SoundManager.PlayButtonSound();
				this.status = Status.Intro;
				Destroy(GameObject.FindGameObjectWithTag("dontDestroy"));
			}
		}	
		
		if (this.showStatsDialog) {
			// Setup runs once: it hides the controls and HUD, clears the banner, writes the result
			// text and keeps the best count under Level41Seal only when the new count is higher.
			if (this.firstShowStatsDialog) {
				this.firstShowStatsDialog = false;
				this.startTime = Time.time;
				
				joystick.isVisible = false;
				joystick.isMoveHorEnabled = false;
				joystick.isMoveVerEnabled = false;
				this.scriptAnzahlSchuesse.makeVisible(false);
				this.scriptSchussabgabe.enabled = false;
				this.scriptGUIBonusLevel.setVisible(false);
				
				this.SetBanner(string.Empty);
				
				this.statsBackground.guiTexture.enabled = true;
				
				if (this.objectCount == 1) {
					this.stringShowDown = TextManager.GetText("LVL_BONUSLEVEL_TEXT_SIN");
				} else {
					this.stringShowDown = TextManager.GetText("LVL_BONUSLEVEL_TEXT_PLU");
					this.stringShowDown = this.stringShowDown.Replace("XX", this.objectCount + string.Empty);
				}

				
				this.guiStatsText.text = this.stringShowDown;
				
				if (PlayerPrefs.GetInt("Level41Seal") < this.objectCount) {
					PlayerPrefs.SetInt("Level41Seal", this.objectCount);
				}
			}
			
			GUI.skin = menuSkin; 
			if (GUI.Button(rectButtonShowDownAgain, buttonShowDownAgain)) {
				SoundManager.PlayButtonSound();
				// The button label changes to the loading text before the scene reload starts.
				buttonShowDownAgain = stringLoading;
				Reload();
			}
		}
		

		
		if (!myKamera.IsCameraInViewMode()) {
			
			if (isTableButtonVisible && GUI.Button(rectButtonTable, pictureExit)) {
				SoundManager.PlayButtonSound();
				Application.LoadLevel ("Table");
			}
			
			if (isRetryButtonVisible && GUI.Button(rectButtonRetry, pictureRetry)) {
				SoundManager.PlayButtonSound();
				Reload();
			}
		}
	}
	
	protected void calcShoot() {
		this.shootStartVec = this.scriptKanone.GetShootPosition();
		
		// The horizontal aim is the cannon's angle minus the camera's turn angle, both in degrees.
		this.shootAngleHoricontal = -this.myKamera.GetTurnAngle() + this.scriptKanone.GetAngleHor();
		this.shootAngleVertical = this.scriptKanone.GetAngleVer();
		
		this.shootFactor = shootFactorMin + (int) ( shootFactorMax * shootForce );
		
		// The vector (-cos h, tan v, sin h) has length 1 / cos v, so after dividing by t its
		// elevation is exactly v: for v 45 and h 0 it is about (-0.71, 0.71, 0) times shootFactor.
		float x = Mathf.Cos(shootAngleHoricontal * Mathf.PI / 180);
		float y = Mathf.Tan(shootAngleVertical * Mathf.PI / 180);
		float z = Mathf.Sin(shootAngleHoricontal * Mathf.PI / 180);
		
		float t = Mathf.Sqrt(x * x + y * y + z * z);
	 
		this.shootForceVec.x = this.shootFactor * (-x / t);
		this.shootForceVec.y = this.shootFactor * ( y / t);
		this.shootForceVec.z = this.shootFactor * ( z / t);

		print ("Schuss mit der Kraft :" + shootForce + ", Winkel-Ver :" + shootAngleVertical + ", Winkel-Hor :" + shootAngleHoricontal);
		
	}
	
	protected void Reload() {
		// Loads the terrain scene and then adds the level scene on top of it.
		PlayerPrefs.SetInt("SkipCameraIntro", 1);
		Application.LoadLevel ("Terrain");
		Application.LoadLevelAdditive ("Level_41");
	}

	public void IntroFinished() {
		this.status = Status.Normal;
	}
	
	/// <summary>
	/// Only records the request; Update fires the ball later in the Shoot sequence.
	/// </summary>
	public void Shoot(int force) {
		this.shootForce = force;
		this.startTime = Time.time;
		this.status = Status.Shoot;
	}

	public int GetBallsPlayed() {
		return this.ballsPlayed;
	}
	
	protected void SetBanner(string text) {
		if (text.Equals(string.Empty)) {
			this.bannerTexture.enabled = false;
			this.bannerText.text = string.Empty;
		} else {
			this.bannerTexture.enabled = true;
			this.bannerText.text = text;
		}
	}
	
	public bool IsShowDown() {
		return this.isShowDown;
	}

	private void Update () {

		switch (this.status) {
			
		case Status.Intro:
			if (this.firstIntro) {
				this.firstIntro = false;
				this.myKamera.PlayCameraIntro();
			}
			break;	
			
		case Status.Normal:
			if (this.firstNormal) {
				this.firstNormal = false;
				
				this.SetBanner(string.Empty);
				
				this.isTableButtonVisible = true;
				this.isRetryButtonVisible = true;

				this.joystick.isVisible = true;
				this.joystick.isMoveHorEnabled = true;
				this.joystick.isMoveVerEnabled = true;
				
				this.scriptAnzahlSchuesse.makeVisible(true);
				this.scriptGUIBonusLevel.setVisible(true);
				
				this.myKamera.MoveGeschuetz(true);
				this.myKamera.EnableMoveUp(true);
				this.myKamera.EnableTurn(true);
			}
			break;
			
		// Timeline from the call to Shoot: up to 1.1 s the camera moves to the shot view, up to 5
		// s the ball fires, up to 6.1 s the camera returns or ShowDown starts, and after that the
		// state goes back to Normal. Each step runs on the first frame inside its window.
		case Status.Shoot:
			this.elapsedTime = Time.time - this.startTime;
			
			if (this.elapsedTime < 1.1f) {
				if (this.firstShoot1) {
					this.firstShoot1 = false;
					// Re-arming firstNormal makes the Normal setup run again after the shot.
					this.firstNormal = true;
					this.myKamera.MoveGeschuetz(false);
					this.myKamera.GotoShootView();
				}
			} else if (this.elapsedTime < 5f) {
				if (this.firstShoot2) {
					this.firstShoot2 = false;
					this.firstShoot1 = true;

					this.calcShoot();
					SoundManager.PlayCanonSound();
					this.scriptKanone.MakeCloud();
											
					// Balls are scene objects named Schuss1 to Schuss3, picked by the number of
					// balls played so far.
					this.scriptGeschoss = GameObject.Find("Schuss" + (this.ballsPlayed + 1)).GetComponent<Bullet>();
					this.scriptGeschoss.StartShoot(this.shootStartVec, this.shootForceVec);	
					
					this.ballsPlayed++;
				}
			} else if (this.elapsedTime < 6.1f) {
				if (firstShoot3) {
					this.firstShoot3 = false;
					this.firstShoot2 = true;
					
					// After the third ball the state switches to ShowDown, so the final branch
					// back to Normal is not reached.
					if (this.ballsPlayed >= 3) {
						this.status = Status.ShowDown;
					} else {
						this.myKamera.GotoNormalPosition();
					}
				}
			} else  {
				this.firstShoot3 = true;
				this.status = Status.Normal;
			}
			break;
			
		case Status.ShowDown:
			if (this.firstShowDown) {
				this.startTime = Time.time;
				this.firstShowDown = false;
				this.isShowDown = true;
				this.myKamera.GotoShowDownView();
			}
			
			// The stats dialog opens once more than delayToShowStats seconds have passed since
			// ShowDown began.
			if (Time.time - this.startTime > delayToShowStats) {
				this.showStatsDialog = true;
			}
			break;
		}
	}
	
	private void CheckShowHelp() {
		
		// Once the camera is tilted more than 10 degrees either way, the help is marked hidden in
		// preferences and the banner is cleared.
		if (Mathf.Abs(this.myKamera.GetMoveUpAngle()) > 10) {
			PlayerPrefs.SetInt("HideHelpLvl5", 1);
			this.SetBanner(string.Empty);
		}
	}
	
	public void InkrementCount() {
		this.objectCount++;
	}

	public int GetObjectCount() {
		return this.objectCount;
	}
}
