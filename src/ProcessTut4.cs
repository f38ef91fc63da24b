/*
 * Runs tutorial level 4 each frame with the shared Intro, Shoot and ShowDown flow and one ball per
 * attempt. Its Normal status enables both joystick axes and camera turning but not moving up. The
 * help banner is shown until the cannon's vertical angle exceeds 22 degrees in magnitude. The
 * HideHelpLvl4 key in PlayerPrefs then keeps it hidden on this run and on later runs.
 */
using UnityEngine;

public class ProcessTut4 : Process {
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
            firstNormal = false;
            // An unset key reads as 0, so the help shows on a first visit.
            if (PlayerPrefs.GetInt("HideHelpLvl4") == 0) {
              SetBanner(TextManager.GetText("LVL_4_HELP"));
            }
            else {
              SetBanner(string.Empty);
            }
            isTableButtonVisible = true;
            joystick.isVisible = true;
            joystick.isMoveHorEnabled = true;
            joystick.isMoveVerEnabled = true;
            myKamera.MoveGeschuetz(true);
            myKamera.EnableMoveUp(false);
            myKamera.EnableTurn(true);
            target.PlayWobbieWink();
          }
          // TUT4: Show/hide tutorial info banner; once the hint has been completed it stays hidden
          CheckShowHelp();
          if (myKamera.IsCameraInViewMode()) {
            SetBanner(string.Empty);
          }
          else {
            if (PlayerPrefs.GetInt("HideHelpLvl4") == 0) {
              SetBanner(TextManager.GetText("LVL_4_HELP"));
            }
          }
          break;
	
        // Timeline from Shoot(): during the first 1.1 s the camera moves to the shoot view, the
        // single ball Schuss1 is fired once before 5 s, and then the level enters ShowDown.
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
            // A lost attempt has already opened the stats above. A destroyed cage opens them after
            // delayToShowStats seconds.
            if (Time.time - startTime > delayToShowStats) {
              showStatsDialog = true;
            }
            break;
      }
  }

  /* Hide the tutorial info banner if cannon is above 22 degrees vertically */
  private void CheckShowHelp() {
    // For example, a vertical angle of 25° or -25° hides the help, while 20° does not.
    if (Mathf.Abs(scriptKanone.GetAngleVer()) > 22.0f) {
      PlayerPrefs.SetInt("HideHelpLvl4", 1);
      SetBanner(string.Empty);
    }
  }
}
