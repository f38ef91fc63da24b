/*
 * Runs the level-select screen, which groups levels into windows of five (window w holds levels
 * 5w+1 to 5w+5). Start reads progress from PlayerPrefs and lays out every rect as a fraction of
 * the screen size. Update turns horizontal swipes into a target offset, eases actualXValue toward
 * it and mirrors it into the transform's x. OnGUI offsets every drawn rect by actualXValue so
 * neighbouring windows slide in during a swipe. Picking a level or changing window writes
 * LevelActive and calls RefreshWobbies to rebuild the level textures, label and seal count.
 */
using UnityEngine;

public class Table : MonoBehaviour {

    /// <summary>
    /// These equal the literal 2 and 6 thresholds, measured in percent of screen width, that
    /// Update's swipe handling uses.
    /// </summary>
    private const int barrierToDrive = 2;
    private const int barrierToChange = 6;
    /// <summary>
    /// Sizes the wobby array and sets how many levels RefreshWobbies fills.
    /// </summary>
    private const int numberOfLevels = 10; // togethger with Menu.cs
    /// <summary>
    /// OnGUI draws a window only when its index is below this value.
    /// </summary>
    private const int numberOfWindows = 2; // togethger with Menu.cs

    private float screenWidth;
    private float screenHeight;
    private float buttonWidth;
    private float buttonHeight;
    private float buttonCircle;
    private float wobbyWidth;
    private float wobbyHeight;

    public GUISkin normalSkin;
    public GUISkin wobbiesSkin;

    /// <summary>
    /// Four parallel sets of five textures, indexed by a level's slot within its window ((level-1)
    /// % 5): colour for completed levels, bw for the rest, and the Shine variants for the selected
    /// level.
    /// </summary>
    public Texture2D[] wobbyColor = new Texture2D[5];
    public Texture2D[] wobbyColorShine = new Texture2D[5];
    public Texture2D[] wobbybw = new Texture2D[5];
    public Texture2D[] wobbybwShine = new Texture2D[5];

    /// <summary>
    /// One texture per level, indexed by level - 1, chosen by RefreshWobbies.
    /// </summary>
    private Texture2D[] wobby;
    public Texture2D bildExit;
    public Texture2D bildInfo;
    public Texture2D table;
    public Texture2D sealColor;
    public Texture2D sealBlack;
    public Texture2D seal;
    public Texture2D oneArrow;
    public Texture2D twoArrows;
    public Texture2D threeArrows;
    public Texture2D blueBorder;

    /// <summary>
    /// Swipe length as a percentage of screen width, signed so that a leftward drag is negative.
    /// </summary>
    private float currentDistance;
    /// <summary>
    /// Index of the window on show; the resting offset for window w is -w.
    /// </summary>
    private int activeWindow;
    private Touch touch;
    private float startTouchX;
    /// <summary>
    /// Set once a touch has changed window, so the rest of that touch neither switches again nor
    /// snaps back on release.
    /// </summary>
    private bool isSwitchedWindow;
    /// <summary>
    /// Cleared the first time OnGUI runs with window 1 active; the levelDone 5 swipe arrows are
    /// shown only while this is still set.
    /// </summary>
    private bool firstTime = true;

    /// <summary>
    /// Offsets measured in screen widths: Update moves targetXValue, and actualXValue eases toward
    /// it each frame.
    /// </summary>
    private float targetXValue;
    private float actualXValue;

    /// <summary>
    /// Level i counts as completed when levelDone &gt;= i.
    /// </summary>
    private int levelDone;
    /// <summary>
    /// The selected level, 1-based.
    /// </summary>
    private int levelActive;
    /// <summary>
    /// These initializers call TextManager.GetText when the component is constructed, so the
    /// language table must already be loaded by then.
    /// </summary>
    private string buttonPlayText = TextManager.GetText("MENU_PLAY");
    private string textLevel;
    /// <summary>
    /// levelSealCount holds the seals earned on the selected level (its three seal images are lit
    /// by it); sealCount is the total over levels 1 to 40.
    /// </summary>
    private int levelSealCount;
    private int sealCount;

    // Help
    private string help1Text = TextManager.GetText("MENU_HELP_1");
    private string help5Text = TextManager.GetText("MENU_HELP_5");
    private string help10Text = TextManager.GetText("MENU_HELP_10");
    private string help15Text = TextManager.GetText("MENU_HELP_15");
    private string help20Text = TextManager.GetText("MENU_HELP_20");
    private string help25Text = TextManager.GetText("MENU_HELP_25");
    private string help30Text = TextManager.GetText("MENU_HELP_30");
    private string help35Text = TextManager.GetText("MENU_HELP_35");
    private string help40Text = TextManager.GetText("MENU_HELP_40");

    /// <summary>
    /// Sizes and y positions are fixed in Start; OnGUI rewrites the x of most of these rects every
    /// frame.
    /// </summary>
    private Rect rectButtonExit = new Rect();
    private Rect rectButtonInfo = new Rect();
    private Rect rectArrow = new Rect();
    private Rect rectInfo = new Rect();
    private Rect rectSealCountText = new Rect();
    private Rect rectSealCountPicture = new Rect();
    private Rect rectBonusLevel = new Rect();
    private Rect rectwobby1 = new Rect();
    private Rect rectwobby2 = new Rect();
    private Rect rectwobby3 = new Rect();
    private Rect rectwobby4 = new Rect();
    private Rect rectwobby5 = new Rect();
    private Rect rectTable = new Rect();
    private Rect rectText = new Rect();
    private Rect rectSeal1 = new Rect();
    private Rect rectSeal2 = new Rect();
    private Rect rectSeal3 = new Rect();
    private Rect rectButtonPlay = new Rect();
    private Rect rectBlueBorder = new Rect();

    void Start () {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        // buttonCircle is a square side taken from the height, so the round buttons stay round on
        // any aspect ratio.
        buttonWidth = screenWidth * 0.1f;
        buttonHeight = screenHeight * 0.18f;
        buttonCircle = screenHeight * 0.18f;
        wobbyWidth = screenWidth * 0.2f;
        wobbyHeight = wobbyWidth;

        // GetInt returns 0 for a missing key, so on a first run there is no progress and
        // levelActive is clamped up to 1.
        levelDone = PlayerPrefs.GetInt("LevelDone");
        levelActive = PlayerPrefs.GetInt("LevelActive");
        if (levelActive <= 0)
            levelActive = 1;

        // Must be allocated before RefreshWobbies writes into it.
        wobby = new Texture2D[numberOfLevels];
        RefreshWobbies();

        // Example: levelActive 7 gives (7-1)/5 = 1, so window 1 is shown and both offsets start at
        // -1 with no slide-in.
        activeWindow = (levelActive - 1) / 5;
        targetXValue = -activeWindow;
        actualXValue = -activeWindow;
        transform.position = new Vector3(actualXValue, 0.5f, 0f);

        // Set the GUI Skin
        normalSkin.button.fontSize = (int) screenWidth / 24;
        normalSkin.label.fontSize = (int) screenWidth / 20;
        normalSkin.button.padding = new RectOffset((int) screenWidth / 50, (int) screenWidth / 50, (int) screenWidth / 50, (int) screenWidth / 50);
        normalSkin.box.fontSize = (int) screenWidth / 26;
        normalSkin.box.alignment = TextAnchor.MiddleCenter;

        // Positionsberechnung der GUI Klassen //
        rectButtonExit = new Rect (screenWidth * 0.01f, screenHeight * 0.02f, buttonCircle, buttonCircle);
        rectButtonInfo = new Rect (screenWidth * 0.01f, screenHeight * 0.98f-buttonCircle, buttonCircle, buttonCircle);
        rectArrow = new Rect (screenWidth * 0.2f, screenHeight * 0.2f, screenWidth * 0.6f, screenHeight * 0.6f);
        rectInfo = new Rect (screenWidth * 0.1f, 0, screenWidth * 0.8f, screenHeight * 0.2f);
        rectSealCountPicture = new Rect (screenWidth * 0.85f, screenHeight * 0.05f, screenHeight * 0.08f, screenHeight * 0.08f);
        rectSealCountText =  new Rect (screenWidth * 0.9f, screenHeight * 0.05f, screenWidth * 0.08f, screenHeight * 0.08f);
        rectBonusLevel =  new Rect (screenWidth * 0.3f, screenHeight * 0.2f, screenWidth * 0.4f, screenHeight * 0.6f);
        // The y values 0.2, 0.12, 0.1, 0.12, 0.2 place the five level buttons on an arc; their x
        // is set in OnGUI.
        rectwobby1 = new Rect (0, screenHeight * 0.2f, wobbyWidth, wobbyHeight);
        rectwobby2 = new Rect (0, screenHeight * 0.12f, wobbyWidth, wobbyHeight);
        rectwobby3 = new Rect (0, screenHeight * 0.1f, wobbyWidth, wobbyHeight);
        rectwobby4 = new Rect (0, screenHeight * 0.12f, wobbyWidth, wobbyHeight);
        rectwobby5 = new Rect (0, screenHeight * 0.2f, wobbyWidth, wobbyHeight);
        rectTable = new Rect (0, 0, screenWidth, screenHeight);
        rectText = new Rect (0, screenHeight * 0.37f, screenWidth * 0.25f, buttonHeight);
        rectSeal1 = new Rect (0, screenHeight * 0.52f, screenWidth * 0.1f, screenHeight * 0.12f);
        rectSeal2 = new Rect (0, screenHeight * 0.52f, screenWidth * 0.1f, screenHeight * 0.12f);
        rectSeal3 = new Rect (0, screenHeight * 0.52f, screenWidth * 0.1f, screenHeight * 0.12f);
        rectButtonPlay = new Rect (0, screenHeight * 0.98f - buttonHeight, 2 * buttonWidth, buttonHeight);
        // For a first run the border frames the play button with a 0.01-width margin (0.97 against
        // the button's 0.98); with one level done it sits over the second level slot of window 0.
        // Other values leave it an empty rect.
        switch (levelDone) {
        case 0:
            rectBlueBorder = new Rect (screenWidth * 0.97f - 2 * buttonWidth, screenHeight * 0.97f - buttonHeight, 2 * buttonWidth + screenWidth * 0.02f, buttonHeight + screenHeight * 0.02f);
            break;
        case 1:
            rectBlueBorder = new Rect (screenWidth * 0.20f, screenHeight * 0.12f, wobbyWidth, wobbyHeight);
            break;
        }

        CalcSealCount();
    }
    
    void OnGUI() {

        // An else-if: on the call that clears firstTime the bonus check is skipped, which only
        // matters in window 1. Window 8 shows the bonus-level and exit buttons.
        if (firstTime && activeWindow == 1) {
            firstTime = false;
        } else if (activeWindow == 8) {
            // Start Bonus Rect
            GUI.skin = normalSkin;
            if (GUI.Button (rectBonusLevel, "BonusLevel")) {
                SoundManager.PlayButtonSound();
                // The bonus level is stored as level 41 and the loading scene is entered with the
                // camera intro enabled.
                PlayerPrefs.SetInt ("LevelActive", 41);
                PlayerPrefs.SetInt ("SkipCameraIntro", 0);
                Application.LoadLevel ("LoadingLevel");
            }
            if (GUI.Button (rectButtonExit, bildExit)) {
                SoundManager.PlayButtonSound();
                Application.LoadLevel ("Menu");
            }
        }

        // i = 0, 1, 2 draws the previous, current and next windows so they can slide in; only i ==
        // 1, the current window, reacts to clicks.
        for (int i=0; i<3; i++) {
            int actualActiveWindow = activeWindow-1+i;
            if (actualActiveWindow >= 0 && actualActiveWindow < numberOfWindows) {
                GUI.skin = wobbiesSkin;
                // At rest actualXValue = -window, so the x reduces to the slot fraction; mid-swipe
                // the whole window shifts by the offset times screen width.
                rectwobby1.x = screenWidth * (0.01f + actualXValue + actualActiveWindow);
                if (GUI.Button (rectwobby1, wobby [actualActiveWindow * 5])) {
                    if (i == 1) {
                        SoundManager.PlayWobbySound(1);
                        // Level number = 5 * window + slot, for example window 1, slot 3 gives
                        // level 8.
                        levelActive = 5 * actualActiveWindow + 1;
                        PlayerPrefs.SetInt ("LevelActive", levelActive);
                        RefreshWobbies ();
                    }
                }
                rectwobby2.x = screenWidth * (0.2f + actualXValue + actualActiveWindow);
                if (GUI.Button (rectwobby2, wobby [actualActiveWindow * 5 + 1])) {
                    if (i == 1) {
                        SoundManager.PlayWobbySound(2);
                        levelActive = 5 * actualActiveWindow + 2;
                        PlayerPrefs.SetInt ("LevelActive", levelActive);
                        RefreshWobbies ();
                    }
                }
                rectwobby3.x = screenWidth * (0.4f + actualXValue + actualActiveWindow);
                if (GUI.Button (rectwobby3, wobby [actualActiveWindow * 5 + 2])) {
                    if (i == 1) {
                        SoundManager.PlayWobbySound(3);
                        levelActive = 5 * actualActiveWindow + 3;
                        PlayerPrefs.SetInt ("LevelActive", levelActive);
                        RefreshWobbies ();
                    }
                }
                rectwobby4.x = screenWidth * (0.6f + actualXValue + actualActiveWindow);
                if (GUI.Button (rectwobby4, wobby [actualActiveWindow * 5 + 3])) {
                    if (i == 1) {
                        SoundManager.PlayWobbySound(4);
                        levelActive = 5 * actualActiveWindow + 4;
                        PlayerPrefs.SetInt ("LevelActive", levelActive);
                        RefreshWobbies ();
                    }
                }
                rectwobby5.x = screenWidth * (0.8f + actualXValue + actualActiveWindow);
                if (GUI.Button (rectwobby5, wobby [actualActiveWindow * 5 + 4])) {
                    if (i == 1) {
                        SoundManager.PlayWobbySound(5);
                        levelActive = 5 * actualActiveWindow + 5;
                        PlayerPrefs.SetInt ("LevelActive", levelActive);
                        RefreshWobbies ();
                    }
                }
                rectTable.x = screenWidth * (actualXValue + actualActiveWindow);
                GUI.DrawTexture (rectTable, table);

                if (i == 1) {
                    // Draw Level State and circle Play Button
                    GUI.skin = normalSkin;
                    // Centres the label: its rect is 0.25 screen widths wide, so it starts at 0.5
                    // - 0.125.
                    rectText.x = screenWidth * (0.5f + actualXValue + actualActiveWindow - 0.125f);
                    GUI.Label (rectText, textLevel);
                    rectSeal1.x = screenWidth * (0.35f + actualXValue + actualActiveWindow);
                    rectSeal2.x = screenWidth * (0.45f + actualXValue + actualActiveWindow);
                    rectSeal3.x = screenWidth * (0.55f + actualXValue + actualActiveWindow);
                    // Seal n is coloured when levelSealCount exceeds n - 1, so 2 seals light the
                    // first two and leave the third black.
                    if (levelSealCount > 0) {
                        GUI.DrawTexture (rectSeal1, sealColor);
                    } else {
                        GUI.DrawTexture (rectSeal1, sealBlack);
                    }
                    if (levelSealCount > 1) {
                        GUI.DrawTexture (rectSeal2, sealColor);
                    } else {
                        GUI.DrawTexture (rectSeal2, sealBlack);
                    }
                    if (levelSealCount > 2) {
                        GUI.DrawTexture (rectSeal3, sealColor);
                    } else {
                        GUI.DrawTexture (rectSeal3, sealBlack);
                    }
                    // Draw Buttons if Table is in the right Position and we're not exactly between two tables
                    if (transform.position.x % 1 == 0) {
                        if (GUI.Button (rectButtonExit, bildExit)) {
                            SoundManager.PlayButtonSound();
                            Application.LoadLevel ("Menu");
                        }
                        if (GUI.Button (rectButtonInfo, bildInfo)) {
                            SoundManager.PlayButtonSound();
                            Application.LoadLevel ("Info");
                        }
                        // Play is offered for every completed level and the next one; with
                        // levelDone 4 that is levels 1 to 5.
                        if (levelDone + 1 >= levelActive) {
                            rectButtonPlay.x = screenWidth * (0.98f + actualXValue + actualActiveWindow) - 2 * buttonWidth;
                            if (GUI.Button (rectButtonPlay, buttonPlayText)) {
                                SoundManager.PlayButtonSound();
                                PlayerPrefs.SetInt ("SkipCameraIntro", 0);
                                Application.LoadLevel ("LoadingLevel");
                            }
                        }
                        GUI.DrawTexture (rectSealCountPicture, seal);
                        GUI.Box (rectSealCountText, sealCount + "");
                    }
                }
            }
        }

        // Help prompts depend on progress; Time.time % 1 < 0.7 makes each one blink, visible for
        // 0.7 s of every second.
        switch (levelDone) {
        case 0:
            // Shown only on the very first run, with level 1 selected and the table at rest.
            if (levelActive == 1 && Time.time % 1f < 0.7f) {
                if (transform.position.x % 1 == 0) {
                    GUI.skin = normalSkin;
                    GUI.Box (rectInfo, help1Text);
                    GUI.DrawTexture (rectBlueBorder, blueBorder);
                }
            }
            break;
        case 5:
            if (firstTime) {
                // Fading Swipe Arrow
                if (Time.time % 1 < 0.25f) {
                    GUI.DrawTexture (rectArrow, oneArrow);
                }
                if (Time.time % 1 >= 0.25f && Time.time % 1 < 0.5f) {
                    GUI.DrawTexture (rectArrow, twoArrows);
                }
                if (Time.time % 1 >= 0.5f && Time.time % 1 < 0.75f) {
                    GUI.DrawTexture (rectArrow, threeArrows);
                }
                if (Time.time % 1 < 0.7f) {
                    GUI.skin = normalSkin;
                    GUI.Box (rectInfo, help5Text);
                }
            }
            break;
        case 10:
            if (activeWindow == 1 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help10Text);
            }
            break;
        case 15:
            if (activeWindow == 2 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help15Text);
            }
            break;
        case 20:
            if (activeWindow == 3 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help20Text);
            }
            break;
        case 25:
            if (activeWindow == 4 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help25Text);
            }
            break;
        case 30:
            if (activeWindow == 5 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help30Text);
            }
            break;
        case 35:
            if (activeWindow == 6 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help35Text);
            }
            break;
        case 40:
            if (activeWindow == 7 && sealCount < 110 && Time.time % 1f < 0.7f) {
                GUI.skin = normalSkin;
                GUI.Box (rectInfo, help40Text);
            }
            break;
        }

    }
    
    void Update() {

        // Only the first touch is tracked.
        if (Input.touchCount >= 1) {
            touch = Input.GetTouch(0);
            switch (touch.phase) {
            case TouchPhase.Began:
                isSwitchedWindow = false;
                startTouchX = touch.position.x;
                break;

            case TouchPhase.Moved:
                if (!isSwitchedWindow) {
                    // Example: on a 960 px screen, a 48 px drag to the left gives -5.
                    currentDistance = (touch.position.x - startTouchX) / screenWidth * 100;
                    // Under 2% nothing moves. Between 2% and 6% the table follows the finger, for
                    // example -5 gives a target of -(3/25) - w = -w - 0.12. Past 6% the window
                    // changes if that is allowed.
                    if (currentDistance < 0) {
                        if (currentDistance > -2) {
                        } else if (currentDistance > -6) {
                            targetXValue =  -((-currentDistance - 2)/25) - activeWindow;
                        } else {
                            if (AllowedToSwitchWindow()) {
                                isSwitchedWindow = true;
                                activeWindow = activeWindow + 1;
                                // Moving forward selects the first level of the new window, moving
                                // back selects the last level of the previous one (from window 1
                                // back to window 0 selects level 5).
                                levelActive = activeWindow * 5 + 1;
                                PlayerPrefs.SetInt ("LevelActive", levelActive);
                                targetXValue = -activeWindow;
                                RefreshWobbies();
                            } else {
                                // 0.16 is the largest drag offset, (6-2)/25, so a blocked swipe
                                // leaves the table held at the edge of its drag range.
                                targetXValue = -activeWindow - 0.16f; // verhindert dass bounce generiert wird
                            }
                        }
                    } else {
                        if (currentDistance < 2) {
                        } else if (currentDistance < 6) {
                            targetXValue =  ((currentDistance - 2)/25) - activeWindow;
                        } else {
                            if (activeWindow > 0) {
                                isSwitchedWindow = true;
                                activeWindow = activeWindow - 1;
                                levelActive = (activeWindow + 1) * 5;
                                PlayerPrefs.SetInt ("LevelActive", levelActive);
                                targetXValue = -activeWindow;
                                RefreshWobbies();
                            } else {
                                targetXValue = -activeWindow + 0.16f; // verhindert dass bounce generiert wird
                            }
                        }
                    }
                }
                break;

            case TouchPhase.Ended:
                if (!isSwitchedWindow) {
                    // A release without a window change snaps the table back to the current
                    // window.
                    targetXValue = -activeWindow;
                }
                break;
            }
        }

        // Eases at 2 screen widths per second, clamped so it never overshoots. Within 0.05 it
        // snaps exactly onto the target, which gives the whole-number x that OnGUI waits for
        // before showing its buttons.
        if (actualXValue > targetXValue + 0.05f) { // +0.05f weil sonst Rundungsprobleme entstehen
            actualXValue = actualXValue - 2 * Time.deltaTime; 
            actualXValue = Mathf.Max(actualXValue, targetXValue);
        } else if (actualXValue < targetXValue - 0.05f) { 
            actualXValue = actualXValue + 2 * Time.deltaTime; 
            actualXValue = Mathf.Min(actualXValue, targetXValue);
        } else  {
            actualXValue = targetXValue;
        }
        transform.position = new Vector3(actualXValue, 0.5f, 0f);

        // On Android, the Escape key (the back button) returns to the menu.
        if ((Application.platform == RuntimePlatform.Android) && (Input.GetKey(KeyCode.Escape))) { 
            SoundManager.PlayButtonSound();
            Application.LoadLevel("Menu"); 
        }
    }

    /// <summary>
    /// Level i is coloured when levelDone &gt;= i, and the selected level uses the Shine set.
    /// Example: with levelDone 3 and levelActive 4, levels 1 to 3 are colour, 4 is bw shine and 5
    /// to 10 are bw. Textures repeat every five levels through (i - 1) % 5. The label and the seal
    /// count are also refreshed from the "Level{n}Seal" key.
    /// </summary>
    void RefreshWobbies() {
        for (int i=1; i<=numberOfLevels; i++) {
            if (levelDone < i) {
                if (levelActive == i) {
                    wobby[i - 1] = wobbybwShine[(i - 1) % 5];
                } else {
                    wobby[i - 1] = wobbybw[(i - 1) % 5];
                }
            } else {
                if (levelActive == i) {
                    wobby[i - 1] = wobbyColorShine[(i - 1) % 5];
                } else {
                    wobby[i - 1] = wobbyColor[(i - 1) % 5];
                }
            }
        }
        textLevel = "Level " + levelActive;
        levelSealCount = PlayerPrefs.GetInt ("Level" + levelActive + "Seal");
    }

    /// <summary>
    /// Controls only forward swipes. Window 0 opens once 5 levels are done; window 1 never opens.
    /// Windows 2 to 7 need 5 * (w + 1) levels done plus a seal total of 41, 54, 68, 82, 96 or 110
    /// in turn. Any other window returns false.
    /// </summary>
    bool AllowedToSwitchWindow() {
        switch (activeWindow) {
        case 0:
            if (levelDone >= 5) {
                return true;
            }
            break;
        case 1:
            return false;
        case 2:
            if (levelDone >= 15 && sealCount >= 41) {
                return true;
            }
            break;
        case 3:
            if (levelDone >= 20 && sealCount >= 54) {
                return true;
            }
            break;
        case 4:
            if (levelDone >= 25 && sealCount >= 68) {
                return true;
            }
            break;
        case 5:
            if (levelDone >= 30 && sealCount >= 82) {
                return true;
            }
            break;
        case 6:
            if (levelDone >= 35 && sealCount >= 96) {
                return true;
            }
            break;
        case 7:
            if (levelDone >= 40 && sealCount >= 110) {
                return true;
            }
            break;
        }
        return false;
    }

    /// <summary>
    /// Sums the seal keys for levels 1 to 40, counting a missing key as 0.
    /// </summary>
    void CalcSealCount() {
        int tempCount = 0;
        for (int i=1; i<=40; i++) {
            tempCount = tempCount + PlayerPrefs.GetInt ("Level" + i + "Seal", 0);
        }
        sealCount = tempCount;
    }

}
