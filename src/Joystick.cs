/*
 * Virtual thumbstick in the lower-left corner: a touch that starts there drags the GUI texture
 * within a box around its resting place. The knob's offset is published as position, about -1 to 1
 * per axis, after axis locking, a dead zone and optional rescaling. Camera zoom is switched off
 * while the stick is held, and the stick only works and shows when isVisible is set and the camera
 * is not in view mode.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {
	
	static private string joysticksTag = "joystick";
	
	public bool normalize;
	public Vector2 deadZone = Vector2.zero;
	
	public bool isVisible {
		get; set;
	}
	
	public bool isMoveVerEnabled {
		get; set;
	}
	
	public bool isMoveHorEnabled {
		get; set;
	}
	
	public Vector2 position {
		get; private set;
	}
	
	private GUITexture gui;
	private Rect defaultRect;
	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;
	private Boundary guiBoundary = new Boundary();
	private bool joystickActive = false;
	
	private int touchUpLimit = 32;
	private int touchRightLimit = 19;
	
	private float screenWidth;
	private float screenHeight;
	
	public MyCamera myCamera;
	
	/// <summary>
	/// Called by the editor on reset; assigning an undefined tag throws, and the exception is
	/// logged and passed on.
	/// </summary>
	private void Reset () {
		try {
			this.gameObject.tag = joysticksTag;
		} catch (System.Exception) {			
			Debug.LogError("The \"" + joysticksTag + "\" tag has not yet been defined in the Tag Manager.");
			throw;
		}
	}
	
	private void Awake () {	
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// The inset's size and place follow the screen: an eighth of its width by about a fifth of
		// its height.
		Rect rect = new Rect(screenWidth / 16, screenHeight / 8, screenWidth / 8, screenHeight / 5.3f);
		
		this.guiTexture.pixelInset = rect;
		
		this.isVisible = false;
		this.isMoveVerEnabled = false;
		this.isMoveHorEnabled = false;
		
		this.gui = GetComponent<GUITexture>();
		
		if (gui.texture == null) {
			Debug.LogError("Joystick object requires a valid texture!");
			this.gameObject.SetActive(false);
			return;
		}
		
		this.defaultRect = this.gui.pixelInset;
		// The transform's viewport position is folded into the pixel rectangle and then zeroed, so
		// the offset is not applied twice.
		this.defaultRect.x += this.transform.position.x * UnityEngine.Screen.width;
		this.defaultRect.y += this.transform.position.y * UnityEngine.Screen.height;
		
		this.transform.position = new Vector3(0, 0, this.transform.position.z);
		
		this.guiTouchOffset.x = this.defaultRect.width * 0.5f;
		this.guiTouchOffset.y = this.defaultRect.height * 0.5f;
		
		this.guiCenter.x = this.defaultRect.x + this.guiTouchOffset.x;
		this.guiCenter.y = this.defaultRect.y + this.guiTouchOffset.y;
		
		// The knob may slide half its size either way: for x 60 and width 120 the offset is 60,
		// the bounds run 0 to 120 and the centre is 120.
		this.guiBoundary.min.x = this.defaultRect.x - this.guiTouchOffset.x;
		this.guiBoundary.max.x = this.defaultRect.x + this.guiTouchOffset.x;
		this.guiBoundary.min.y = this.defaultRect.y - this.guiTouchOffset.y;
		this.guiBoundary.max.y = this.defaultRect.y + this.guiTouchOffset.y;
	}
	
	public void Restart() {
		this.gui.pixelInset = this.defaultRect;
		this.position = Vector2.zero;
	}
	
	private void Update() {
		if (!myCamera.IsCameraInViewMode() && isVisible) {
			this.gui.enabled = true;
			
			int touchCount = Input.touchCount;
			
			if (touchCount == 0) {
				this.Restart();
			} else {
				Touch touch = Input.GetTouch(0);
				
				// A touch only takes the stick if it begins below 32 percent of the height and
				// left of 19 percent of the width; zoom stays off until that touch ends or is
				// cancelled.
				if (touch.phase == TouchPhase.Began && CheckIfValidTouch(touch)) {
					this.joystickActive = true;
					myCamera.EnableZoom(false);
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					this.joystickActive = false;
					myCamera.EnableZoom(true);
					this.Restart();
				}
					
				if (this.joystickActive) {
					// Subtracting half the size centres the knob under the finger; a locked axis
					// stays at the midpoint of its bounds, which is its resting place.
					Vector2 pos = touch.position - guiTouchOffset;
					
					float clampedX;
					if (this.isMoveHorEnabled) {
						clampedX = Mathf.Clamp(pos.x, guiBoundary.min.x, guiBoundary.max.x);
					} else {
						clampedX = (guiBoundary.min.x + guiBoundary.max.x) / 2;
					}
					
					float clampedY;
					if (this.isMoveVerEnabled) {
						clampedY = Mathf.Clamp(pos.y, guiBoundary.min.y, guiBoundary.max.y);
					} else {
						clampedY = (guiBoundary.min.y + guiBoundary.max.y) / 2;
					}
					
					gui.pixelInset = new Rect(clampedX, clampedY, this.gui.pixelInset.width, this.gui.pixelInset.height);
		
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						this.Restart();
					}
				}
			}
		
			// The knob centre's offset is divided by half its size: at x 120 in the example above,
			// (120 + 60 - 120) / 60 gives 1.
			this.position = new Vector2(
				(gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x, 
				(gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y);
		
			if (!this.isMoveHorEnabled) {
				this.position = new Vector2(0, this.position.y);
			}
			
			if (!this.isMoveVerEnabled) {
				this.position = new Vector2(this.position.x, 0);
			}
		
			float absoluteX = Mathf.Abs(this.position.x);
			float absoluteY = Mathf.Abs(this.position.y);
			// Values inside the dead zone become 0; with normalize on, the rest is stretched so
			// the zone edge maps to 0, e.g. zone 0.2 and value 0.6 give 0.5.
			if (absoluteX < deadZone.x) {
				this.position = new Vector2(0, this.position.y);
			} else if (this.normalize) {
				this.position = new Vector2(Mathf.Sign(this.position.x) * (absoluteX - this.deadZone.x) / (1 - this.deadZone.x), this.position.y);
			}
		
			if (absoluteY < deadZone.y) {
				this.position = new Vector2(this.position.x, 0);
			} else if (this.normalize) {
				this.position = new Vector2(this.position.x, Mathf.Sign(this.position.y) * (absoluteY - this.deadZone.y) / (1 - this.deadZone.y));
			}
		} else {
			this.gui.enabled = false;
		}
	}
	
	private bool CheckIfValidTouch(Touch touch) {
		return touch.position.y / this.screenHeight * 100 < touchUpLimit
			&& touch.position.x / this.screenWidth * 100 < touchRightLimit;
	}
}
