/*
 * Runs tutorial level 3 each frame. It uses the same Intro, Shoot and ShowDown flow as the other
 * levels, but with a single ball and a Normal status that allows only horizontal joystick aiming
 * and camera turning. A help banner shows until the cannon has been turned more than 5 degrees
 * either way. That is stored in PlayerPrefs under HideHelpLvl3, so the banner stays hidden on
 * later visits.
 */
using UnityEngine;

public class ProcessTut3 : Process {
  /* Tutorial 3, Track XTurn and display banner tutorial info for user */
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
          // TUT3: show/hide Banner & Exit Button, Joystick only moveHor
          firstNormal = false;
          if (PlayerPrefs.GetInt("HideHelpLvl3") == 0) {
            SetBanner(TextManager.GetText("LVL_3_HELP"));
          }
          else {
            SetBanner(string.Empty);
          }
          isTableButtonVisible = true;
          joystick.isVisible = true;
          joystick.isMoveHorEnabled = true;
          joystick.isMoveVerEnabled = false;
          myKamera.MoveGeschuetz(true);
          myKamera.EnableMoveUp(false);
          myKamera.EnableTurn(true);
          target.PlayWobbieWink();
        }

        // Check if the user moved the cannon horizontally to hide the tutorial banner info text
        CheckShowHelp();
        if (myKamera.IsCameraInViewMode()) {
          SetBanner(string.Empty);
        }
        else {
          if (PlayerPrefs.GetInt("HideHelpLvl3") == 0) {
            SetBanner(TextManager.GetText("LVL_3_HELP"));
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
            // Only one ball is fired here. After 5 s the level goes straight to ShowDown, with no
            // camera return.
            scriptGeschoss = GameObject.Find("Schuss1").GetComponent<Bullet>();
            scriptGeschoss.StartShoot(shootStartVec, shootForceVec);
            ballsPlayed++;
          }
        }
        else {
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

  private void CheckShowHelp() {
    // Abs makes turns in both directions count, so -6° or 6° hides the help. The banner is cleared
    // directly, with the same effect as SetBanner(string.Empty).
    if (Mathf.Abs(scriptKanone.GetAngleHor()) > 5.0f) {
      PlayerPrefs.SetInt("HideHelpLvl3", 1);
      bannerTexture.enabled = false;
      bannerText.text = string.Empty;
    }
  }
}
