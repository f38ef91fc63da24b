/*
 * Runs the main menu through Unity's immediate-mode GUI, using status to pick one of two screens:
 * 0 is the title menu and 1 is a full-screen prompt asking to confirm a new game. Start treats the
 * run as a first start when the "FirstStart" PlayerPrefs key is absent and prepares TextManager's
 * language accordingly. It then sizes every rectangle and font once from the screen size and fills
 * the localized strings through loadStrings. Starting writes default preferences before loading
 * "Intro", confirming a new game deletes all preferences and reloads "Menu", and on Android the
 * Escape key quits.
 */
using UnityEngine;

/// <summary>
/// Main-Menu Controller.
/// </summary>
public class Menu : MonoBehaviour {

    /// <summary>
    /// Screen size is read only once in Start, so the rectangles below keep their first layout even
    /// if the screen size changes later.
    /// </summary>
    private float screenWidth;
    private float screenHeight;
    private float buttonWidth;
    private float buttonHeight;
    private float buttonPositionX;

    public GUISkin myMenuSkin;
    public Texture2D background_bw;

    /// <summary>
    /// Chooses which buttons screen 0 shows: a lone Start button on a first run, or Continue and
    /// New afterwards.
    /// </summary>
    private bool firstStart;

    private Rect rectTitle;
    private Rect rectButtonStart;
    private Rect rectButtonContinue;
    private Rect rectButtonNew;
    private Rect rectButtonEnd;
    private Rect rectFull;
    private Rect rectNewInfo;
    private Rect rectButtonNo;
    private Rect rectButtonYes;
    private Rect rectButtonDe;
    private Rect rectButtonEn;

    private string stringTitle;
    private string stringButtonStart;
    private string stringButtonContinue;
    private string stringButtonNew;
    private string stringButtonEnd;
    private string stringNewInfo;
    private string stringNo;
    private string stringYes;

    /// <summary>
    /// Starts at 0 and only the New button changes it, to 1; any other value falls through to the
    /// default case and draws nothing.
    /// </summary>
    private int status;

    private bool isAndroid;

    /// <summary>
    /// Reset Rect Dimensions.
    /// </summary>
    void Start () {

        // Only the key's presence matters, and only InitPlayerPrefs writes it, so a run counts as
        // a first start until the player presses Start.
        firstStart = !PlayerPrefs.HasKey("FirstStart");

        //Load Language saved in PlayerPrefs or get User-Language while first start.
        if(firstStart){
            TextManager.GetLanguageCode();
            TextManager.LoadLanguage();
        }
        else{
            // On later runs the language code is read back from the "LanguageCode" preference
            // instead of being asked of TextManager.
            TextManager.SetLanguageCode(PlayerPrefs.GetString("LanguageCode"));
            TextManager.LoadLanguage();
        }

        //Start SoundManager.
        SoundManager.GetInstance();

        screenWidth = Screen.width;
        screenHeight = Screen.height;
        buttonWidth = screenWidth * 0.45f;
        buttonHeight = screenHeight * 0.18f;
        // Centers the buttons horizontally, e.g. on an 800x480 screen buttonWidth is 360,
        // buttonHeight is 86.4 and buttonPositionX is 400 - 180 = 220.
        buttonPositionX = screenWidth * 0.5f - buttonWidth*0.5f;

        //Set Font Size of Skin to screen dimension.
        myMenuSkin.button.fontSize = (int) screenWidth/20;
        // The cast binds to screenWidth before the division, so this is integer division, e.g. 800
        // / 15 gives 53.
        myMenuSkin.label.fontSize = (int) screenWidth/15;

        //Init Rects.
        rectTitle = new Rect (0, 0, screenWidth, screenHeight * 0.3f);
        // Start and Continue never appear together, so each can sit in the upper button slot
        // without overlapping the other.
        rectButtonStart = new Rect (buttonPositionX, screenHeight * 0.4f, buttonWidth, buttonHeight);
        rectButtonContinue = new Rect (buttonPositionX, screenHeight * 0.3f, buttonWidth, buttonHeight);
        rectButtonNew = new Rect (buttonPositionX, screenHeight * 0.5f, buttonWidth, buttonHeight);
        rectButtonEnd = new Rect(buttonPositionX, screenHeight * 0.7f, buttonWidth, buttonHeight);
        rectFull = new Rect (0, 0, screenWidth, screenHeight);
        rectNewInfo = new Rect(screenWidth * 0.05f, screenHeight * 0.05f, screenWidth*0.9f, screenHeight * 0.3f);
        // No sits right of center and Yes mirrors it on the left, each half a button wide; at
        // width 800 Yes spans 130 to 310 and No spans 490 to 670.
        rectButtonNo = new Rect (screenWidth*0.5f + buttonWidth*0.25f, screenHeight*0.8f, buttonWidth*0.5f, buttonHeight*0.8f);
        rectButtonYes = new Rect (screenWidth*0.5f - buttonWidth*0.75f, screenHeight*0.8f, buttonWidth*0.5f, buttonHeight*0.8f);
        // The two language buttons sit side by side, and de ends at 0.86 of the width exactly
        // where en begins.
        rectButtonDe = new Rect (screenWidth*0.75f, screenHeight*0.85f, screenWidth*0.11f, screenHeight*0.1f);
        rectButtonEn = new Rect (screenWidth*0.86f, screenHeight*0.85f, screenWidth*0.11f, screenHeight*0.1f);

        isAndroid = (Application.platform == RuntimePlatform.Android);

        loadStrings();
    }

    /// <summary>
    /// Handles Back-Button on Android.
    /// </summary>
    void Update ()
    {
        if (isAndroid){
            if (Input.GetKey (KeyCode.Escape)) {
                SoundManager.PlayButtonSound();
                Application.Quit ();
            }
        }
    }

    /// <summary>
    /// Controls the GUI.
    /// </summary>
    void OnGUI () {

        // The skin has to be set inside every OnGUI call for the controls below to use it.
        GUI.skin = myMenuSkin;       

        // OnGUI can run several times per frame, but GUI.Button returns true only on the pass that
        // handles the click.
        switch (status) {
            case 0:
                GUI.Label (rectTitle, stringTitle);
                 
                if(firstStart){
                    if (GUI.Button (rectButtonStart, stringButtonStart)) {
                        SoundManager.PlayButtonSound();
                        // Writing the defaults before the scene change means the "Intro" scene
                        // already sees them, and the FirstStart key now exists for the next
                        // launch.
                        InitPlayerPrefs();
                        Application.LoadLevel("Intro");
                    }
                }
                else{
                    if (GUI.Button (rectButtonContinue, stringButtonContinue)) {
                        SoundManager.PlayButtonSound();
                        Application.LoadLevel ("Table");
                    }
                    if (GUI.Button (rectButtonNew, stringButtonNew)) {
                        SoundManager.PlayButtonSound();
                        // Screen 1 is drawn from the next OnGUI pass on, and the label font
                        // shrinks from width/15 to width/20 for the info text.
                        status++;
                        //Again to proof need to change size.
                        myMenuSkin.label.fontSize = (int) screenWidth/20;
                    }
                }

                // Reloading the language and then calling loadStrings lets the next pass draw the
                // new text; the chosen code is not written to PlayerPrefs here.
                if (GUI.Button (rectButtonDe, "de")) {
                    SoundManager.PlayButtonSound();
                    TextManager.SetLanguageCode("de");
                    TextManager.LoadLanguage();
                    loadStrings();
                }

                if (GUI.Button (rectButtonEn, "en")) {
                    SoundManager.PlayButtonSound();
                    TextManager.SetLanguageCode("en");
                    TextManager.LoadLanguage();
                    loadStrings();
                }

                if (GUI.Button (rectButtonEnd, stringButtonEnd)) {
                    SoundManager.PlayButtonSound();
                    Application.Quit ();
                }
                break;
            case 1:
                GUI.DrawTexture(rectFull, background_bw);
                GUI.Label (rectNewInfo, stringNewInfo);
            
                if (GUI.Button (rectButtonNo, stringNo)) {
                    SoundManager.PlayButtonSound();
                    Application.LoadLevel ("Menu");
                }
                if (GUI.Button (rectButtonYes, stringYes)) {
                    SoundManager.PlayButtonSound();
                    // DeleteAll also removes FirstStart, so after the reload Start treats the game
                    // as a first start and offers only the Start button.
                    PlayerPrefs.DeleteAll ();
                    Application.LoadLevel ("Menu");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Inits the player preferences.
    /// </summary>
    void InitPlayerPrefs (){
        // Only the key's existence is checked in Start; the stored value is never read.
        PlayerPrefs.SetInt ("FirstStart", 0);
        PlayerPrefs.SetInt ("LevelDone", 0); //index up to which level was done
        PlayerPrefs.SetInt ("LevelActive", 1); //which is the next playable
        PlayerPrefs.SetInt ("SkipCameraIntro", 0); //skip intro when loading level

        //to show help text after new game
        for (int i = 1; i <= 5; i++) {
            PlayerPrefs.SetInt ("HideHelpLvl" + i, 0); //captain, tutorials etc.
        }

        //also set all seals back
        for (int i = 1; i <= 41; i++) {
            PlayerPrefs.SetInt ("Level" + i + "Seal", 0);
        }
        PlayerPrefs.SetInt ("SealCount", 0);
    }

    /// <summary>
    /// Loads the strings.
    /// </summary>
    void loadStrings (){
        // Must run after TextManager.LoadLanguage, because the texts are read from whichever
        // language was loaded last.
        stringTitle = TextManager.GetText ("MENU_TITLE");
        stringButtonStart = TextManager.GetText ("MENU_START");
        stringButtonContinue = TextManager.GetText ("MENU_CONTINUE");
        stringButtonNew = TextManager.GetText ("MENU_NEW");
        stringButtonEnd = TextManager.GetText ("MENU_END");
        stringNewInfo = TextManager.GetText ("MENU_NEW_INFO");
        stringNo = TextManager.GetText ("NO");
        stringYes = TextManager.GetText ("YES");
    }
}
