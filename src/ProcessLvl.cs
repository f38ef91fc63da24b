/*
 * Drives a regular level through its statuses each frame. Intro plays the camera intro once,
 * Normal unlocks all controls, Shoot runs a timed sequence that fires the next ball, and ShowDown
 * presents the result. Up to three balls can be fired, each followed by a return to Normal, before
 * ShowDown is entered. CageDestroyed in the base class can enter ShowDown earlier.
 */
using UnityEngine;

public class ProcessLvl : Process {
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
          // init status
          SetBanner(string.Empty);
          isTableButtonVisible = true;
          isRetryButtonVisible = true;
          joystick.isVisible = true;
          joystick.isMoveHorEnabled = true;
          joystick.isMoveVerEnabled = true;
          scriptAnzahlSchuesse.makeVisible(true);
          myKamera.MoveGeschuetz(true);
          myKamera.EnableMoveUp(true);
          myKamera.EnableTurn(true);
          target.PlayWobbieWink();
        }
        
        break;
	
      // Timeline from Shoot(): until 1.1 s the camera moves to the shoot view, until 5 s the ball
      // is fired, until 6.1 s the camera returns, and after that the level goes back to Normal.
      // Each stage rearms the previous stage's flag, and the first stage rearms firstNormal so the
      // Normal setup runs again.
      case Process.Status.Shoot:
        elapsedTime = Time.time - startTime;
        if (elapsedTime < 1.1f) {
          if (firstShoot1) {
            firstShoot1 = false;
            firstNormal = true;
            myKamera.MoveGeschuetz(false);
            myKamera.GotoShootView();
          }
        }
        else if (elapsedTime < 5.0f) {
          if (firstShoot2) {
            firstShoot2 = false;
            firstShoot1 = true;
            calcShoot();
            SoundManager.PlayCanonSound();
            scriptKanone.MakeCloud();
            // Balls are found by name, so the first shot uses Schuss1 and the third uses Schuss3.
            scriptGeschoss = GameObject.Find("Schuss" + (ballsPlayed + 1)).GetComponent<Bullet>();
            scriptGeschoss.StartShoot(shootStartVec, shootForceVec);
            ballsPlayed++;
          }
        }
        else if (elapsedTime < 6.1f) {
          if (firstShoot3) {
            firstShoot3 = false;
            firstShoot2 = true;
            if (ballsPlayed >= 3) {
              status = Process.Status.ShowDown;
            }
            else {
              myKamera.GotoNormalPosition();
            }
          }
        }
        else {
          firstShoot3 = true;
          status = Process.Status.Normal;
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
          // A lost level has already opened the stats above. A won level opens them once
          // delayToShowStats seconds (3 by default) have passed since ShowDown began.
          if (Time.time - startTime > delayToShowStats) {
            showStatsDialog = true;
          }
          break;
    }
	}
}
