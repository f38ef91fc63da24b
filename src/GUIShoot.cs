/*
 * Turns a one-finger downward drag in a strip at the right screen edge into a shot strength from 0
 * to 100 and hands it to the level controller, normal or bonus. Update tracks the drag as a
 * fraction of screen height, and OnGUI draws it as a sliding bar beside a marker for the last
 * fired strength. Nothing reacts while the camera is in view mode.
 */
using UnityEngine;

public class GUIShoot : MonoBehaviour {
	
	//zugriff auf das Spiel
	private Process process;
	private ProcessBonusLevel processBonusLevel;
	private bool bonusLevel = false;
	public MyCamera scriptKamera;
	private Touch touch;
	
	/// <summary>
	/// Limits are percentages of screen size: touches count only between 85 and 99 percent of the
	/// width and 5 and 95 percent of the height, and a drag must start at or above 72 percent of
	/// the height.
	/// </summary>
	private int touchLeftLimit = 85;
	private int touchRightLimit = 99;
	private int touchDownLimit = 5;
	private int touchUpLimit = 95;
	private int touchValidLimit = 72;
	
	private bool isEnabled = false;
	private float screenWidth;
	private float screenHeight;
	
	private float touchStartY;
	private int force;
	
	private float shootValue;
	
	//Bild für die Anzeige des Schusses
	public Texture2D bildAnzeigeSchussFront;
	public Texture2D bildAnzeigeSchussPrevious;
	
	//Quadrat für die Anzeige des Schusses
	private GUITexture bildAnzeigeSchussBack;
	
	//Rechtecke für die Anzeige des Schusses
	private Rect rectGUIGroup;
	
	private float previousValue;

	private void Start () {
		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;
		
		Input.multiTouchEnabled = false;
		
		this.process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
		if (this.process == null) {
			this.bonusLevel = true;
			this.processBonusLevel = GameObject.FindGameObjectWithTag("Castle").GetComponent<ProcessBonusLevel>();
		}
		
		this.bildAnzeigeSchussBack = GetComponent<GUITexture>();
		
		this.rectGUIGroup = new Rect(this.screenWidth * 0.85f, this.screenHeight * 0.1f, this.screenWidth * 0.14f, this.screenHeight * 0.8f);
	}
	
	private void Update () {
		if (!scriptKamera.IsCameraInViewMode()) {
			
			this.bildAnzeigeSchussBack.enabled = true;
			
			int touchCount = Input.touchCount;
			// Only a single touch is handled; with any other touch count the drag neither advances
			// nor ends.
			if (touchCount == 1) {
		   		this.touch = Input.GetTouch (0);
				
				if (this.CheckIfStartTouch(this.touch) && this.touch.phase == TouchPhase.Began) {
					//neuer Schuss wird vorbereitet
					this.isEnabled = true;
					this.touchStartY = this.touch.position.y;
				} else if (this.isEnabled && this.touch.phase == TouchPhase.Moved && this.CheckIfValidTouch(this.touch)) {
					//nachziehen
					this.shootValue = (this.touchStartY - this.touch.position.y) / this.screenHeight;
					this.shootValue = Mathf.Max(this.shootValue, 0);
					this.shootValue = Mathf.Min(this.shootValue, 0.69f);
				} else if (this.isEnabled && this.touch.phase == TouchPhase.Ended) {
					//Schuss abgeben und Regler wieder auf Null setzen
					this.force = this.GetForce();
					// A value of 0.4 becomes force 57 through GetForce; pulls giving 10 or less
					// fire nothing but still reset the slider.
					if (this.force > 10) {
						if (!this.bonusLevel) {
							this.process.Shoot(this.force);
						} else {
							this.processBonusLevel.Shoot(this.force);
						}
						this.previousValue = shootValue;
					}
					this.shootValue = 0;
					this.isEnabled = false;
				}
		   	}
			
		} else {
			this.bildAnzeigeSchussBack.enabled = false;
		}
	}
	
	private void OnGUI() {
		if (!this.scriptKamera.IsCameraInViewMode()) {
					
			GUI.BeginGroup(this.rectGUIGroup);
			
			if (this.previousValue != 0) {
				// Textures are shifted up by the unpulled part of the 0.69 range, so at full pull
				// they sit at the group's top edge.
				GUI.DrawTexture(new Rect(0, -this.screenHeight * (0.69f - this.previousValue), this.screenWidth * 0.14f, this.screenHeight * 0.8f), this.bildAnzeigeSchussPrevious);
			}
			
			GUI.DrawTexture(new Rect(0, -this.screenHeight * (0.69f - this.shootValue), this.screenWidth * 0.14f, this.screenHeight * 0.8f), this.bildAnzeigeSchussFront);
			
			GUI.EndGroup();
		}
	}
	
	private bool CheckIfStartTouch(Touch touch) {
		return (this.CheckIfValidTouch(touch) && (touch.position.y / this.screenHeight * 100) >= touchValidLimit);
	}
	
	private bool CheckIfValidTouch(Touch touch) {
		return ((touch.position.x / this.screenWidth * 100) >= touchLeftLimit 
		   && (touch.position.x / this.screenWidth * 100) <= touchRightLimit
		   && (touch.position.y / this.screenHeight * 100) >= touchDownLimit
		   && (touch.position.y / this.screenHeight * 100) <= touchUpLimit);
	}
	
	public int GetForce() {
		return (int)(this.shootValue / 0.69f * 100);
	}
}
