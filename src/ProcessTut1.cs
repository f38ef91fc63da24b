using UnityEngine;

/// <summary>
/// Tutorial 1 gives a single shot. The arrow marks the force control and blinks until a force above
/// 10 has been set once.
/// </summary>
public class ProcessTut1 : Process {
  public Texture2D arrow;
  
  /* initialise arrow */
  void Start () {
    myGUITexture.texture = arrow;
    myGUITexture.enabled = false;
    // GUITexture positions are in normalised screen units, so this puts the arrow at 92% of the
    // width and 70% of the height.
    myGUITexture.transform.position = new Vector3(0.92f, 0.7f, 0.0f);
    myGUITexture.transform.localScale = new Vector3(0.1f, 0.2f, 1.0f);
  }
  
  /* Process status and camera handling (this part is the same in all ProcessTutX) */
  void Update () {
    switch (status) {
      case Process.Status.Intro:
        if (firstIntro) {
          firstIntro = false;
          myKamera.PlayCameraIntro();
        }
        break;
      
      case Process.Status.Normal:
        if (firstNormal) {
          // TUT1: Show/Hide Table Button, disable Joystick and moves. Move Gun, disable cameraXZ and Xturn
          firstNormal = false;
          isTableButtonVisible = true;
          myKamera.MoveGeschuetz(true);
          // Only the Table button is shown, and the joystick stays hidden as it was set in Awake.
          myKamera.EnableMoveUp(false);
          myKamera.EnableTurn(false);
          target.PlayWobbieWink();
        }

        // Check if there is a camera view happening. If this, then hide info banner and this help arrow (myGUITexture)
        if (myKamera.IsCameraInViewMode()) {
          myGUITexture.enabled = false;
          SetBanner(string.Empty);
        }
        else {
          // There is no camera view happening, let's show info banner
          // First part: this help arrow flashes until we press it once (myGUITexture)
          CheckShowHelp();
          // HideHelpLvl1 is stored in PlayerPrefs, so once it is set the arrow stays hidden in
          // later plays as well.
          if (PlayerPrefs.GetInt("HideHelpLvl1") == 0) {
            // Blinks with a one-second period, visible during the first half of each second.
            if (Time.time % 1.0f < 0.5f) {
              myGUITexture.enabled = true;
            }
            else {
              myGUITexture.enabled = false;
            }
          }
          else {
            myGUITexture.enabled = false;
          }
          // Second part: show tutorial info text
          SetBanner(TextManager.GetText("LVL_1_HELP"));
        }
        break;
	
      case Process.Status.Shoot:
        elapsedTime = Time.time - startTime;
        if (elapsedTime < 1.1f) {
          if (firstShoot1) {
            firstShoot1 = false;
            firstNormal = true;
            myGUITexture.enabled = false;
            SetBanner(string.Empty);
            myKamera.MoveGeschuetz(false);
            myKamera.GotoShootView();
          }
        }
        else if (elapsedTime < 5.0f) {
          if (firstShoot2) {
            firstShoot2 = false;
            calcShoot();
            SoundManager.PlayCanonSound();
            scriptKanone.MakeCloud();
            // Only one ball, Schuss1, is ever used here.
            scriptGeschoss = GameObject.Find("Schuss1").GetComponent<Bullet>();
            scriptGeschoss.StartShoot(shootStartVec, shootForceVec);
            ballsPlayed++;
          }
        }
        else {
          // After the single shot the level always ends, whether or not the cage fell.
          status = Process.Status.ShowDown;
        }
        break;

        case Process.Status.ShowDown:
          if (firstShowDown) {

            startTime = Time.time;
            firstShowDown = false;
            if (isCageDestroyed) {
              target.PlayWobbyHappy();
            }
            else {
              target.PlayWobbieWorry();
            }
            isShowDown = true;
            myKamera.GotoShowDownView();
            if (!isCageDestroyed) {
              showStatsDialog = true;
            }
          }
          if (Time.time - startTime > delayToShowStats) {
            showStatsDialog = true;
          }
          break;
    }
  }

  /* Hide help for this tutorial level if shooting force is above 10 */
  private void CheckShowHelp() {
    // TUT1: hide help if cannon shoot force is above 10
    if (scriptSchussabgabe.GetForce() > 10) {
      PlayerPrefs.SetInt("HideHelpLvl1", 1);
    }
  }
}
