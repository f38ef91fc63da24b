using UnityEngine;

/// <summary>
/// Tutorial 2 teaches camera turning with one shot; its banner stays hidden for good once the
/// camera has been turned far enough.
/// </summary>
public class ProcessTut2 : Process {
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
           //TUT2: Show/Hide Table Button and just set tutorial banner text, disable Joystick and moves. Move Gun, disable cameraXZ. We still use user XTurn to change the camera Angle Horizontal.
          firstNormal = false;
          // The banner is shown only while HideHelpLvl2 is still 0 in PlayerPrefs.
          if (PlayerPrefs.GetInt("HideHelpLvl2") == 0) {
            SetBanner(TextManager.GetText("LVL_2_HELP"));
          }
          else {
            SetBanner(string.Empty);
          }
          isTableButtonVisible = true;
          myKamera.MoveGeschuetz(true);
          myKamera.EnableMoveUp(false);
          myKamera.EnableTurn(true);
          target.PlayWobbieWink();
        }

        // Check if the user moved the camera horizontally > 40 degrees so we can hide the tutorial banner text (SetBanner)
        CheckShowHelp();
        if (myKamera.IsCameraInViewMode()) {
          SetBanner(string.Empty);
        }
        else {
          if (PlayerPrefs.GetInt("HideHelpLvl2") == 0) {
            SetBanner(TextManager.GetText("LVL_2_HELP"));
          }
        }
        break;
	
      case Process.Status.Shoot:
        elapsedTime = Time.time - startTime;
        if (elapsedTime < 1.1f) {
          if (firstShoot1) {
            firstShoot1 = false;
            firstNormal = true;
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
            // Like the other tutorials, this one uses only the ball Schuss1.
            scriptGeschoss = GameObject.Find("Schuss1").GetComponent<Bullet>();
            scriptGeschoss.StartShoot(shootStartVec, shootForceVec);
            ballsPlayed++;
          }
        }
        else {
          // A single shot always ends the level after 5 s.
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

  // Detect if the user has moved the camera around, hide the tutorial banner text after that
  private void CheckShowHelp() {
    // A turn beyond 40 degrees in either direction counts.
    if (Mathf.Abs(myKamera.GetTurnAngle()) > 40.0f) {
      PlayerPrefs.SetInt("HideHelpLvl2", 1);
      SetBanner(string.Empty);
    }
  }
}
