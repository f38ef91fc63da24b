/*
 * Draws three ball icons near the bottom right, lit for each ball already fired, reading the count
 * from whichever level controller sits on the object tagged Castle.
 */
using UnityEngine;

public class GUIBalls : MonoBehaviour {

	public Texture2D ballDark;
	
	public Texture2D ballLight;
	
	//zugriff auf das Spiel
	private Process process;
	private ProcessBonusLevel processBonusLevel;
	private bool bonusLevel = false;
	public MyCamera myCamera;
	private float ballPicture;
	private int ballsPlayed = 0;
	
	private Rect[] rectBall = new Rect[3];
	
	private float screenWidth;
	private float screenHeight;
	
	private bool isVisible;

	public GUIBalls() {
	}
	
	//Script wird am Anfang aufgerufen
	private void Start () {
		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;
		
		this.process = GameObject.FindGameObjectWithTag("Castle").GetComponent<Process>();
		// With no Process on the Castle object the scene is taken as the bonus level, and its
		// controller is used instead.
		if (this.process == null) {
			this.bonusLevel = true;
			this.processBonusLevel = GameObject.FindGameObjectWithTag("Castle").GetComponent<ProcessBonusLevel>();
		}
		
		// Icons are square, an eighth of the screen height, placed at 66, 72 and 78 percent of the
		// width with their bottom edge at 98 percent of the height.
		this.ballPicture = this.screenHeight / 8;	
		
		rectBall[0] = new Rect(this.screenWidth * 0.66f, this.screenHeight * 0.98f - ballPicture, ballPicture, ballPicture);
		rectBall[1] = new Rect(this.screenWidth * 0.72f, this.screenHeight * 0.98f - ballPicture, ballPicture, ballPicture);
		rectBall[2] = new Rect(this.screenWidth * 0.78f, this.screenHeight * 0.98f - ballPicture, ballPicture, ballPicture);
	}
	
	//Wird zur Graphikausgabe aufgerufen
	private void OnGUI() {
		if (isVisible && !this.myCamera.IsCameraInViewMode()) {
			if (!this.bonusLevel) {
				this.ballsPlayed = this.process.GetBallsPlayed();
			} else {
				this.ballsPlayed = this.processBonusLevel.GetBallsPlayed();
			}
			
			for (int i = 1; i <= 3; i++) {
				// Icon i is lit once ballsPlayed reaches i; with two balls played the first two
				// are light and the third dark.
				if (this.ballsPlayed >= i) {
					GUI.DrawTexture(rectBall[i - 1], ballLight);
				} else {
					GUI.DrawTexture(rectBall[i - 1], ballDark);
				}
			}
		}
	}
	
	public void makeVisible(bool value) {
		this.isVisible = value;
	}
	
}
