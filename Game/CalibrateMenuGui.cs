/*
 * Runs the calibration and quality screen. Each GUI pass feeds the accelerometer into a vertical
 * slider, and the player can lock the current tilt as the playing angle, pick a quality level or
 * go back to the main menu. Start scales the shared skin's fonts and style sizes and builds the
 * buttons once; OnGUI then draws and polls them every pass. The results sit in static fields
 * (fwdAngle, bwdAngle, qualityVal), so they outlast the scene change, and InGameGUI reads
 * qualityVal in its own Start.
 */
using UnityEngine;

public class CalibrateMenuGui : MonoBehaviour {
    // Unity's ScriptableObject containing common GUI elements
    public GUISkin skin;
    // Memorized tilt angles for accelerometer control
    public static double fwdAngle = -0.4;
    public static double bwdAngle = -0.5;
    public static bool qualityVal = true;
    
    // Private members
    protected bool startGame;
    protected Vector2 position = new Vector2(0, 200);
    protected Vector2 size = new Vector2(450, 70);
    protected float distance;
    protected AudioSource clickSound;
	protected AudioSource hoverSound;
 
 	protected Button setAngle;
    protected Button backMenu;
    protected Button qualityLow;
    protected Button qualityHigh;
    
	protected float sliderValue = 100;
    protected float nativeHorizontalResolution;
    protected float nativeVerticalResolution;
	protected bool angleLocked;
 
    private void Start () {
		startGame = true;
		Rect scaleRect = resizeGUI(new Rect(1, 1, 1, 1));
		// The base size is written before it is multiplied because the change is made on the skin
		// object itself. Without the reset, running Start again would scale an already scaled
		// value. The 1x1 rect's width is WidthPixels/1280, so on a 1920-wide display 25 becomes
		// (int)37.5 = 37.
		skin.button.fontSize = 25;
		float fontButtonSize = skin.button.fontSize;
		fontButtonSize *= scaleRect.width;
		skin.button.fontSize = (int)fontButtonSize;
		
		nativeHorizontalResolution = Screen.currentResolution.width;
        nativeVerticalResolution = Screen.currentResolution.height;
        position.x = Screen.width / 2 - size.x / 2;
        position.x = 20;
        position.y = Screen.height - 20 - 5*size.y + 3*distance;
        
        // Sources are matched by clip name. A missing name leaves its field null, and if two
        // sources share a name the later one wins.
        AudioSource[] audios = GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
			AudioSource audio = audios[i];
			if (audio.clip.name == "ButtonClick") {
				clickSound = audio;
			}
			if (audio.clip.name == "ButtonOver") {
				hoverSound = audio;
			}
    	}
		
		setAngle = new Button(resizeGUI(new Rect(220, 500, 150, 150)), string.Empty, skin.customStyles[5], clickSound, hoverSound);
		qualityLow = new Button(resizeGUI(new Rect(1000, 300, 200, 200)), "Low", skin.button, clickSound, hoverSound);
		qualityHigh = new Button(resizeGUI(new Rect(750, 300, 200, 200)), "High", skin.button, clickSound, hoverSound);
        backMenu = new Button(resizeGUI(new Rect(720, 520, 500, 80)), "Back to Menu", skin.button, clickSound, hoverSound);
		
		Rect _scaleRect = resizeGUI(new Rect(1, 1, 1, 1));
		// Heights and widths are reset to 54 before scaling for the same reason as the font sizes;
		// scaling uses the 1x1 rect's x, which is the same width factor.
		skin.customStyles[3].fixedWidth = 54;
		skin.customStyles[3].fixedHeight = 54;
		skin.customStyles[2].fixedWidth = 54;
		skin.customStyles[2].fixedHeight = 54;
		// For the 1x1 rect, x equals the width factor. A 54-unit box becomes 81 pixels a side at
		// 1920 wide, and it stays square because both sides use that one factor.
		skin.customStyles[3].fixedWidth *= _scaleRect.x;
		skin.customStyles[3].fixedHeight *= _scaleRect.x;
		skin.customStyles[2].fixedHeight *= _scaleRect.x;
		skin.customStyles[2].fixedWidth *= _scaleRect.x;
		skin.customStyles[4].fontSize = 24;
		fontButtonSize = skin.customStyles[4].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[4].fontSize = (int)fontButtonSize;
		skin.customStyles[6].fontSize = 32;
		fontButtonSize = skin.customStyles[6].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[6].fontSize = (int)fontButtonSize;
	}
    
    /// <summary>
    /// Maps a rect laid out on a 1280x760 design canvas to device pixels. It scales x and width by
    /// WidthPixels/1280 and y and height by HeightPixels/760, each independently. On 1920x1080,
    /// Rect(220, 500, 150, 150) becomes about (330, 710.5, 225, 213.2).
    /// </summary>
    private Rect resizeGUI(Rect _rect) {
		float sx = _rect.width / 1280;
		float rw = sx * DisplayMetricsAndroid.WidthPixels;
		float sy = _rect.height / 760;
		float rh = (sy * DisplayMetricsAndroid.HeightPixels);
		float rx = (_rect.x / 1280) * DisplayMetricsAndroid.WidthPixels;
		float ry = (_rect.y / 760) * DisplayMetricsAndroid.HeightPixels;
		// Now you've got your resize, so adjust the position to match.
		return new Rect(rx, ry, rw, rh);
	}
 
    /// <summary>
    /// This function is called when the API is ready.
    /// </summary>
    /// <param name="success">true if the API loaded correctly.</param>
    private void onAPIReady(bool success) {
        startGame = true;
    }
    
    private void Update() {
    	
    }
    
    /// <summary>
    /// All drawing is scaled by the current screen size over the resolution read in Start. When
    /// those match, the scale is 1 and resizeGUI rects are drawn as computed.
    /// </summary>
    private void OnGUI () {
    	
    	// Set the GUI skin
		GUI.skin = skin;

		// Prepare the Matrix and Zero out the Z
		Vector3 adjust = new Vector3(0, 0, 0);
		
		// Determine the scale
		Vector3 true_scale = new Vector3(Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1);

		// Stuff the matrix
		GUI.matrix = Matrix4x4.TRS(adjust, Quaternion.identity, true_scale);
		
    	GUI.Label(resizeGUI(new Rect(350, 0, 600, 250)), string.Empty, skin.customStyles[0]);
    	
		GUI.Label(resizeGUI(new Rect(120, 150, 350, 180)), "Calibration", "smallTitle");
    	GUI.Label(resizeGUI(new Rect(800, 150, 350, 180)), "Quality", "smallTitle");
    	GUI.Label(resizeGUI(new Rect(100, 250, 400, 260)), "Tilt Device Forward\n Or Backward\n To Set Playing Angle\n Then Press The 'Set' Button", "calMessage");
    	
		if (!angleLocked) {
			// Maps acceleration.y onto 0 to 200 before clamping. A y of -0.4 gives 60, y of 0
			// gives 100, and any positive y is clamped to 100.
			sliderValue = Input.acceleration.y*100 + 100;
		}
		if (sliderValue < 0) {
			sliderValue = 0;
		}
		if (sliderValue > 100) {
			sliderValue = 100;
		}
		
		// The top value is 100 and the bottom is 0. A drag by the player is stored, but until the
		// angle is locked it is overwritten by the accelerometer on the next pass.
		sliderValue = GUI.VerticalSlider(resizeGUI(new Rect(600, 220, 85, 400)), sliderValue, 100, 0, "Slider1", "Slider1Thumb");
		
		setAngle.Over();
		if (setAngle.Click()) {
			setTiltAngle();
		}
		
		qualityLow.Over();
		if (qualityLow.Click()) {
			setLow();
        }
		qualityHigh.Over();
		if (qualityHigh.Click()) {
			setHigh();
        }
		
		backMenu.Over();
		if (backMenu.Click()) {
			Application.LoadLevel("MainMenu");
		}
		
    }
    
    /// <summary>
    /// Quality index 0 is the first entry in the project's list. Setting qualityVal to false makes
    /// InGameGUI.Start run its own setLow.
    /// </summary>
    void setLow() {
		QualitySettings.SetQualityLevel(0);
		qualityVal = false;
	}
	
	void setHigh() {
		QualitySettings.SetQualityLevel(3);
		qualityVal = true;
	}
    
    /// <summary>
    /// Stores a band 0.05 either side of the current tilt, so a reading of -0.45 gives -0.4 and
    /// -0.5. The button is rebuilt with style 7, and angleLocked stops the accelerometer from
    /// driving the slider. Nothing in this class clears angleLocked, so a later press only re-reads
    /// the tilt.
    /// </summary>
    void setTiltAngle() {
		fwdAngle = Input.acceleration.y + 0.05;
		bwdAngle = Input.acceleration.y - 0.05;
		setAngle = new Button(resizeGUI(new Rect(220, 500, 150, 150)), string.Empty, skin.customStyles[7], clickSound, hoverSound);
		angleLocked = true;
	}
}
