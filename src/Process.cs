/*
 * The shared base controller for the level and tutorial subclasses. Awake reads the active level
 * from PlayerPrefs, finds scene objects by tag and sizes the GUI from the screen width. OnGUI
 * draws the start button, the end-of-level stats dialog and the exit and retry buttons. Each
 * subclass's Update moves the protected status field forward, and the public IntroFinished, Shoot
 * and CageDestroyed change it as well. Shoot stores the force and start time, the subclass later
 * calls calcShoot to turn the cannon and camera angles into a launch vector, and raising
 * showStatsDialog hands control to OnGUI, which records the result and loads the next scene.
 */
using UnityEngine;

public class Process : MonoBehaviour
{
  private float screenWidth, screenHeight;
  /// <summary>
  /// Starts at Wait. Awake switches it to Normal when the intro is skipped, and the start button in
  /// OnGUI sets Intro.
  /// </summary>
  protected Process.Status status = Process.Status.Wait;
  protected bool isTableButtonVisible = false;
  protected bool isRetryButtonVisible = false;
  private float buttonShowDownWidth;
  private float buttonShowDownHeight;
  private float buttonShowDownPositionX;
  private float buttonShowDownPositionY;
  private string buttonShowDownText = "";
  protected bool showStatsDialog = false;
  private bool firstShowStatsDialog = true;

  private GUISkin levelSkin;
  private GUISkin menuSkin;
  private Texture2D pictureExit;
  private Texture2D pictureRetry;

  protected int ballsPlayed = 0; // previous played Balls, so 1 if the current ball is flying
  protected Vector3 shootStartVec;
  protected Vector3 shootForceVec;

  protected int shootForce;
  protected float shootFactorMax = 10; // Max delta
  protected int shootFactorMin = 300; // Min force
  protected float shootAngleHoricontal;
  protected float shootAngleVertical;
  protected int shootFactor;

  /// <summary>
  /// Reused as a timer origin. Shoot sets it for the shot sequence, the ShowDown step resets it for
  /// the stats delay, and the first stats-dialog frame resets it again for the seal animation.
  /// </summary>
  protected float startTime = 0.0f;
  protected float elapsedTime;
  /// <summary>
  /// One-shot guards: each firstX flag lets a step's setup run only on the first frame that step is
  /// reached, and the subclasses set some of them back to true to rearm a step.
  /// </summary>
  protected bool firstShoot1 = true;
  protected bool firstShoot2 = true;
  protected bool firstShoot3 = true;
  protected bool firstIntro = true;
  protected bool firstNormal = true;
  protected bool firstShowDown = true;
  private bool firstSound1 = true;
  private bool firstSound2 = true;
  private bool firstSound3 = true;

  /// <summary>
  /// Seconds a subclass waits in ShowDown after a destroyed cage before it raises showStatsDialog.
  /// </summary>
  protected int delayToShowStats = 3;
  protected bool isCageDestroyed = false;
  public Vector3 showDownPosition = new Vector3(0.0f, 40.0f, 5.0f);
  private bool isWon = false;

  // Objects
  protected MyCamera myKamera;
  protected GUIShoot scriptSchussabgabe;
  protected Cannon scriptKanone;
  protected Bullet scriptGeschoss;
  protected Target target;
  protected GUIBalls scriptAnzahlSchuesse;

  // Level number
  private int levelNumber;
  private int levelRelativeNumber;

  // Parts of the display
  protected GUIText bannerText;
  protected GUIText guiStatsText;
  protected GUIText loadingText;
  protected GUITexture myGUITexture;
  protected GUITexture bannerTexture;
  private Texture2D sealColored;
  private Texture2D sealTransparent;
  private string stringSuccess;
  private int sealNumber;

  // components
  protected Joystick joystick;
  private string stringContinue = TextManager.GetText("LVL_CONTINUE");
  private string stringAgain = TextManager.GetText("LVL_AGAIN");
  private string stringLoading = TextManager.GetText("LOADING");
  private string stringStart = TextManager.GetText("START");
  private GameObject statsBackground;
  private GameObject seal1;
  private GameObject seal2;
  private GameObject seal3;
  private Rect rectButtonStart;

  protected bool isShowDown = false;
  private Rect rectButtonShowDown;
  private Rect rectButtonTable;
  private Rect rectButtonRetry;
  private bool isAndroid;

  protected enum Status
  {
    Wait, Intro, Normal, Shoot, ShowDown
  };

  public void Awake()
  {
    // choose ProcessSuccess
    stringSuccess = TextManager.GetText("LVL_SUCCESS_" + Random.Range(1, 8));

    // load level number
    levelNumber = PlayerPrefs.GetInt("LevelActive");
    // Maps the level to its position 1 to 5 within its block of five. For example, level 7 gives
    // 2, and level 10 gives 5 instead of 0.
    if (levelNumber % 5 == 0) {
      levelRelativeNumber = 5;
    }
    else {
      levelRelativeNumber = levelNumber % 5;
    }

    // The joystick starts hidden and locked. Subclasses enable the axes they allow when they enter
    // Normal.
    joystick = GameObject.FindGameObjectWithTag("joystick").GetComponent<Joystick>();
    joystick.isVisible = false;
    joystick.isMoveHorEnabled = false;
    joystick.isMoveVerEnabled = false;

    screenWidth = Screen.width;
    screenHeight = Screen.height;

    // Table and retry button areas on the left edge, as fractions of the screen: 2% from the left,
    // 15% wide and 20% tall, one above the other.
    rectButtonTable = new Rect(screenWidth * 0.02f, screenHeight * 0.05f, screenWidth * 0.15f, screenHeight * 0.20f);
    rectButtonRetry = new Rect(screenWidth * 0.02f, screenHeight * 0.30f, screenWidth * 0.15f, screenHeight * 0.20f);

    // find objects
    target = GameObject.FindGameObjectWithTag("Target").GetComponent<Target>();
    scriptAnzahlSchuesse = GameObject.FindGameObjectWithTag("GUIBalls").GetComponent<GUIBalls>();
    myKamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MyCamera>();
    scriptSchussabgabe = GameObject.FindGameObjectWithTag("GUIShoot").GetComponent<GUIShoot>();
    scriptKanone = GameObject.FindGameObjectWithTag("cannon").GetComponent<Cannon>();

    // start?
    if (PlayerPrefs.GetInt("SkipCameraIntro") == 1) {
      status = Process.Status.Normal;
      myKamera.GotoStartPosition();
    }
    else {
      status = Process.Status.Wait;
    }

    // init texts
    bannerText = GameObject.FindGameObjectWithTag("bannerText").guiText;
    bannerTexture = GameObject.FindGameObjectWithTag("bannerTexture").guiTexture;
    myGUITexture = GameObject.FindGameObjectWithTag("texture").guiTexture;
    guiStatsText = GameObject.FindGameObjectWithTag("statsText").guiText;
    loadingText = GameObject.FindGameObjectWithTag("loading").guiText;

    // init pictures
    levelSkin = (GUISkin)Resources.Load("Skins/LevelSkin", typeof(GUISkin));
    menuSkin = (GUISkin)Resources.Load("Skins/MenuSkin", typeof(GUISkin));
    pictureExit = (Texture2D)Resources.Load("Pictures/levelExit");
    pictureRetry = (Texture2D)Resources.Load("Pictures/levelRetry");
    sealColored = (Texture2D)Resources.Load("Pictures/sealColored");
    sealTransparent = (Texture2D)Resources.Load("Pictures/sealTransparent");

    // Font sizes scale with the integer screen width. For example, a width of 1200 gives a banner
    // font of 40 and stats and loading fonts of 100.
    bannerText.fontSize = ((int)screenWidth) / 30;
    guiStatsText.fontSize = ((int)screenWidth) / 12;
    loadingText.fontSize = ((int)screenWidth) / 12;

    levelSkin.button.fontSize = ((int)screenWidth) / 12;
    levelSkin.button.padding = new RectOffset(((int)screenWidth) / 50, ((int)screenWidth) / 50, ((int)screenWidth) / 50, ((int)screenWidth) / 50);
    menuSkin.button.fontSize = ((int)screenWidth) / 20;

    // Levels 1 to 5 are labelled as tutorials, so level 3 shows "Tutorial 3/5".
    if (levelNumber > 5) {
      bannerText.text = "Level " + levelNumber;
    }
    else {
      bannerText.text = "Tutorial " + levelNumber + "/5";
    }
    statsBackground = GameObject.FindGameObjectWithTag("statsBackground");
    seal1 = GameObject.FindGameObjectWithTag("seal1");
    seal2 = GameObject.FindGameObjectWithTag("seal2");
    seal3 = GameObject.FindGameObjectWithTag("seal3");

    // buttons init
    rectButtonStart = new Rect(screenWidth * 0.2f, screenHeight * 0.4f, screenWidth * 0.6f, screenHeight * 0.2f);

    isAndroid = Application.platform == RuntimePlatform.Android;
  }

  private void OnGUI()
  {
    // levelSkin is the default, and menuSkin is swapped in only for the start button and the stats
    // dialog.
    GUI.skin = levelSkin;

    if (status == Process.Status.Wait) {
      GUI.skin = menuSkin;
      // Leaves Wait for Intro, and the subclass Update then plays the camera intro.
      if (GUI.Button(rectButtonStart, stringStart)) {
        SoundManager.PlayButtonSound();
        status = Process.Status.Intro;
        Destroy(GameObject.FindGameObjectWithTag("dontDestroy"));
      }
    }
    if (showStatsDialog) {
      // Runs once, when a subclass first raises showStatsDialog. It records startTime for the seal
      // animation, locks input, hides the ball counter and banner, and saves the result.
      if (firstShowStatsDialog) {
        firstShowStatsDialog = false;
        startTime = Time.time;
        joystick.isVisible = false;
        joystick.isMoveHorEnabled = false;
        joystick.isMoveVerEnabled = false;
        scriptAnzahlSchuesse.makeVisible(false);
        scriptSchussabgabe.enabled = false;
        SetBanner(string.Empty);

        // The result is fixed here, so a cage destroyed after the dialog has opened does not
        // change it.
        isWon = isCageDestroyed;
        // did the cage got destroyed?
        if (isWon) {
          statsBackground.guiTexture.enabled = true;
          guiStatsText.text = stringSuccess;

          // Seals earned are 4 minus the balls used. One ball gives 3 coloured seals, and three
          // balls give 1.
          sealNumber = 4 - ballsPlayed;
          if (sealNumber > 0) {
            seal1.guiTexture.texture = sealColored;
          }
          else {
            seal1.guiTexture.texture = sealTransparent;
          }
          if (sealNumber > 1) {
            seal2.guiTexture.texture = sealColored;
          }
          else {
            seal2.guiTexture.texture = sealTransparent;
          }
          if (sealNumber > 2) {
            seal3.guiTexture.texture = sealColored;
          }
          else {
            seal3.guiTexture.texture = sealTransparent;
          }

          // un-/lock next level
          if (levelNumber > PlayerPrefs.GetInt("LevelDone")) {
            PlayerPrefs.SetInt("LevelDone", levelNumber);
          }
          // active next level
          if (levelRelativeNumber != 5) {
            PlayerPrefs.SetInt("LevelActive", levelNumber + 1);
          }

          // better result than before?
          if (PlayerPrefs.GetInt("Level" + levelNumber + "Seal") < sealNumber) {
            PlayerPrefs.SetInt("Level" + levelNumber + "Seal", sealNumber);
          }
          // A win places the continue button below the seals, while a loss puts the retry button
          // near the top of the screen.
          rectButtonShowDown = new Rect(screenWidth * 0.2f, screenHeight * 0.6f, screenWidth * 0.6f, screenHeight * 0.2f);
          buttonShowDownText = stringContinue;
        }
        else {
          rectButtonShowDown = new Rect(screenWidth * 0.2f, screenHeight * 0.02f, screenWidth * 0.6f, screenHeight * 0.2f);
          buttonShowDownText = stringAgain;
        }
      }

      // statsDialog zeichnen
      GUI.skin = menuSkin;
      if (isWon) {
        if (GUI.Button(rectButtonShowDown, buttonShowDownText)) {
          SoundManager.PlayButtonSound();
          buttonShowDownText = stringLoading;
          Application.LoadLevel("Table");
        }

        // Seals appear one after another at 0.2 s, 0.6 s and 1.0 s after the dialog opened, each
        // only once through its firstSound flag. Seal 2 plays the sound only if at least two seals
        // were earned, and seal 3 only if all three were.
        if (Time.time - startTime < 200 / 1000.0f) {
          // nothing to do
        }
        else if (Time.time - startTime < 600 / 1000.0f) {
          if (firstSound1) {
            SoundManager.PlaySealSound();
            seal1.guiTexture.enabled = true;
            firstSound1 = false;
          }
        }
        else if (Time.time - startTime < 1000 / 1000.0f) {
          if (firstSound2) {
            if (sealNumber >= 2) {
              SoundManager.PlaySealSound();
            }
            seal2.guiTexture.enabled = true;
            firstSound2 = false;
          }
        }
        else if (Time.time - startTime < 1400 / 1000.0f) {
          if (firstSound3) {
            if (sealNumber == 3) {
              SoundManager.PlaySealSound();
            }
            seal3.guiTexture.enabled = true;
            firstSound3 = false;
          }
        }
      }
      else if (GUI.Button(rectButtonShowDown, buttonShowDownText)) {
        SoundManager.PlayButtonSound();
        buttonShowDownText = stringLoading;
        Reload();
      }
    }

    // show buttons
    if (!myKamera.IsCameraInViewMode()) {
      if (isTableButtonVisible && GUI.Button(rectButtonTable, pictureExit)) {
        SetBanner(stringLoading);
        SoundManager.PlayButtonSound();
        Application.LoadLevel("Table");
      }
      if (isRetryButtonVisible && GUI.Button(rectButtonRetry, pictureRetry)) {
        SoundManager.PlayButtonSound();
        Reload();
      }
    }

    // key listener escape (close game dialog on android)
    if (isAndroid && Input.GetKey(KeyCode.Escape)) {
      SoundManager.PlayButtonSound();
      Application.LoadLevel("Table");
    }
  }

  protected void calcShoot()
  {
    shootStartVec = scriptKanone.GetShootPosition();
    // The horizontal direction combines the negated camera turn with the cannon's own horizontal
    // angle, both in degrees.
    shootAngleHoricontal = (-myKamera.GetTurnAngle() + scriptKanone.GetAngleHor());
    shootAngleVertical = scriptKanone.GetAngleVer();
    // For example, a shootForce of 50 gives 300 + (int)(10 * 50) = 800.
    shootFactor = shootFactorMin + (int)(shootFactorMax * shootForce);

    float cosinus = Mathf.Cos(shootAngleHoricontal * Mathf.PI / 180.0f);
    float tanges = Mathf.Tan(shootAngleVertical * Mathf.PI / 180.0f);
    float sinus = Mathf.Sin(shootAngleHoricontal * Mathf.PI / 180.0f);
    // cos² + sin² is 1, so the length is sqrt(1 + tan²) and the direction (-cos, tan, sin) is
    // normalised before scaling. With a horizontal angle of 0°, a vertical angle of 45° and a
    // factor of 800, the length is √2 and the force is about (-566, 566, 0).
    float laenge = Mathf.Sqrt(cosinus * cosinus + tanges * tanges + sinus * sinus);
    shootForceVec.x = shootFactor * (-cosinus / laenge);
    shootForceVec.y = shootFactor * (tanges / laenge);
    shootForceVec.z = shootFactor * (sinus / laenge);
  }

  protected void Reload()
  {
    // Marks the reloaded scene to skip the intro, then loads the terrain scene and adds the level
    // scene on top, for example Level_7.
    PlayerPrefs.SetInt("SkipCameraIntro", 1);
    Application.LoadLevel("Terrain");
    Application.LoadLevelAdditive("Level_" + levelNumber);
  }

  // start game
  public void IntroFinished() {
    status = Process.Status.Normal;
  }

  // shoot method
  public void Shoot(int force) {
    shootForce = force;
    startTime = Time.time;
    // startTime marks t = 0 for the subclass's shot timeline.
    status = Process.Status.Shoot;
  }

  // called by cage script
  public void CageDestroyed() {
    isCageDestroyed = true;
    // Switches straight to ShowDown, even in the middle of a shot sequence.
    status = Process.Status.ShowDown;
  }

  public int GetBallsPlayed() {
    return ballsPlayed;
  }

  //getter, levelNumber
  public int GetLevelNumber()
  {
    return levelNumber;
  }

  //getter, levelRelativeNumber
  public int GetLevelRelativeNumber()
  {
    return levelRelativeNumber;
  }

  protected void SetBanner(string text)
  {
    // Empty text hides the banner background as well, and any other text shows both.
    if (text.Equals(string.Empty)) {
      bannerTexture.enabled = false;
      bannerText.text = string.Empty;
    }
    else {
      bannerTexture.enabled = true;
      bannerText.text = text;
    }
  }

  public bool IsShowDown() {
    return isShowDown;
  }
}
