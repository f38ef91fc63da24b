/*
 * Orbits the camera around a middle point, using a horizontal turn angle and an elevation angle in
 * degrees plus a distance. Each frame, Update runs a state machine that sets these three values,
 * then SetTransformation turns them into a position and Euler rotation and can move the cannon
 * along the same bearing. In Normal, touch input drives them: one-finger swipes build a turn
 * velocity that decays after release, vertical swipes tilt, and two-finger pinches change the
 * field of view. The other states are timed linear transitions; the public Play/Goto methods start
 * them by recording startTime and switching status. Start expects objects tagged Castle, cannon
 * and Target, and if Castle has no Process it uses ProcessBonusLevel instead.
 */
using UnityEngine;
using System.Collections;

public class MyCamera : MonoBehaviour {

	// KAMERA STATUS
	private enum Status
	{
		Disable = 0,
		Intro = 1,
		Normal = 2,
		gotoShootView,
		ShootView,
		gotoShowDownView,
		gotoNormalPos,
		ShowDownView
	};
	/// <summary>
	/// Defaults to Disable (value 0), so until PlayCameraIntro or a Goto method runs, Update keeps
	/// the camera parked at turn 65, distance 35 and minimum tilt.
	/// </summary>
	private Status status;
	
	// VARIABLEN
	int touchLimitJoystickX = 19;
	/// <summary>
	/// These four limits are percentages of screen size used by CheckIfValidTouch. A touch is
	/// rejected if it starts at x ≤ 19% and y ≤ 32% (bottom-left) or at x ≥ 85% and y ≥ 72%
	/// (top-right).
	/// </summary>
	int touchLimitJoystickY = 32;
	int touchLimitForceX = 85;
	int touchLimitForceY = 72;
	/// <summary>
	/// Units are degrees per second, because turnAngle changes by turnVelocity * deltaTime. Swipes
	/// clamp the velocity to ±40.
	/// </summary>
	const int turnVelocityMax = 40;
	/// <summary>
	/// Update overwrites this on every counted swipe, choosing 32, 40 or 56 according to the
	/// current speed.
	/// </summary>
	int turnAccelerate = 32;
	const int turnDecelerate = 50;
	/// <summary>
	/// An accumulated horizontal swipe must exceed 10 thousandths of screen width (1%) before
	/// turning starts.
	/// </summary>
	const int turnOffset = 10;
	const int moveUpAngleMin = 3;
	const int moveUpAngleMax = 70;
	const int moveUpVelocity = 10;
	/// <summary>
	/// Speed in degrees per second at which the tilt drops back after release, until it reaches the
	/// 3° minimum.
	/// </summary>
	const int moveUpGoingDownVelocity = 70;
	bool turnIsDecelerate = true;
	const float moveUpGoingDownDelay = 0.5f;
	const float distanceNormal = 14.6f;
	const float normalFieldOfView = 60f;
	float timeFaktor = 1;
	Process process;
	ProcessBonusLevel processBonusLevel;
	bool bonusLevel = false;

	public float moveUpAngle = moveUpAngleMin;
	/// <summary>
	/// An accumulated vertical swipe must exceed 20 thousandths of screen height (2%) before the
	/// tilt changes.
	/// </summary>
	float moveUpOffset = 20;
	Touch touch1;
	Touch touch2;
	
	/// <summary>
	/// Orbit centre, 1 unit above the origin. SetTransformation adds it to the spherical offset,
	/// and the shoot-view states move it sideways.
	/// </summary>
	Vector3 middlePoint = new Vector3 (0, 1f, 0);
	Vector3 cameraPosition = new Vector3(0, 0, 0);
	Vector3 cameraRotation = new Vector3(0, 0, 0);
	
	float screenWidth;
	float screenHeight;
	
	bool validStartTouch = false;
	bool turnIsEnabled = false;
	public float turnAngle = 0;
	/// <summary>
	/// Added to turnAngle only when the transform is built, so the shoot-view swing leaves the
	/// stored turnAngle unchanged.
	/// </summary>
	float turnAngleAdditional = 0;
	float turnVelocity = 0;
	/// <summary>
	/// Accumulates swipe distance in thousandths of screen width and is reset to 0 whenever no
	/// finger touches.
	/// </summary>
	float turnOffsetKum = 0;

	bool moveUpIsEnabled = false;
	bool goingAutomaticallyDown = false;
	float moveUpOffsetKum = 0;
	
	public float distance = 0;
	
	float distanceCannon = 14;
	Vector3 cannonPosition = new Vector3 (0, 0, 0);
	Vector3 cannonRotation = new Vector3 (0, 0, 0);
	bool isMovingCannon = false;

	bool zoomIsEnabled = true;
	/// <summary>
	/// Field-of-view bounds in degrees: pinches clamp to 20–80, and automatic zoom-out stops at 60.
	/// </summary>
	float MINSCALE = 20, MAXSCALE = 80, NORMALSCALE = 60;  
	float minPinchSpeed = 5;
	/// <summary>
	/// With 1 here, the pinch tests reduce to touchDelta ≤ 0, which widens the view, and touchDelta
	/// &gt; 0, which narrows it.
	/// </summary>
	float varianceInDistances = 1;
	Vector2 prevDist = new Vector2 (0, 0);
	Vector2 curDist = new Vector2 (0, 0);
	int speed = 4;
	bool zoomAutomaticallyOut = true;
	float zoomOutVelocity = 50;
	
	float startTime;
	float elapsedTime;
	/// <summary>
	/// Shoot-view targets; setShootView can replace them.
	/// </summary>
	int shootViewMoveUpAngle = 40;
	int shootViewTurnAngle = 40;
	int shootViewDistance = 13;
	int shootViewMiddlePointDelta = 6;
	float touchDelta, speedTouch0, speedTouch1;  

	GameObject target;
	GameObject cannon;
	bool firstGotoShowDownView = true;
	bool firstShowDownView = false;
	Vector3 middlePointSaved;
	Vector3 targetPointSaved;
	Vector3 showDownPosition;
	float turnAngleSaved;
	/// <summary>
	/// Converts degrees to radians: 180 * factor = π.
	/// </summary>
	float factorGradRadiant = Mathf.PI/180; // 360° = 2 PI



	// ********************** START ****************************
	void Start () {
		// Screen size is read once here, so touch scaling uses the size at start-up.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		Input.multiTouchEnabled = true;
		process = GameObject.FindGameObjectWithTag ("Castle").GetComponent<Process> ();
		// A missing Process component means a bonus level, and later calls go to ProcessBonusLevel
		// instead.
		if (process == null) {
			bonusLevel = true;
			processBonusLevel = GameObject.FindGameObjectWithTag("Castle").GetComponent<ProcessBonusLevel>();
		}
		cannon = GameObject.FindGameObjectWithTag ("cannon");
		camera.fieldOfView = normalFieldOfView;
		target = GameObject.FindGameObjectWithTag ("Target");

	}
	
	// ********************** UPDATE ****************************
	void Update () {
		switch (this.status)
		{
		
	// ********************** DISABLE ****************************
		case Status.Disable:
			turnIsEnabled = false;
			moveUpIsEnabled = false;
			turnAngle = 65;
			distance = 35;
			moveUpAngle = moveUpAngleMin;
			break;
		
	// ********************** INTRO ****************************
		case Status.Intro:
			// zwei mal Tippen beschleunigt die Intro animation
			if (Input.touchCount >= 1) {
				// Taps in the first 0.2 s after level load are ignored. Each later tap raises
				// timeFaktor by 1, so one tap plays the rest of the intro at 2x speed and two taps
				// at 3x.
				if (Input.GetTouch (0).phase == TouchPhase.Began && Time.timeSinceLevelLoad>0.2) {
					SoundManager.PlayButtonSound ();
					timeFaktor++;
				}
			}
			// Adding scaled frame time, rather than taking Time.time - startTime, lets a speed-up
			// apply from the current point without a jump.
			elapsedTime += Time.deltaTime * timeFaktor;
			// Phases: hold until 0.2; until 1.7, distance 35→30, turn 65→180 and tilt 3→60; until
			// 3.2, turn 180→270; until 4.7, distance 30→14.6, turn 270→360 and tilt 60→3. At
			// elapsedTime 0.95, turn = 65 + 115 * 0.75/1.5 = 122.5.
			if (elapsedTime <= 0.2f) {
			} else if (elapsedTime <= 1.7f) {
				distance = GetLinear (35, 30, elapsedTime - 0.2f, 1.5f);
				turnAngle = GetLinear (65, 180, elapsedTime - 0.2f, 1.5f);
				moveUpAngle = GetLinear (moveUpAngleMin, 60, elapsedTime - 0.2f, 1.5f);
			} else if (elapsedTime < 3.2f) {
				turnAngle = GetLinear (180, 270, elapsedTime - 1.7f, 1.5f);
			} else if (elapsedTime < 4.7f) {
				distance = GetLinear (30, distanceNormal, elapsedTime - 3.2f, 1.5f);
				turnAngle = GetLinear (270, 360, elapsedTime - 3.2f, 1.5f);
				moveUpAngle = GetLinear (60, moveUpAngleMin, elapsedTime - 3.2f, 1.5f);
			} else {
				moveUpAngle = moveUpAngleMin;
				distance = distanceNormal;
				// 0 gives the same position and rotation as the 360 just reached, because cos and
				// sin repeat every 360 degrees and the rotation takes turnAngle % 360.
				turnAngle = 0;
				status = Status.Normal;
				if(!bonusLevel){
					process.IntroFinished();
				} else {
					processBonusLevel.IntroFinished();
				}
			}
			break;

	// ********************** NORMAL ****************************
		case Status.Normal:
			switch (Input.touchCount) {
				
			// ***** KEINE TOUCH ****
			case 0:			
				// With no finger down, deceleration is enabled, both swipe thresholds restart, and
				// the view drifts back to the normal zoom.
				turnIsDecelerate = true;
				turnOffsetKum = 0;
				moveUpOffsetKum = 0;
				zoomAutomaticallyOut = true;
				break;
			
			// ***** EINE TOUCH ****
			case 1:			
				// ** SWIPE LEFT / RIGHT **
				touch1 = Input.GetTouch (0);
				zoomAutomaticallyOut = false;

				// Only a touch that starts outside the two control regions arms swiping.
				// StopAllCoroutines cancels a pending MoveUpGoingDownEnable, so the tilt does not
				// drop while the user drags.
				if (touch1.phase == TouchPhase.Began && CheckIfValidTouch(touch1)) {
					validStartTouch = true;
					turnIsDecelerate = false;
					StopAllCoroutines ();		// vorheriges automatisches hoch/runterfahren stoppen
					goingAutomaticallyDown = false;
				}
				
				if (touch1.phase == TouchPhase.Moved) {

					// TURN
					if (turnIsEnabled) {
						if (validStartTouch) {
							// nur wenn Bewegung > turnwinkel --> drehen
							turnOffsetKum += touch1.deltaPosition.x / screenWidth * 1000;	
                            if (Mathf.Abs(turnOffsetKum) > turnOffset)
							{
								// interne Geschwindigkeit wird je nach Geschw. angepasst
								if ((turnVelocity > 0 && touch1.deltaPosition.x < 0) || (turnVelocity < 0 && touch1.deltaPosition.x > 0)) {
									turnVelocity = 0;
								}

								if (Mathf.Abs(turnVelocity) < 2) {
									turnAccelerate = 32;
								} else if (Mathf.Abs(turnVelocity) < 10) { 
									turnAccelerate = turnVelocityMax;
								} else {
									turnAccelerate = 56;
								}
									 
								// Geschwindigkeit erhöhen je nach Swipe
								turnVelocity = turnVelocity + turnAccelerate * touch1.deltaPosition.x / screenWidth * 1000 * Time.deltaTime;
								
								// begrenze real Geschw. auf Max. 
								turnVelocity = Mathf.Min (turnVelocity, turnVelocityMax);
								turnVelocity = Mathf.Max (turnVelocity, turnVelocityMax * (-1));
							}
						}
					} else {
						turnVelocity = 0;
					}
					
					// Kamera nicht hoch/runter fahren, wenn zu schnell --> während der Drehung; und warten bis Kamera in View position
					if (moveUpIsEnabled && validStartTouch) {
						// Tilting is blocked while the camera spins at 5°/s or more, unless
						// IsCameraInViewMode reports a non-resting view.
						if (Mathf.Abs (turnVelocity) < 5 || IsCameraInViewMode()) {

							// difference zwischen Touches  - nur wenn Bewegung > moveUpOffset --> drehen
							moveUpOffsetKum += touch1.deltaPosition.y / screenHeight * 1000;
							if (Mathf.Abs (moveUpOffsetKum) > moveUpOffset) {
								// An upward swipe (positive y) lowers the tilt angle; the clamp
								// further down keeps it between 3 and 70.
								moveUpAngle = moveUpAngle - moveUpVelocity * touch1.deltaPosition.y / screenHeight * 1000 * Time.deltaTime;
							}
						}
					}
				}

				if (touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled) {
					// After release, the tilt starts dropping automatically once the 0.5 s delay
					// in the coroutine has passed.
					StartCoroutine (MoveUpGoingDownEnable ());
					validStartTouch = false;
				}
				break;
			
			// ***** ZWEI TOUCHS ****
			case 2:			 
				if (zoomIsEnabled) {
					// ** PINCH IN / OUT **
					touch1 = Input.GetTouch (0);
					touch2 = Input.GetTouch (1);
					zoomAutomaticallyOut = false;
					goingAutomaticallyDown = false;
					turnIsDecelerate = true;

					if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved) {
						curDist = touch1.position - touch2.position;
						// Finger separation one frame earlier, rebuilt by subtracting each touch's
						// movement from its current position.
						prevDist = (touch1.position - touch1.deltaPosition) - (touch2.position - touch2.deltaPosition);
						touchDelta = curDist.magnitude - prevDist.magnitude;
						// Finger speeds in pixels per second; both must exceed minPinchSpeed for
						// the zoom to change.
						speedTouch0 = touch1.deltaPosition.magnitude / touch1.deltaTime;
						speedTouch1 = touch2.deltaPosition.magnitude / touch2.deltaTime;

						if (touchDelta + varianceInDistances <= 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
							// Each qualifying frame changes the field of view by 4°, so about 15
							// frames cover the full 20–80 range.
							camera.fieldOfView = Mathf.Clamp (camera.fieldOfView + 1 * speed, MINSCALE, MAXSCALE);
						}
						if (touchDelta + varianceInDistances > 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
							camera.fieldOfView = Mathf.Clamp (camera.fieldOfView - 1 * speed, MINSCALE, MAXSCALE);
						}
					}
					if (touch1.phase == TouchPhase.Ended && touch2.phase == TouchPhase.Ended) {
						StartCoroutine (MoveUpGoingDownEnable ());
						validStartTouch = false;
					}
				}
				break;
			}
			
			// Kamera Velocity interne abbremsen
			if (turnIsEnabled && turnIsDecelerate) {
				if (turnVelocity > 0.1f) {
					turnVelocity = turnVelocity - turnDecelerate*Time.deltaTime;
					turnVelocity = Mathf.Max (0, turnVelocity);
				} else if (turnVelocity < -0.1f) {
					turnVelocity = turnVelocity + turnDecelerate*Time.deltaTime;
					turnVelocity = Mathf.Min (0, turnVelocity);
				} else {
					turnVelocity = 0;
				}
			}
			
			// Set by MoveUpGoingDownEnable and cleared by a new valid touch or a pinch.
			if (moveUpIsEnabled && goingAutomaticallyDown) {
				moveUpAngle = moveUpAngle - moveUpGoingDownVelocity * Time.deltaTime;
			}
			
			// Turn anwenden
			turnAngle = turnAngle - turnVelocity * Time.deltaTime;
			
			// begrenzung des Steigungsangles
			moveUpAngle = Mathf.Max (moveUpAngle, moveUpAngleMin);
			moveUpAngle = Mathf.Min (moveUpAngle, moveUpAngleMax);

							
			if (zoomAutomaticallyOut) {
				camera.fieldOfView += zoomOutVelocity * Time.deltaTime;
				// Only caps the upper end, so a zoomed-in view grows at 50°/s until it is back at
				// 60.
				camera.fieldOfView = Mathf.Min (camera.fieldOfView, NORMALSCALE);
			}
			
			break;

	// ********************** GOTO SHOOT VIEW ****************************
		case Status.gotoShootView:
			// Over 1 s, swings 40° extra, raises the tilt to 40, moves in to 13, and shifts the
			// centre 6 units along the current turn direction.
			elapsedTime = Time.time - startTime;
			if (elapsedTime < 1) {
				turnAngleAdditional = GetLinear (0, shootViewTurnAngle, elapsedTime, 1);
				moveUpAngle = GetLinear (moveUpAngleMin, shootViewMoveUpAngle, elapsedTime, 1);
				distance = GetLinear (distanceNormal, shootViewDistance, elapsedTime, 1);
				middlePoint.x = GetLinear (0, (shootViewMiddlePointDelta * Mathf.Cos (turnAngle * factorGradRadiant)), elapsedTime, 1);
				middlePoint.z = GetLinear (0, (shootViewMiddlePointDelta * Mathf.Sin (turnAngle * factorGradRadiant)), elapsedTime, 1);
			} else {
				turnAngleAdditional = shootViewTurnAngle;
				moveUpAngle = shootViewMoveUpAngle;
				distance = shootViewDistance;
				middlePoint.x = shootViewMiddlePointDelta * Mathf.Cos (turnAngle * factorGradRadiant);
				middlePoint.z = shootViewMiddlePointDelta * Mathf.Sin (turnAngle * factorGradRadiant);
				status = Status.ShootView;
			}
			break;

			
	// ********************** SHOOT VIEW ****************************
		case Status.ShootView:
			elapsedTime = Time.time - startTime;
			// From 1 s to 2.5 s after start, the centre slides back to the origin. At elapsedTime
			// 1.75 the offset is 6 - 6/1.5 * 0.75 = 3. turnAngle is stored for gotoShowDownView.
			middlePoint.x = GetLinear (shootViewMiddlePointDelta, 0, elapsedTime-1, 1.5f) * Mathf.Cos (turnAngle * factorGradRadiant);
			middlePoint.z = GetLinear (shootViewMiddlePointDelta, 0, elapsedTime-1, 1.5f) * Mathf.Sin (turnAngle * factorGradRadiant);
			turnAngleSaved = turnAngle;
			break;
		
	// ********************** GOTO Show Down VIEW ****************************
		case Status.gotoShowDownView:
			// On the first frame, captures the start centre, a point 0.5 above the Target, and
			// showDownPosition, whose x, y and z hold the goal turn, tilt and distance.
			if (firstGotoShowDownView) {
				middlePointSaved = middlePoint;
				targetPointSaved = target.transform.position + new Vector3(0,0.5f,0);
				if(!bonusLevel){
					showDownPosition = process.showDownPosition;
				} else {
					showDownPosition = processBonusLevel.showDownPosition;
				}
				firstGotoShowDownView = false;
			}
			elapsedTime = Time.time - startTime;
			// Tilt, distance and the extra turn start from the fixed shoot-view settings rather
			// than from the current values.
			middlePoint = GetLinear (middlePointSaved, targetPointSaved, elapsedTime, 1);
			turnAngle = GetLinear (turnAngleSaved, showDownPosition.x, elapsedTime, 1);
			moveUpAngle = GetLinear (shootViewMoveUpAngle, showDownPosition.y, elapsedTime, 1);
			distance = GetLinear (shootViewDistance, showDownPosition.z, elapsedTime, 1);
			turnAngleAdditional = GetLinear (shootViewTurnAngle, 0, elapsedTime, 1);
			// Switches only after 1 s; by then GetLinear already returns the end values.
			if (elapsedTime > 1) {
				status = Status.ShowDownView;
			}
			break;


	// ********************** Show Down VIEW ****************************
		case Status.ShowDownView:
			// Otherwise this state holds whatever values gotoShowDownView left and changes
			// nothing.
			if (firstShowDownView) {
				middlePoint = targetPointSaved;
				turnAngle = showDownPosition.x;
				moveUpAngle = showDownPosition.y;
				distance = showDownPosition.z;
				turnAngleAdditional = 0;
				firstShowDownView = false;
			}
			break;
		
	// ********************** GOTO ShootViewMiddlePos ****************************
		case Status.gotoNormalPos:
			// Returns to the normal tilt, distance and extra turn over 1 s. The centre snaps to
			// the origin only at the end, and turnAngle is kept.
			elapsedTime = Time.time - startTime;
			if (elapsedTime < 1) {
				turnAngleAdditional = GetLinear (shootViewTurnAngle, 0, elapsedTime, 1);
				moveUpAngle 		= GetLinear (shootViewMoveUpAngle, moveUpAngleMin, elapsedTime, 1);
				distance 			= GetLinear (shootViewDistance, distanceNormal, elapsedTime, 1);
			} else {
				turnAngleAdditional = 0;
				moveUpAngle = moveUpAngleMin;
				distance = distanceNormal;
				middlePoint.x = 0;
				middlePoint.z = 0;
				status = Status.Normal;
			}
			break;
		
		
		default: 
			print ("error: Kamera hat einen falschen Status (default)");
			break;
		}
		
		// Every state falls through to here, so the transform is rebuilt each frame from the
		// summed turn.
		SetTransformation (turnAngle+turnAngleAdditional, moveUpAngle, distance);
	}
	

	// ********************** SET TRANSFORMATION ****************************
	void SetTransformation(float turnAngle, float moveUpAngle, float distance) {
		
		//#####################################################
		//# Kamera-Position berechnen
		//#####################################################
		// Distanz X + y kalkulieren
		cameraPosition.x = distance * Mathf.Cos (turnAngle * factorGradRadiant) * Mathf.Cos (moveUpAngle * factorGradRadiant); 
		// Spherical coordinates: at distance 14.6, turn 0 and tilt 3, x ≈ 14.58, y ≈ 0.76 and z =
		// 0; adding the centre (0,1,0) gives (14.58, 1.76, 0).
		cameraPosition.y = distance * Mathf.Sin (moveUpAngle * factorGradRadiant);
		cameraPosition.z = distance * Mathf.Sin (turnAngle * factorGradRadiant) * Mathf.Cos (moveUpAngle * factorGradRadiant);
		
		// Position anwenden
		transform.localPosition = cameraPosition + middlePoint;

		//#####################################################
		//# Kamera-Rotation berechnen
		//#####################################################
		cameraRotation.Set (moveUpAngle, 270 - (turnAngle) % 360, 0);
		// Pitch equals the tilt and yaw is 270 - turn. At turn 0 the yaw is 270, which faces −x,
		// back toward the centre.
		transform.eulerAngles = cameraRotation;

		//#####################################################
		//# Geschütz-Animation
		//#####################################################
		if (isMovingCannon) {
			
			// Puts the cannon 14 units out on the camera's bearing and 0.5 up, slightly inside the
			// 14.6 normal orbit.
			cannonPosition.x = distanceCannon * Mathf.Cos (turnAngle * factorGradRadiant);
			cannonPosition.y = 0.5f;
			cannonPosition.z = distanceCannon * Mathf.Sin (turnAngle * factorGradRadiant);
			cannon.transform.localPosition = cannonPosition;

			cannonRotation.x = 0;
			// Yaw follows the camera bearing, offset by the horizontal aim angle read from the
			// Cannon component.
			cannonRotation.y = -turnAngle + cannon.GetComponent<Cannon>().GetAngleHor();	
			cannonRotation.z = 0;
			cannon.transform.eulerAngles = cannonRotation;			
		}
	}

	// ********************** MOVE GESCHÜTZ ****************************
	public void MoveGeschuetz(bool move) {
		// While true, every frame moves the cannon to the camera's bearing in SetTransformation.
		isMovingCannon = move;
	}

	// ********************** GET LINEAR ****************************
	// geht von start Position zur end Position in duration ... Sekunden
	float GetLinear(float start, float end, float aktuell, float duration) {
		// 1-dimensional: start + (end - start) * tempoFactor
		// in Beispiel: tempoFactor = aktuell / gesamtzeit
		// wir wollen aber die Bewegung in einer Gesamtzeit von duration machen, deshalb teilen wir durch gesamt Zeit und multiplizieren mit der akt. Zeit
		if (aktuell >= duration) {
			return end;			// Zeit ist um, also Pos. end übergeben
		}
		// Example: start 35, end 30, aktuell 0.75, duration 1.5 gives 35 - 5/1.5 * 0.75 = 32.5.
		// Negative aktuell would extrapolate beyond start.
		return start + ((end - start) / duration) * aktuell;
	}

	/// <summary>
	/// Same interpolation per component, used for the show-down centre.
	/// </summary>
	Vector3 GetLinear(Vector3 start, Vector3 end, float aktuell, float duration) {
		if (aktuell >= duration) {
			return end;			
		}
		return start + ((end - start) / duration) * aktuell;
	}

	
	// ********************** MoveUpGoingDownEnable ****************************
	IEnumerator MoveUpGoingDownEnable(){
		// Runs after each release; a new valid touch stops it through StopAllCoroutines before the
		// flag is set.
		yield return new WaitForSeconds (moveUpGoingDownDelay);
		goingAutomaticallyDown = true;
	}

	// ********************** CheckIfValidTouch ****************************
    bool CheckIfValidTouch(Touch touch)
    {
        // wenn Touch außerhalb des Joysticks
        if ((touch.position.x / screenWidth * 100) > touchLimitJoystickX || (touch.position.y / screenHeight * 100) > touchLimitJoystickY)
        {
            // ... und nicht im Schussstärke-Regler
            if ((touch.position.x / screenWidth * 100) < touchLimitForceX || (touch.position.y / screenHeight * 100) < touchLimitForceY)
            {
                return true;
            }
        }
        return false;
    }

	// AN, ODER AUS-SCHALTEN
	public void EnableTurn(bool value) {
		// These three switches gate turning, tilting and pinch zoom in the Normal state.
		turnIsEnabled = value;
	}
	
	public void EnableMoveUp(bool value) {
		moveUpIsEnabled = value;
	}
	
	public void EnableZoom(bool value) {
		zoomIsEnabled = value;
	}

	
	// ********************** PLAY CAMERA INTRO ****************************
	public void PlayCameraIntro() {
		startTime = Time.time;
		// From here the intro advances by itself, switches to Normal and notifies Process or
		// ProcessBonusLevel.
		status = Status.Intro;
	}
	
	// ********************** GOTO Shoot View ****************************
	public void GotoShootView() {
		// Cleared so no leftover spin resumes when the camera later returns to Normal.
		turnVelocity = 0;
		startTime = Time.time;
		status = Status.gotoShootView;
	}
	
	
	// ********************** GOTO ShootViewShowDownPos ****************************
	public void GotoShowDownView() {
		// Forces the next frame to capture fresh start and target points.
		firstGotoShowDownView = true;
		startTime = Time.time;
		status = Status.gotoShowDownView;
	}
	
	
	// ********************** GOTO ShootViewMiddlePos ****************************
	public void GotoNormalPosition() {
		startTime = Time.time;
		status = Status.gotoNormalPos;
	}

	// ********************** GOTO Start Position ****************************
	public void GotoStartPosition() {	// für configMenu	
		// Jumps straight to the resting view without a transition, leaving the centre and field of
		// view as they are.
		status = Status.Normal;
		turnAngle = 0;
		turnAngleAdditional = 0;
		moveUpAngle = moveUpAngleMin;
		distance = distanceNormal;
	}

	// ********************** CHECK IF  IS CAMERA IN VIEW MODE ****************************
	public bool IsCameraInViewMode() {
		// True when tilted more than 0.5° above the minimum, zoomed in more than 0.5°, or in any
		// state other than Normal.
		if (moveUpAngle > moveUpAngleMin + 0.5f || camera.fieldOfView < (normalFieldOfView-0.5f) || status != Status.Normal) {
			return true;
		}else{
			return false;
		}
	}

	// ********************** START /STOP KAMERA ****************************
	public void StopCamera () {
		turnVelocity = 0;
		moveUpAngle = moveUpAngleMin;
	}
	
	public float GetTurnAngle() {
		return turnAngle;
	}
	public float GetMoveUpAngle() {
		return moveUpAngle;
	}
	/// <summary>
	/// The new values take effect on the next GotoShootView. gotoShowDownView and gotoNormalPos
	/// also start from them, so changing them between calls moves those starting points.
	/// </summary>
	public void setShootView(int moveUpAngle, int turnAngle, int distance, int middlePointDelta) {
		shootViewMoveUpAngle = moveUpAngle;
		shootViewTurnAngle = turnAngle; 
		shootViewDistance = distance;
		shootViewMiddlePointDelta = middlePointDelta;
	}
}
