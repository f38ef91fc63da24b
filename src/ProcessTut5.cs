/*
 * Runs tutorial level 5 as a state machine over the status inherited from Process. Intro starts
 * the camera intro, Normal enables the aiming controls and the help banner, Shoot fires one ball
 * on a timer, and ShowDown shows the result. The first* flags make each state's setup run once per
 * entry.
 */
using UnityEngine;

public class ProcessTut5 : Process {

	void Update () {
		
		switch (status) {
			
		case Status.Intro:
				
			if (firstIntro) {
				firstIntro = false;
				myKamera.PlayCameraIntro();
			}
				
			break;
		case Status.Normal:
			
			if (firstNormal) {
				firstNormal = false;
				
				// HideHelpLvl5 is stored in PlayerPrefs, so once the help is dismissed it stays
				// hidden in later sessions.
				if (PlayerPrefs.GetInt("HideHelpLvl5") == 0) {
					SetBanner(TextManager.GetText("LVL_5_HELP"));
				} else {
					SetBanner(string.Empty);
				}
				
				
				isTableButtonVisible = true;
				
				joystick.isVisible = true;
				joystick.isMoveHorEnabled = true;
				joystick.isMoveVerEnabled = true;
				
				myKamera.MoveGeschuetz(true);
				myKamera.EnableMoveUp(true);
				myKamera.EnableTurn(true);
				target.PlayWobbieWink();
			}
			
			CheckShowHelp();
			
			// banner
			if (myKamera.IsCameraInViewMode()) {
				SetBanner(string.Empty);
			} else {
				if (PlayerPrefs.GetInt("HideHelpLvl5") == 0) {
					SetBanner(TextManager.GetText("LVL_5_HELP"));
				}
			}
			
			break;
			
		case Status.Shoot:
			
			// The timeline counts from startTime. During the first 1.1 s the camera moves to the
			// shoot view, the ball fires once between 1.1 s and 5 s, and ShowDown follows after
			// that.
			elapsedTime = Time.time - startTime;
			
			if (elapsedTime < 1.1f) {
				if (firstShoot1) {
					firstShoot1 = false;
					
					// Re-arms the Normal setup so it runs again the next time status returns to
					// Normal.
					firstNormal = true;
					
					SetBanner(string.Empty);
					myKamera.MoveGeschuetz(false);
					myKamera.GotoShootView();
				}
			} else if (elapsedTime < 5) {
				if (firstShoot2) {
					firstShoot2 = false;
					
					calcShoot();
					SoundManager.PlayCanonSound();
					scriptKanone.MakeCloud();
					scriptGeschoss = GameObject.Find("Schuss1").GetComponent<Bullet>();
					scriptGeschoss.StartShoot(shootStartVec, shootForceVec);
					ballsPlayed++;
				}
			} else {
				// shoot down and show results
				status = Status.ShowDown;
			}
			break;
			
		case Status.ShowDown:
			
			if (firstShowDown) {
				// Resetting startTime makes delayToShowStats count from the start of ShowDown. A
				// missed cage shows the stats at once instead.
				startTime = Time.time;
				firstShowDown = false;
				
				if (isCageDestroyed) {
					target.PlayWobbyHappy();
				} else {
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
	
	
	void CheckShowHelp() {
		// A camera tilt of more than 10 in either direction hides the help for good.
		if (Mathf.Abs(myKamera.GetMoveUpAngle()) > 10) {
			PlayerPrefs.SetInt("HideHelpLvl5", 1);
			SetBanner(string.Empty);
		}
	}
}
