/*
 * Draws the in-mission HUD and the mission intro and outro screens, and runs a gradual pause.
 * Start scales the shared skin, loads HUD textures from Resources, lays out rects on the 1280x760
 * design canvas and caches the Mission component tagged "Mission". Update turns the radar and
 * moves Time.timeScale toward 0 or 1 at the rate in pausing, which Escape or P flips once the
 * mission has started. OnGUI draws the HUD while mission.Running, or else a plate with intro or
 * outro text. Whenever timeScale is exactly 0, it also draws quit and restart buttons over either.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
    // Unity's ScriptableObject containing common GUI elements
    public GUISkin skin;
    /// <summary>
    /// Both the HUD and the plate branch of OnGUI require this to be set; when it is null, only the
    /// pause buttons can appear.
    /// </summary>
    public Character character;
    
    // Private members
    protected Texture radarLayer01;
    protected Texture radarLayer02;
    protected Texture radarMark;
    protected Texture objective;
    protected Texture healthBarLayer01;
    protected Texture healthBarLayer02;
    protected Texture bulletActive;
    protected Texture missileActive;
	protected Texture homingMissileActive;
    protected Texture bulletInactive;
    protected Texture missileInactive;
	protected Texture homingMissileInactive;
    protected Texture plate;
    protected Rect healthObjectivesRect;
    protected Rect healthBarRect;
    protected Rect objectiveRect;
    protected Rect passengersRect; // Label displaying remaining passengers inside the helicopter
    protected Rect radarRect;
    /// <summary>
    /// Decreases by radarSpeed degrees per scaled second, so at 100 a full turn takes 3.6 seconds.
    /// </summary>
    protected float radarAngle;
    protected Rect bulletRect;
    protected Rect missileRect;
	protected Rect homingMissileRect;
    protected Rect missileNumberRect; // Label displaying remaining missiles inside the helicopter
	protected Rect homingMissileNumberRect;
    protected Rect soundToggleRect;
    protected float margine = 5f;
    protected float healthBarWidth = 265f;
    protected float radarWidth = 230f;
    protected float radarOffset = 5f;
    protected float radarSpeed = 100f;
    protected float pauseSpeed = -2.0f;
    protected float unpauseSpeed = 2.0f;
    /// <summary>
    /// Holds either pauseSpeed or unpauseSpeed, the only values assigned to it here; the toggle in
    /// Update relies on that when it compares against unpauseSpeed.
    /// </summary>
    protected float pausing;
    protected Rect landTextRect;
    protected Rect plateRect;
    protected Rect missionTitleRect;
    protected Rect missionDescriptionRect;
    protected Button startMission;
    protected Mission mission;
    protected AudioSource clickSound;
	protected AudioSource hoverSound;
	protected float distance;
	protected Button quit;
    protected Button replay;
    protected bool requestInt;
    protected bool intReady;
    protected Vector2 quitPosition = new Vector2(0, 200);
    protected Vector2 replayPosition = new Vector2(0, 200);
    protected Vector2 size = new Vector2(370, 50);
    
    private void Start () {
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
		
    	Rect scaleRect = resizeGUI(new Rect(1, 1, 1, 1));
		// A Low choice on the calibration screen carries over through this static flag, so setLow
		// strips scene objects before play.
		if (!CalibrateMenuGui.qualityVal) {
			setLow();
		}

		// Base sizes are written first and then multiplied by the width factor, so each Start on
		// the shared skin begins from the same numbers. At a factor of 1.5, 38 becomes 57 and 40
		// becomes 60.
		skin.customStyles[4].fontSize = 38;
		skin.customStyles[8].fontSize = 40;
		skin.customStyles[6].fontSize = 28;
		skin.customStyles[7].fontSize = 24;
		skin.customStyles[5].fontSize = 40;
		skin.button.fontSize = 25;
		skin.label.fontSize = 40;
		
		float fontButtonSize = skin.customStyles[8].fontSize;
		float labelFont = skin.label.fontSize;
		fontButtonSize *= scaleRect.width;
		labelFont *= scaleRect.width;
		skin.customStyles[8].fontSize = (int)fontButtonSize;
		skin.label.fontSize = (int)labelFont;
		
		fontButtonSize = skin.customStyles[4].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[4].fontSize = (int)fontButtonSize;
		fontButtonSize = skin.customStyles[6].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[6].fontSize = (int)fontButtonSize;
		fontButtonSize = skin.customStyles[7].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[7].fontSize = (int)fontButtonSize;
		fontButtonSize = skin.customStyles[5].fontSize;
		fontButtonSize *= scaleRect.width;
		skin.customStyles[5].fontSize = (int)fontButtonSize;
		fontButtonSize = skin.button.fontSize;
		fontButtonSize *= scaleRect.width;
		skin.button.fontSize = (int)fontButtonSize;
		

        radarLayer01 = (Texture)Resources.Load("GUI/Radar/RadarLayer01", typeof(Texture));
        radarLayer02 = (Texture)Resources.Load("GUI/Radar/RadarLayer02", typeof(Texture));
        radarMark = (Texture)Resources.Load("GUI/Radar/Mark", typeof(Texture));
        objective = (Texture)Resources.Load("GUI/Radar/Crosshairs", typeof(Texture));
        healthBarLayer01 = (Texture)Resources.Load("GUI/HealthBar/HealthBarLayer01", typeof(Texture));
        healthBarLayer02 = (Texture)Resources.Load("GUI/HealthBar/HealthBarLayer02", typeof(Texture));
        bulletActive = (Texture)Resources.Load("GUI/Weapons/BulletActive", typeof(Texture));
	    missileActive = (Texture)Resources.Load("GUI/Weapons/MissileActive", typeof(Texture));
		homingMissileActive = (Texture)Resources.Load("GUI/Weapons/HomingMissileActive", typeof(Texture));
	    bulletInactive = (Texture)Resources.Load("GUI/Weapons/BulletInactive", typeof(Texture));
	    missileInactive = (Texture)Resources.Load("GUI/Weapons/MissileInactive", typeof(Texture));
		homingMissileInactive = (Texture)Resources.Load("GUI/Weapons/HomingMissileInactive", typeof(Texture));
        plate = (Texture)Resources.Load("GUI/Plate", typeof(Texture));
        
        healthObjectivesRect = resizeGUI(new Rect(margine, margine, 280, 73));
        // Kept in design units, not resized here, because OnGUI rescales it every pass after
        // multiplying its width by character.Life.
        healthBarRect = new Rect(margine + 2f, margine + 53f, healthBarWidth, 16f);
        objectiveRect = resizeGUI(new Rect(320, margine + 6f, 700, 87));
        // Offset from the already scaled objectiveRect, so the -70 and -15 shifts and the 30x30
        // size are screen pixels, not design units; the missile count rects below work the same
        // way.
        passengersRect = new Rect(objectiveRect.x - 70, margine - 15, 30, 30);
	    landTextRect = resizeGUI(new Rect(480, 152, 370, 100));
        bulletRect = resizeGUI(new Rect(0, 90, 342, 80));
        missileRect = resizeGUI(new Rect(0, 172, 342, 80));
		homingMissileRect = resizeGUI(new Rect(0, 254, 342, 80));
        missileNumberRect = new Rect(missileRect.x + missileRect.width - 22f, missileRect.y - 13f, 30, 30);
		homingMissileNumberRect = new Rect(homingMissileRect.x + homingMissileRect.width - 22f, homingMissileRect.y - 13f, 30, 30);
	    // Placed 1040 design units from the left (1280 - 230 - 5 - 5). Width and height scale
	    // separately, so on 1920x1080 the radar is 345 by about 326.8 pixels.
	    radarRect = resizeGUI(new Rect(1280 - radarWidth - margine - 5, margine, radarWidth, radarWidth));

        soundToggleRect = resizeGUI(new Rect(1235, 0, 45, 45));

	    plateRect = resizeGUI(new Rect(120 , 75, 1050, 650));
	    missionTitleRect = resizeGUI(new Rect(120 , 75, 1050, 120));
	    missionDescriptionRect = resizeGUI(new Rect(120 , 145, 1050, 600));
	    
	    // Button to start mission
        startMission = new Button(resizeGUI(new Rect(420, 540, 450, 60)), "START MISSION", skin.button, clickSound, hoverSound);
	    // Starting at the unpause rate keeps timeScale held at 1 until the first toggle.
	    pausing = unpauseSpeed;

        // Reference to mission controller which keeps track of many useful mission parameters
        mission = GameObject.FindGameObjectWithTag("Mission").GetComponent<Mission>();
	    
	    quitPosition.x = 220;
		quitPosition.y = 550;
		replayPosition.x  = 670;
		replayPosition.y  = 550;
		
		audios = GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
			AudioSource audio = audios[i];
			if (audio.clip.name == "ButtonClick") {
				clickSound = audio;
			}
			if (audio.clip.name == "ButtonOver") {
				hoverSound = audio;
			}
    	}
        quit = new Button(resizeGUI(new Rect(quitPosition.x, quitPosition.y, size.x, size.y)), "QUIT", skin.button, clickSound, hoverSound);
        replay = new Button(resizeGUI(new Rect(replayPosition.x, replayPosition.y, size.x, size.y)), "RESTART MISSION", skin.button, clickSound, hoverSound);
	    
	    
    }
    
    /// <summary>
    /// Runs from Start only when the calibration screen chose Low. It destroys the object named
    /// Blob Shadow Projector, then every GameObject whose layer is 17.
    /// </summary>
    void setLow() {
        GameObject blobShadowProjector = GameObject.Find("Blob Shadow Projector");
        if (blobShadowProjector) {
			DestroyImmediate(blobShadowProjector);
		}
        object[] drawing = FindObjectsOfType(typeof(GameObject));
        for (int i = 0; i < drawing.Length; i++) {
			if (((GameObject)drawing[i]).layer == 17) {
				DestroyImmediate((GameObject)drawing[i]);
			}
        }
	}
    
    /// <summary>
    /// The radar uses Time.deltaTime, which follows timeScale, so it stops turning while paused.
    /// The ramp uses fixedDeltaTime, which timeScale does not scale; with deltaTime the step would
    /// be 0 at timeScale 0, and resuming could never start. With a fixedDeltaTime of 0.02, each
    /// frame moves timeScale by 0.04, so a full pause or resume takes 25 frames.
    /// </summary>
    private void Update() {
        // Update the radar mark's angle depending on the rotation of the global axis
	    radarAngle -= Time.deltaTime * radarSpeed;

        // Update the time scale progressively (for pausing feature)
        Time.timeScale += pausing * Time.fixedDeltaTime;
    	// Time scale can't reach 0 or 1 in one frame otherwise the change is too abrupt
    	if (Time.timeScale < 0.0f) {
			  // The clamp to exactly 0 matters because OnGUI shows the quit and restart buttons
			  // only when timeScale equals 0.0f.
			  Time.timeScale = 0.0f;
	    }
        if (Time.timeScale > 1.0f) {
			  Time.timeScale = 1.0f;
		}
	
        // Listen for physical back button/Escape key press event to start the game pausing monitoring
    	if (mission.Started && !mission.FadingIn && !mission.FadingOut) {
    		// On Android the back button arrives as Escape; a press held for several frames toggles
    		// once, on the frame it goes down.
    		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || (Input.GetKeyDown(KeyCode.Escape) && (Application.platform == RuntimePlatform.Android))) {
			    // Flips between the two rates; a press mid-ramp reverses from wherever timeScale
			    // currently is.
			    pausing = (pausing == unpauseSpeed) ? pauseSpeed : unpauseSpeed;
		    }
    	}
    }
    
    Rect resizeGUI(Rect _rect) {
		float sx = _rect.width / 1280;
		float rw = sx * DisplayMetricsAndroid.WidthPixels;
		float sy = _rect.height / 760;
		float rh = (sy * DisplayMetricsAndroid.HeightPixels);
		float rx = (_rect.x / 1280) * DisplayMetricsAndroid.WidthPixels;
		float ry = (_rect.y / 760) * DisplayMetricsAndroid.HeightPixels;
		// Now you've got your resize, so adjust the position to match.
		return new Rect(rx, ry, rw, rh);
	}
    
    private void OnGUI() {

        // Draw Radar Closed-Loop animation controlling the radar's angle depending on the global rotation value
    	if (character && mission.Running) {
    		// RotateAroundPivot multiplies into GUI.matrix, so the second call with the opposite
    		// angle undoes it, and only the base layer is drawn rotated.
    		GUIUtility.RotateAroundPivot(-radarAngle, radarRect.center);
	    	GUI.DrawTexture(radarRect, radarLayer01);
		    GUIUtility.RotateAroundPivot(radarAngle, radarRect.center);
		  
		    // Mark representing character flying the helicopter
		    Vector2 pivot = new Vector2(character.gameObject.transform.position.x, character.gameObject.transform.position.z);

		    // List of enemies (could be used to describe also obstacles)
		    foreach (GameObject enemy in character.gameObject.GetComponent<HelicopterController>().Enemies) {
			    Vector2 marker = new Vector2(enemy.transform.position.x, enemy.transform.position.z);

			    // Distance of the enemy from the pilot
			    float distance = Vector2.Distance(marker, pivot);
			    // Enemies at or beyond ALERT_RANGE are skipped, so every drawn mark falls inside
			    // the radar.
			    if (distance < Globals.ALERT_RANGE) {

				    // Calculate the position to represent the enemy in the radar with appropriate correction
				    Vector2 dir = new Vector2(pivot.x - marker.x, marker.y - pivot.y);
				    // dir points from the enemy toward the player in x, with z flipped, and is
				    // rotated by phi, the yaw in radians minus a quarter turn. With yaw 90
				    // degrees, phi is 0, and an enemy lying along +x gives dirRoto (0, -1), which
				    // is up on screen. The radar's top therefore shows the way the character's
				    // transform faces.
				    dir.Normalize();
				    float phi = character.gameObject.transform.eulerAngles.y * Mathf.Deg2Rad - Mathf.PI / 2;
				    Vector2 dirRoto = new Vector2(dir.x * Mathf.Sin(phi) - dir.y * Mathf.Cos(phi), dir.x * Mathf.Cos(phi) + dir.y * Mathf.Sin(phi));
				    // The unit direction is stretched to the radar radius minus 2 pixels, with the
				    // width used for both axes.
				    dirRoto *= ((radarRect.width / 2) - 2);

				    // Set the the marker position as appropriate
				    float xCorrection = dirRoto.x * (distance / Globals.ALERT_RANGE);
				    // Scaling by distance over ALERT_RANGE puts an enemy at half the range halfway
				    // from the centre to the rim; the mark itself is an unscaled 8x8 pixel square.
				    float yCorrection = dirRoto.y * (distance / Globals.ALERT_RANGE);
				    float x = xCorrection + radarRect.x + radarRect.width / 2f;
				    float y = yCorrection + radarRect.y + radarRect.height / 2f;
				    // Draw the mark
				    GUI.DrawTexture(new Rect(x - 2, y - 2, 8, 8), radarMark);
			    }
		    }
		  
		    // Draw the marker identifying the direction of interest (usually objective)
		    Vector2 objective = GameObject.FindGameObjectWithTag("Mission").GetComponent<Mission>().ObjectivePosition;
		    // Distance of the objective from the helicopter
		    float distanceTarget = Vector2.Distance(objective, pivot);
		    // See previous comments
		    Vector2 dirTarget = new Vector2(pivot.x - objective.x, objective.y - pivot.y);
		    // The objective uses the same projection, but its distance is capped at ALERT_RANGE,
		    // so it is always drawn and sits on the rim when farther away.
		    dirTarget.Normalize();
		    float phiTarget = character.gameObject
				    .transform.eulerAngles.y * Mathf.Deg2Rad - Mathf.PI / 2;
		    Vector2 dirRotoTarget = new Vector2(dirTarget.x * Mathf.Sin(phiTarget) - dirTarget.y* Mathf.Cos(phiTarget), dirTarget.x * Mathf.Cos(phiTarget) + dirTarget.y * Mathf.Sin(phiTarget));
		    dirRotoTarget *= ((radarRect.width / 2) - 2);
		    float xCorrectionTarget = dirRotoTarget.x * (Mathf.Min(distanceTarget, Globals.ALERT_RANGE) / Globals.ALERT_RANGE);
		    float yCorrectionTarget = dirRotoTarget.y * (Mathf.Min(distanceTarget, Globals.ALERT_RANGE) / Globals.ALERT_RANGE);
		    float xTarget = xCorrectionTarget + radarRect.x + radarRect.width / 2f;
		    float yTarget = yCorrectionTarget + radarRect.y + radarRect.height / 2f;
            // Manual correction for alignment
            float xArtificial = xTarget - ((xTarget - radarRect.center.x) / radarRect.width) * 10.0f;
            // Pulls the point toward the centre by 10 pixels times its offset over the radar size.
            // A point 170 pixels right of centre on a 345-wide radar moves about 4.9 pixels
            // inward.
            float yArtificial = yTarget - ((yTarget - radarRect.center.y) / radarRect.height) * 10.0f;
            GUI.DrawTexture(new Rect(xArtificial - 5, yArtificial - 5, 20, 20), this.objective);
            // Drawn after the marks, so this layer lies over them.
            GUI.DrawTexture(radarRect, radarLayer02);
		    // Sound toggler
		    if (GUI.Button(soundToggleRect, string.Empty, skin.customStyles[Globals.getMute() ? 1 : 0])) {
			    // Style 1 shows while muted and style 0 otherwise; each click flips the global
			    // flag.
			    Globals.setMute(Globals.getMute() ? false : true);
		    }
		  
		    // Draw components of the HUD already set-up
		    // Health bar
		    GUI.DrawTexture(healthObjectivesRect, healthBarLayer01);
		    // The design-unit width is multiplied by Life before resizeGUI runs. A Life of 0.5
		    // gives 132.5 design units, or 198.75 pixels at 1920 wide.
		    GUI.DrawTexture(resizeGUI(new Rect(healthBarRect.x, healthBarRect.y, healthBarWidth * character.Life, healthBarRect.height)), healthBarLayer02);
		    
		    // Current objective in text form
		    if (mission.ThisMission != "Mission05") {
			    // Only the mission named Mission05 draws its objective with style 8; every other
			    // mission uses the label style.
			    GUI.Label(objectiveRect , mission.Objective, skin.label);
		    } else {
			    GUI.Label(objectiveRect , mission.Objective, skin.customStyles[8]);
		    }
		    
		    // Number of passengers in text form
		    GUI.Label(passengersRect, character.gameObject.GetComponent<HelicopterController>().NumberOfPassengers.ToString(), skin.customStyles[6]);
		    
		    // Weapons Panel
		    switch (character.gameObject.GetComponent<HelicopterController>().Weapon) {
			    // Values 0, 1 and 2 each light one icon and dim the other two; any other value
			    // draws none of the three.
			    case 0:
				    GUI.DrawTexture(bulletRect, bulletActive);
				    GUI.DrawTexture(missileRect, missileInactive);
				    GUI.DrawTexture(homingMissileRect, homingMissileInactive);
			        break;
			    case 1:
				    GUI.DrawTexture(bulletRect, bulletInactive);
				    GUI.DrawTexture(missileRect, missileActive);
				    GUI.DrawTexture(homingMissileRect, homingMissileInactive);
			        break;
			    case 2:
				    GUI.DrawTexture(bulletRect, bulletInactive);
				    GUI.DrawTexture(missileRect, missileInactive);
				    GUI.DrawTexture(homingMissileRect, homingMissileActive);
			        break;
		    }
		    // Number of missiles in text form
		    GUI.Label(missileNumberRect, character.gameObject.GetComponent<HelicopterController>().NumOfMissiles.ToString(), skin.customStyles[6]);
		    GUI.Label(homingMissileNumberRect, character.gameObject.GetComponent<HelicopterController>().NumOfHomingMissiles.ToString(), skin.customStyles[6]);
		  
		    // Current instruction to land on the correct helipad (actually can invite user to press back button to see replay
		    // options once the player ran out of fuel)
		    GUI.Label(landTextRect, character.gameObject.GetComponent<HelicopterController>().HelipadInstruction, skin.customStyles[7]);
	    } else if (!mission.FadingIn && !mission.FadingOut  && character) {

            // Plate
            GUI.DrawTexture(plateRect, plate);

            // Draw the intro screen
            if (!mission.Started) {
                // Not Started means the intro. The start button sets mission.Started, which also
                // enables the pause toggle in Update.
                GUI.Label(missionTitleRect, mission.IntroTitle, skin.customStyles[4]);
                GUI.Label(missionDescriptionRect, mission.IntroDescription, skin.customStyles[5]);
                startMission.Over();
                if (startMission.Click()) {
                    mission.Started = true;
                }
            } else {
                // Started but not Running shows the outro text on the same plate.
                GUI.Label(missionTitleRect, mission.OutroTitle, skin.customStyles[4]);
				GUI.Label(missionDescriptionRect, mission.OutroDescription, skin.customStyles[5]);
            }
        }
        
        // Replay options handling (takes over when the game is paused by the player or when he/she ran out of fuel)
    	if (Time.timeScale == 0.0f) {
			
			// Reached only after the ramp settles at exactly 0, and drawn over whichever branch
			// ran above. The text shares landTextRect with the helipad instruction.
			GUI.Label(landTextRect, "Press 'Back' again to continue", skin.customStyles[7]);
			quit.Over();
			if (quit.Click()) {
				Application.Quit();
			}
			
			replay.Over();
			if (replay.Click()) {
				Application.LoadLevel(mission.ThisMission);
			}
		}
    }
}
