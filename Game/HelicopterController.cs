/*
 * Flies, lands and arms a player helicopter from touch, tilt and keyboard input, one frame at a
 * time. Start caches child parts, the on-screen buttons, every Helipad-tagged object, the Mission
 * and the two audio sources. OnGUI tracks which touches hold the strafe and target-switch buttons
 * and sets q, e, tSwitch and butPressed. Update turns those flags and the device tilt into
 * w/s/a/d, runs the landing and takeoff sequence, eases speed and tilt, keeps the position inside
 * the mission boundaries, picks a target and fires the selected weapon. The enemies list is only
 * read here and is supplied through the Enemies property.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The script contains both the movement functions (horizontal and vertical
/// movement) and firing functions (aiming and shooting).
/// </summary>
public class HelicopterController : MonoBehaviour
{
	#region Class fields

	/// <summary>
	/// Forward speed is x and sideways speed is y. Each frame Ease moves each one toward its limit
	/// by acceleration times delta time, or toward 0 by deceleration times delta time. For example,
	/// at 60 fps with w held, movement.x rises by 40/60 ≈ 0.67 a frame and reaches 150 after 3.75
	/// s.
	/// </summary>
	protected Vector2 movement = new Vector2 (0.0f, 0.0f);
	protected Vector2 movementAcceleration = new Vector2 (40.0f, 20.0f);
	protected Vector2 movementDeceleration = new Vector2 (100.0f, 40.0f);
	protected Vector2 movementLimit = new Vector2 (150.0f, 150.0f);
	/// <summary>
	/// Euler angles written to the transform every frame: x is pitch, y is yaw and z is roll. Pitch
	/// and roll are eased within the limits below, while yaw keeps accumulating as the helicopter
	/// turns.
	/// </summary>
	protected Vector3 rotation = new Vector3 (0.0f, 0.0f, 0.0f);
	protected Vector3 rotationAcceleration = new Vector3 (50.0f, 50.0f, 20.0f);
	protected Vector3 rotationDeceleration = new Vector3 (30.0f, 50.0f, 30.0f);
	protected Vector3 rotationLimit = new Vector3 (20.0f, 0.0f, 20.0f);

	/// <summary>
	/// Rates in radians per second at which the phases heightOffset and angleOffset advance. The
	/// sine of each phase, scaled by its amplitude, gives the bob and rock applied each frame.
	/// </summary>
	protected float heightFrequency = 2.5132742f;	/// Oscillating movement
	protected float heightAmplitude = 0.01f;		/// Oscillating amplitude
	protected float angleFrequency = 0.7853982f;	/// Rocking movement
	protected float angleAmplitude = 2.0f;			/// Rocking amplitude

	/// <summary>
	/// Per-frame control flags: w and s tilt forward and back, a and d turn, q and e strafe (set
	/// from the touch buttons), and leftMouseButton fires.
	/// </summary>
	protected bool w;
	protected bool s;
	protected bool a;
	protected bool d;
	protected bool q;
	protected bool e;
	protected bool leftMouseButton;

	/// <summary>
	/// The shot interval is 1 divided by the rate, so 15 bullets per second gives about 0.0667 s
	/// between bullets and 2 missiles per second gives 0.5 s.
	/// </summary>
	protected float bulletsPerSecond = 15.0f;
	protected float missilesPerSecond = 2.0f;
	protected float homingMissilesPerSecond = 2.0f;

	/// <summary>
	/// Random spread in degrees, applied as ±fireAngle to the pitch and yaw of each projectile.
	/// </summary>
	protected float fireAngle = 2.0f;

	/// <summary>
	/// heightOffset and angleOffset are the sine phases. fireTime accumulates time toward the next
	/// shot and keeps any leftover after each shot.
	/// </summary>
	protected float heightOffset;
	protected float angleOffset;
	protected float fireTime;

	/// <summary>
	/// Toggled before every shot, so shots alternate between the left and right gun or launcher.
	/// </summary>
	protected bool weaponLeft = true;

	protected GameObject body;			/// Object for rotation
	protected GameObject mainRotor;		/// Object for rotation
	protected GameObject tailRotor;		/// Object for rotation

	protected GameObject leftMachineGun;
	protected GameObject rightMachineGun;
	protected GameObject defaultTarget;
	public GameObject bulletResource;

	protected GameObject leftMissileLauncher;
	protected GameObject rightMissileLauncher;
	public GameObject missileResource;

	protected GameObject leftHomingMissileLauncher;
	protected GameObject rightHomingMissileLauncher;
	public GameObject homingMissileResource;

	/// <summary>
	/// Setting these through NumOfMissiles or NumOfHomingMissiles caps them at 20 and 8. Writing
	/// the public fields directly has no cap, and firing lowers them by 1 a shot.
	/// </summary>
	public float numOfMissiles;
	public float numOfHomingMissiles;

	protected List<GameObject> enemies = new List<GameObject>();
	/// <summary>
	/// 0 is the machine gun, 1 the missile and 2 the homing missile. The switch in Update handles
	/// each of these values.
	/// </summary>
	protected int weapon = 0;
	protected GameObject target;

	/// <summary>
	/// Cruise height, recorded in Start after the height is set to Globals.HELICOPTER_Y. Takeoff
	/// climbs back to it, and the landing lerp scales by it.
	/// </summary>
	protected float yPosition;
	protected List<GameObject> helipads = new List<GameObject>();
	/// <summary>
	/// helipadControl stays true for the whole landing visit, land while descending and takeoff
	/// while climbing. helipadIndex holds the chosen pad and is -1 until a landing starts.
	/// </summary>
	protected bool helipadControl = false;
	protected int helipadRange = 70;
	protected bool land = false;
	protected bool takeoff = false;
	protected bool anim = false;
	protected int helipadIndex = -1;
	protected int numberOfPassengers = 0;

	/********mobile controls*****************/
	protected Mission mission = null;

	/// <summary>
	/// Rectangles in GUI coordinates with the origin at the top left. Update flips the mouse y
	/// before testing them.
	/// </summary>
	protected Rect bulletRect;
	protected Rect missileRect;
	protected Rect homingMissileRect;

	//gui scaling
	protected Rect landTextRect;
	
	//engine and background sounds
	protected AudioSource helicopterEngine;
	protected AudioSource backgroundWar;

	/// <summary>
	/// Touch buttons drawn as GUITextures. Their screen rectangles are hit-tested against touch
	/// positions in OnGUI.
	/// </summary>
	protected GameObject myStrafeL;
	protected GameObject myStrafeR;
	protected GameObject myTargetSwitch;

	//target switch button
	protected bool tSwitch = false;

	//fwd and bwd
	public float fwd = -0.4f;
	public float bwd = -0.5f;

	//help with multitouch
	protected int whichStrafe1 = -1;
	protected int whichStrafe2 = -1;
	protected int whichSwitch = -1;
	// OnGUI runs once for each GUI event; the touches are read on the first run of each frame.
	protected int touchFrame = -1;

	/// <summary>
	/// Count of buttons currently held, recounted at the end of each OnGUI call and used by Update
	/// to decide freeTouch.
	/// </summary>
	protected int butPressed;

	//target switch delay
	protected bool switchEnabled = false;

	#endregion

	
	#region Methods
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// Allows the first target-switch press; a switch turns this off until the switch touch
		// ends in OnGUI.
		switchEnabled = true;

		myStrafeL = GameObject.Find ("strafeLeft");
		myStrafeR = GameObject.Find ("strafeRight");
		myTargetSwitch = GameObject.Find ("TargetSwitch");

		myTargetSwitch.guiTexture.enabled = false;
		myStrafeL.guiTexture.enabled = false;
		myStrafeR.guiTexture.enabled = false;
		
		// Position and scale are zeroed so the on-screen placement comes only from pixelInset.
		myTargetSwitch.transform.position = new Vector3 (0, 0, 0);
		myTargetSwitch.transform.localScale = new Vector3 (0, 0, 0);

		// Portrait orientation keeps 300 and landscape uses Screen.height - 300. Any other
		// orientation, such as face up, also keeps 300.
		int ytarget = 300;

		if (Input.deviceOrientation == DeviceOrientation.Portrait) {
			ytarget = 300;
		}
		
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight || Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			ytarget = Screen.height - 300;
		}

		// Design-space rectangles go through resizeGUI so the buttons scale with the device's
		// pixel size.
		myTargetSwitch.guiTexture.pixelInset = resizeGUI (new Rect (100, ytarget, 118, 104));

		myStrafeL.transform.position = new Vector3 (0, 0, 0);		
		myStrafeL.transform.localScale = new Vector3 (0, 0, 0);
		
		myStrafeR.transform.position = new Vector3 (0, 0, 0);		
		myStrafeR.transform.localScale = new Vector3 (0, 0, 0);
		
		myStrafeL.guiTexture.pixelInset = resizeGUI (new Rect (50, 100, 177, 156));
		myStrafeR.guiTexture.pixelInset = resizeGUI (new Rect (1050, 100, 177, 156));

		// Starting from the current orientation keeps the first eulerAngles write in Update from
		// snapping the helicopter to zero.
		rotation = this.transform.eulerAngles;
		this.transform.position = new Vector3 (
			this.transform.position.x,
			Globals.HELICOPTER_Y,
			this.transform.position.z);
			
		// Each of these children must exist; if one is missing, reading .gameObject throws and the
		// rest of Start does not run.
		body = transform.FindChild ("Body").gameObject;
		mainRotor = transform.FindChild ("MainRotor").gameObject;
		tailRotor = transform.FindChild ("TailRotor").gameObject;

		leftMachineGun = transform.FindChild ("LeftMachineGun").gameObject;
		rightMachineGun = transform.FindChild ("RightMachineGun").gameObject;
		defaultTarget = transform.FindChild ("DefaultTarget").gameObject;

		leftMissileLauncher = transform.FindChild ("LeftMissileLauncher").gameObject;
		rightMissileLauncher = transform.FindChild ("RightMissileLauncher").gameObject;

		leftHomingMissileLauncher = transform.FindChild ("LeftHomingMissileLauncher").gameObject;
		rightHomingMissileLauncher = transform.FindChild ("RightHomingMissileLauncher").gameObject;

		// Helipads are collected once, so a Helipad-tagged object created after Start is never
		// considered.
		GameObject[] _helipads = GameObject.FindGameObjectsWithTag ("Helipad");

		foreach (GameObject _helipad in _helipads) {
			helipads.Add (_helipad);
		}
		
		yPosition = this.transform.position.y;
		// Requires an object tagged Mission with a Mission component; Update reads its state and
		// Boundaries every frame.
		mission = GameObject.FindGameObjectWithTag ("Mission").GetComponent <Mission> ();
		
		AudioSource[] m_Components = GetComponents <AudioSource> ();
		
		// A source whose clip is named HelicopterEngine becomes the engine. Any other source
		// becomes backgroundWar, so when there are several the last one wins.
		foreach (AudioSource _component in m_Components) {
			if (_component.clip.name == "HelicopterEngine") {
				helicopterEngine = _component;
			} else {
				backgroundWar = _component;
				
			}
		} 
		
		// The three weapon buttons stack 82 design units apart, each 80 tall, starting at y 90 in
		// the 1280x760 layout.
		bulletRect = resizeGUI (new Rect (0, 90, 342, 80));
		missileRect = resizeGUI (new Rect (0, 90 + 82, 342, 80));
		homingMissileRect = resizeGUI (new Rect (0, 90 + 82 + 82, 342, 80));
				
		// Unlike the buttons, the landing prompt rectangle is not scaled; it is 370 pixels wide
		// and centred horizontally.
		landTextRect = new Rect (Screen.width / 2 - 185, 132, 370, 100);

	}

	/// <summary>
	/// Maps a rectangle from a 1280x760 design layout to device pixels by scaling x and width by
	/// WidthPixels/1280 and y and height by HeightPixels/760. For example, Rect(100, 300, 118, 104)
	/// on a 1920x1080 display becomes left 150, top ≈ 426.3, width 177 and height ≈ 147.8.
	/// </summary>
	Rect resizeGUI (Rect _rect)
	{
		float x = _rect.width / 1280;
		float _fwidth = x * DisplayMetricsAndroid.WidthPixels;
		
		float y = _rect.height / 760;
		float _fheight = y * DisplayMetricsAndroid.HeightPixels;
		
		float _fleft = (_rect.x / 1280) * DisplayMetricsAndroid.WidthPixels;
		float _ftop = (_rect.y / 760) * DisplayMetricsAndroid.HeightPixels;
		
		return new Rect (_fleft, _ftop, _fwidth, _fheight);
	}

	void OnGUI ()
	{
			
		// Each button remembers the index of the touch that pressed it. When an earlier touch
		// ends, the later indices shift down by one, so the stored indices are decremented to keep
		// pointing at the same finger. The touches are walked from the last, so an index is
		// decremented only after its own touch has been read this frame.
		for (int i = Input.touchCount - 1; i >= 0 && touchFrame != Time.frameCount; --i) {
			
			// Only touches that begin or end change button state; moving or stationary touches
			// keep their assignment.
			Touch touch = Input.GetTouch (i);
			
			// A new touch is tested against strafe left, then strafe right, then the switch, and
			// claims at most one of them.
			if (touch.phase == TouchPhase.Began) {
				
				if (myStrafeL.guiTexture.GetScreenRect ().Contains (touch.position)) {					
					q = true;
					whichStrafe1 = i;
					continue;
				}
				if (myStrafeR.guiTexture.GetScreenRect ().Contains (touch.position)) {					
					e = true;
					whichStrafe2 = i;
					continue;
				}
				if (myTargetSwitch.guiTexture.GetScreenRect ().Contains (touch.position)) {
					tSwitch = true;
					whichSwitch = i;
					continue;
				}
				
			}
			
			if (touch.phase == TouchPhase.Ended) {
				if (whichStrafe1 == i) {
					q = false;
					whichStrafe1 = -1;
					// Only indices above the ended touch shift; a lower one or -1 (free) is never
					// changed. One button holds a touch, so the else keeps a shifted index from
					// being taken for the ended touch too.
					if (whichStrafe2 > i) {
						whichStrafe2--;
					}

					if (whichSwitch > i) {
						whichSwitch--;
					}
				} else if (whichStrafe2 == i) {
					e = false;
					whichStrafe2 = -1;
					if (whichStrafe1 > i) {
						whichStrafe1--;
					}
					if (whichSwitch > i) {
						whichSwitch--;
					}
				} else if (whichSwitch == i) {
					switchEnabled = true;
					tSwitch = false;					
					whichSwitch = -1;
					if (whichStrafe2 > i) {
						whichStrafe2--;
					}
					if (whichStrafe1 > i) {
						whichStrafe1--;
					}
				}
			}
		}
		// Set after the loop so any later OnGUI call in the same frame skips the touch loop.
		touchFrame = Time.frameCount;
		
		// With no touch on screen, every assignment is cleared, which also recovers from an end
		// phase that was never seen.
		if (Input.touchCount == 0) {
			q = false;
			e = false;
			whichSwitch = -1;
			whichStrafe1 = -1;
			whichStrafe2 = -1;
		}

		butPressed = 0;
		if (whichSwitch > -1) {
			butPressed++;
		}
		if (whichStrafe1 > -1) {
			butPressed++;
		}
		if (whichStrafe2 > -1) {
			butPressed++;
		}
	}

	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Nothing happens until the mission has started; while it is not running, the touch
		// buttons are hidden.
		if (mission.Started) {
			if (mission.Running) {
				myStrafeL.guiTexture.enabled = true;
				myStrafeR.guiTexture.enabled = true;
				myTargetSwitch.guiTexture.enabled = true;
			} else {
				myStrafeL.guiTexture.enabled = false;
				myStrafeR.guiTexture.enabled = false;
				myTargetSwitch.guiTexture.enabled = false;
			}

			#region control detection
			// In portrait, forward is acceleration.x above -0.3 and back is below -0.7. For
			// example, x = -0.5 sets neither and x = -0.8 sets only s. Roll on y beyond ±0.2 sets
			// a or d.
			if (Input.deviceOrientation == DeviceOrientation.Portrait) {
				if (Input.GetKeyDown (KeyCode.W) || (Input.acceleration.x > -0.3f)) {
					w = true;
				} else if (Input.GetKeyUp (KeyCode.W) || (Input.acceleration.x <= -0.3f)) {
					w = false;
				}

				if (Input.GetKeyDown (KeyCode.S) || (Input.acceleration.x < -0.7f)) {
					s = true;
				} else if (Input.GetKeyUp (KeyCode.S) || (Input.acceleration.x >= -0.7f)) {
					s = false;
				}
				if (Input.GetKeyDown (KeyCode.A) || Input.acceleration.y > 0.2f) {
					a = true;
				} else if (Input.GetKeyUp (KeyCode.A) || Input.acceleration.y <= 0.2f) {
					a = false;
				}
				if (Input.GetKeyDown (KeyCode.D) || Input.acceleration.y < -0.2f) {
					d = true;
				} else if (Input.GetKeyUp (KeyCode.D) || Input.acceleration.y >= -0.2f) {
					d = false;
				}

			} else {
				// In landscape, pitch is read from acceleration.y against the calibrated fwdAngle
				// and bwdAngle. For turning, x = 0.1 sets d, x = -0.1 sets a, and any x strictly
				// between -0.05 and 0.05 clears both.
				if (Input.GetKeyDown (KeyCode.W) || (Input.acceleration.y > CalibrateMenuGui.fwdAngle)) {
					w = true;
				} else if (Input.GetKeyUp (KeyCode.W) || (Input.acceleration.y <= CalibrateMenuGui.fwdAngle)) {
					w = false;
				}
				if (Input.GetKeyDown (KeyCode.S) || (Input.acceleration.y < CalibrateMenuGui.bwdAngle)) {
					s = true;
				} else if (Input.GetKeyUp (KeyCode.S) || (Input.acceleration.y >= CalibrateMenuGui.bwdAngle)) {
					s = false;
				}
				if (Input.GetKeyDown (KeyCode.D) || Input.acceleration.x < 0.05f) {
					d = false;
				} else if (Input.GetKeyUp (KeyCode.D) || Input.acceleration.x >= 0.05f) {
					d = true;
				}
				if (Input.GetKeyDown (KeyCode.A) || Input.acceleration.x > -0.05f) {
					a = false;
				} else if (Input.GetKeyUp (KeyCode.A) || Input.acceleration.x <= -0.05f) {
					a = true;
				}
			}
		
			// freeTouch is false when every touch on screen is one of the button touches. A strafe
			// or switch press then never also fires or changes the weapon.
			bool freeTouch = true;
			if (Input.touchCount == 1 && butPressed > 0) {
				freeTouch = false;
			}
			if (Input.touchCount == 2 && butPressed > 1) {
				freeTouch = false;
			}


			
			// A press on a weapon button selects that weapon and presets fireTime to one full
			// interval, so the first firing frame after a switch shoots at once. A press anywhere
			// else holds the trigger.
			if (Input.GetMouseButton (0) && freeTouch) {			
				if (bulletRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					weapon = 0;
					fireTime = 1.0f / bulletsPerSecond;
				} else if (missileRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					weapon = 1;
					fireTime = 1.0f / missilesPerSecond;
				} else if (homingMissileRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					weapon = 2;
					fireTime = 1.0f / homingMissilesPerSecond;
				} else {
					leftMouseButton = true;
				}
			} else {
				leftMouseButton = false;
			}
			
			// Landing takes a press on the prompt and CanLand, which already requires no enemies, a
			// nearby helipad that matches the passenger state, and no landing in progress. The first
			// helipad found in range becomes the landing target.
			if (Input.GetMouseButton (0) && landTextRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && CanLand == true) {
				// The collider stays off for the whole landing visit, so OnCollisionEnter cannot
				// fire, and is turned back on when takeoff ends.
				this.collider.enabled = false;
				helipadControl = true;
				land = true;
				this.animation.Play ("land");
				
				
				for (int i = 0; i < helipads.Count; i++) {
					if (Vector3.Distance (this.transform.position, helipads [i].transform.position) < helipadRange) {
						helipadIndex = i;
						break;
					}
				}
			}
			
			if (helipadControl == true) {
				// Clearing the flags every frame lets the easing steps below bring speed and tilt
				// back to zero while the sequence runs.
				w = a = s = d = e = q = leftMouseButton = false;
				if (land == true) {
					// The lerp fraction is delta time / (y / yPosition + 1): at cruise height it
					// is dt/2 and near y = 0 it is dt. At 60 fps that is 1/120 to 1/60 of the
					// remaining gap per frame.
					this.transform.position = Vector3.Lerp (this.transform.position, helipads [helipadIndex].transform.position,
						Time.deltaTime / (this.transform.position.y / yPosition + 1.0f));
					this.transform.rotation = Quaternion.Lerp (this.transform.rotation, helipads [helipadIndex].transform.rotation, 0.01f);
					rotation.y = this.transform.eulerAngles.y;
					
					// Touchdown is when the rounded heights match; the pad's Anim is then set so
					// the Helipad can run its part.
					if (Mathf.RoundToInt (this.transform.position.y) == Mathf.RoundToInt (helipads [helipadIndex].transform.position.y)) {
						land = false;
						helipads [helipadIndex].GetComponent <Helipad> ().Anim = true;
						Debug.Log ("landed");
					}
				}
				
				// Once the pad reports Finished, takeoff starts. A loading pad sets the passenger
				// count to its numberOfSoldiers and any other pad empties it.
				if (helipads [helipadIndex].GetComponent <Helipad> ().Finished == true) {
					takeoff = true;
					this.animation.Play ("takeoff");
					
					if (helipads [helipadIndex].GetComponent <Helipad> ().load == true) {
						numberOfPassengers = helipads [helipadIndex].GetComponent <Helipad> ().numberOfSoldiers;
					} else {
						numberOfPassengers = 0;
					}
				}

				if (takeoff == true) {
					// The climb fraction is delta time / (2 - y / yPosition): dt/2 near y = 0,
					// rising to dt at cruise height.
					this.transform.position = Vector3.Lerp (this.transform.position, 
                                            new Vector3(this.transform.position.x, yPosition, this.transform.position.z), 
						Time.deltaTime / (2.0f - this.transform.position.y / yPosition));

					// The visit ends when the rounded height reaches cruise height, which makes
					// CanLand possible again.
					if (Mathf.RoundToInt (this.transform.position.y) == Mathf.RoundToInt (yPosition)) {
						takeoff = false;
						helipadControl = false;
						this.collider.enabled = true;
						Debug.Log ("taken off");
					}
				}
			}
			#endregion
			
			// Factors for rotor speed
			float rotorSpeed = 600.0f;		
			// Rotation rates in degrees per second; turning left doubles the tail rotor and
			// turning right halves it.
			float tailRotorSpeed = 600.0f;
			
			// Do the yawing (turning)
			if (a == true) {
				// A turn rolls toward the limit and changes yaw by 50 degrees per second, times
				// smoothDeltaTime, with no bound on yaw.
				rotation.z = Ease ((rotationAcceleration.z) * Time.smoothDeltaTime, rotation.z, rotationLimit.z);
				rotation.y -= rotationAcceleration.y * Time.smoothDeltaTime;
				tailRotorSpeed *= 2.0f;
			} else if (d == true) {
				rotation.z = Ease ((rotationAcceleration.z) * Time.smoothDeltaTime, rotation.z, -rotationLimit.z);
				rotation.y += rotationAcceleration.y * Time.smoothDeltaTime;
				tailRotorSpeed /= 2.0f;
			}
			
			// Do the tilting forward/backward
			if (w == true) {
				// Forward and back ease pitch toward ±20 and speed toward ±150. With neither held,
				// both decay toward 0 at the deceleration rates.
				rotation.x = Ease ((rotationAcceleration.x) * Time.smoothDeltaTime, rotation.x, rotationLimit.x);
				movement.x = Ease ((movementAcceleration.x) * Time.smoothDeltaTime, movement.x, movementLimit.x);
			} else if (s == true) {
				rotation.x = Ease ((rotationAcceleration.x) * Time.smoothDeltaTime, rotation.x, -rotationLimit.x);
				movement.x = Ease ((movementAcceleration.x) * Time.smoothDeltaTime, movement.x, -movementLimit.x);
			} else {
				rotation.x = Ease ((rotationDeceleration.x) * Time.smoothDeltaTime, rotation.x, 0.0f);
				movement.x = Ease ((movementDeceleration.x) * Time.smoothDeltaTime, movement.x, 0.0f);
			}
			
			// Do the tilting left/right
			if (q == true) {
				// q drifts toward -150 sideways and rolls toward +20; e does the opposite.
				// Sideways speed decays when neither is held.
				movement.y = Ease ((movementAcceleration.y) * Time.smoothDeltaTime, movement.y, -movementLimit.y);
				rotation.z = Ease ((rotationAcceleration.z) * Time.smoothDeltaTime, rotation.z, rotationLimit.z);
			} else if (e == true) {
				movement.y = Ease ((movementAcceleration.y) * Time.smoothDeltaTime, movement.y, movementLimit.y);
				rotation.z = Ease ((rotationAcceleration.z) * Time.smoothDeltaTime, rotation.z, -rotationLimit.z);
			} else {
				movement.y = Ease ((movementDeceleration.y) * Time.smoothDeltaTime, movement.y, 0.0f);
			}
			
			// Make the helicopter horizontal again
			if (a == false && d == false && q == false && e == false) {
				rotation.z = Ease ((rotationDeceleration.z) * Time.smoothDeltaTime, rotation.z, 0.0f);
			}
			
			// Apply the rotation and movement
			this.transform.eulerAngles = rotation;
			
			// Yaw is converted to radians with Mathf.Deg2Rad. The +pi/2 and +pi phase
			// offsets give the forward and sideways axes in world space.
			this.transform.Translate (movement.x * Time.smoothDeltaTime * -Mathf.Cos (Mathf.Deg2Rad * rotation.y + 1.5707964f), 0.0f, 
                                  movement.x * Time.smoothDeltaTime * Mathf.Sin  (Mathf.Deg2Rad * rotation.y + 1.5707964f), Space.World);
			// The second translation moves along the sideways axis.
			this.transform.Translate (movement.y * Time.smoothDeltaTime * -Mathf.Cos (Mathf.Deg2Rad * rotation.y + Mathf.PI), 0.0f, 
                                  movement.y * Time.smoothDeltaTime * Mathf.Sin  (Mathf.Deg2Rad * rotation.y + Mathf.PI), Space.World);
			
			// Keeps x and z inside the mission's Boundaries rectangle, whose y range is used as
			// world z.
			Vector2 tmp = new Vector2 (this.transform.position.x, this.transform.position.z);
			tmp.x = Mathf.Min (Mathf.Max (tmp.x, mission.Boundaries.xMin), mission.Boundaries.xMax);
			tmp.y = Mathf.Min (Mathf.Max (tmp.y, mission.Boundaries.yMin), mission.Boundaries.yMax);
			this.transform.position = new Vector3 (tmp.x, this.transform.position.y, tmp.y);			
			
			// Main rotor speed grows with forward speed: at |movement.x| = 150 it turns 600 + 750
			// = 1350 degrees per second.
			mainRotor.transform.Rotate (0.0f, (rotorSpeed + Mathf.Abs (movement.x) * 5.0f) * Time.smoothDeltaTime, 0.0f);
			tailRotor.transform.Rotate (tailRotorSpeed * Time.smoothDeltaTime, 0.0f, 0.0f);
			
			// Oscillating height when game is running
			if (helipadControl == false) {
				if (Time.timeScale != 0) {
					heightOffset += heightFrequency * Time.smoothDeltaTime;
					this.transform.Translate (0.0f, heightAmplitude * Mathf.Sin (heightOffset), 0.0f);
				}
				angleOffset += angleFrequency * Time.smoothDeltaTime;
				this.transform.Rotate (0.0f, angleAmplitude * Mathf.Sin (angleOffset), 0.0f);
			}
			
			#region Shooting at enemies
			
			// For the gun and missiles, the target is recomputed every frame. The vector in
			// Vector3.Angle is the heading, and direction points from enemy to helicopter, so an
			// angle above 150 means the enemy lies within 30 degrees of straight ahead. The
			// nearest such enemy inside ALERT_RANGE wins.
			if (weapon != 2) {
				target = null;
				float minDistance = float.PositiveInfinity;

				foreach (GameObject _enemy in enemies) {
					Vector3 direction = this.transform.position - _enemy.transform.position;
					float horizontalAngle = Vector3.Angle (
						                     new Vector3 (-Mathf.Cos (Mathf.Deg2Rad * this.transform.eulerAngles.y + 1.5707964f), 0.0f, 
						Mathf.Sin (Mathf.Deg2Rad * this.transform.eulerAngles.y + 1.5707964f)), direction);
					float distance = Vector3.Distance (this.transform.position, _enemy.transform.position);

					if (Mathf.Abs (horizontalAngle) > 150.0f && distance < Globals.ALERT_RANGE && minDistance > distance) {
						target = _enemy;
						minDistance = distance;
					}
				}
			} else if (weapon == 2 && !target) {
				// With homing missiles, a held target is kept across frames and a new one is
				// searched only when there is none. Objects with a Soldier component are skipped.
				float minDistance = float.PositiveInfinity;

				foreach (GameObject _enemy in enemies) {
					Vector3 direction = this.transform.position - _enemy.transform.position;
					float horizontalAngle = Vector3.Angle (
						                     new Vector3 (-Mathf.Cos (Mathf.Deg2Rad * this.transform.eulerAngles.y + 1.5707964f), 0.0f, 
						Mathf.Sin (Mathf.Deg2Rad * this.transform.eulerAngles.y + 1.5707964f)), direction);
					float distance = Vector3.Distance (this.transform.position, _enemy.transform.position);
					
					if (Mathf.Abs (horizontalAngle) > 150.0f && distance < Globals.ALERT_RANGE && 
						minDistance > distance && _enemy.GetComponent<Soldier> () == null) {
						target = _enemy;
						minDistance = distance;
					}
				}
			} else if (tSwitch && switchEnabled) {

				// Steps through the enemies list, starting at the first entry when there is no
				// target and wrapping from the last back to the first. switchEnabled limits this
				// to one step per press.
				if (target == false && enemies.Count > 0) {
					target = enemies [0];
				} else if (target == true && enemies.IndexOf (target) == enemies.Count - 1) {
					target = enemies [0];
				} else if (target == true) {
					target = enemies [enemies.IndexOf (target) + 1];
				}

				switchEnabled = false;
			}
			
			// Weapons 1 and 2 fall back to weapon 0 once their count reaches zero.
			switch (weapon) {
				case 0:
					if (leftMouseButton == true) {
						if (leftMachineGun.GetComponent <ParticleSystem> ().isPlaying == false) {
							leftMachineGun.GetComponent <ParticleSystem> ().Play ();
						}
						if (rightMachineGun.GetComponent <ParticleSystem> ().isPlaying == false) {
							rightMachineGun.GetComponent <ParticleSystem> ().Play ();
						}
					
						// Subtracting the interval instead of zeroing keeps the leftover time, but
						// at most one shot fires per frame. At 30 fps (dt ≈ 0.033), bullets fire
						// about every other frame.
						fireTime += Time.deltaTime;
						if (fireTime >= 1.0f / bulletsPerSecond) {
							fireTime -= 1.0f / bulletsPerSecond;
							weaponLeft = !weaponLeft;
					
							GameObject bullet = Instantiate (bulletResource) as GameObject;
							bullet.layer = LayerMask.NameToLayer ("AllyBullets");
							if (weaponLeft == true) {
								bullet.transform.position = leftMachineGun.transform.position;
							} else {
								bullet.transform.position = rightMachineGun.transform.position;
							}
							// With a target the bullet aims straight at it; without one it flies
							// along the heading with a 5 degree pitch. Either way, extra
							// ±fireAngle jitter is then added to pitch and yaw.
							if (target) {
								bullet.transform.LookAt (target.transform.position);
							} else {
								bullet.transform.eulerAngles = new Vector3 (5.0f, this.transform.eulerAngles.y + Random.Range 
                                                             (-fireAngle, fireAngle), 0.0f);
							}
							bullet.transform.eulerAngles = new Vector3 (
							bullet.transform.eulerAngles.x - Random.Range (-fireAngle, fireAngle), bullet.transform.eulerAngles.y + 
                                                                    Random.Range (-fireAngle, fireAngle), bullet.transform.eulerAngles.z);
							fireAngle = 2.0f;
						}
					} else {
						leftMachineGun.GetComponent <ParticleSystem> ().Stop ();
						rightMachineGun.GetComponent <ParticleSystem> ().Stop ();
					}
					break;
				case 1:
					if (numOfMissiles > 0) {
						leftMachineGun.GetComponent <ParticleSystem> ().Stop ();
						rightMachineGun.GetComponent <ParticleSystem> ().Stop ();
					
						if (leftMouseButton == true && numOfMissiles > 0) {
						
							fireTime += Time.smoothDeltaTime;
							if (fireTime >= 1.0f / missilesPerSecond) {
								numOfMissiles -= 1f;
								fireTime -= 1.0f / missilesPerSecond;
								weaponLeft = !weaponLeft;
						
								GameObject missile = Instantiate (missileResource) as GameObject;
								missile.layer = LayerMask.NameToLayer ("AllyBullets");
								if (weaponLeft == true) {
									missile.transform.position = leftMissileLauncher.transform.position;
								} else {
									missile.transform.position = rightMissileLauncher.transform.position;
								}
								if (target) {
									missile.transform.LookAt (target.transform.position);
								} else {
									missile.transform.eulerAngles = new Vector3 (5.0f, this.transform.eulerAngles.y + 
                                                                             Random.Range (-fireAngle, fireAngle), 0.0f);
								}
								missile.transform.eulerAngles = new Vector3 (
								missile.transform.eulerAngles.x - Random.Range (-fireAngle, fireAngle), missile.transform.eulerAngles.y + 
                                                                        Random.Range (-fireAngle, fireAngle), missile.transform.eulerAngles.z);
							}
						}
					} else {
						weapon = 0;
					}
					break;
				case 2:
					if (numOfHomingMissiles > 0) {
						leftMachineGun.GetComponent <ParticleSystem> ().Stop ();
						rightMachineGun.GetComponent <ParticleSystem> ().Stop ();
					
						if (leftMouseButton == true && numOfHomingMissiles > 0) {
							fireTime += Time.smoothDeltaTime;
							if (fireTime >= 1.0f / homingMissilesPerSecond) {
								numOfHomingMissiles -= 1f;
								fireTime -= 1.0f / homingMissilesPerSecond;
								weaponLeft = !weaponLeft;
						
								GameObject missile = Instantiate (homingMissileResource) as GameObject;
								// The homing missile gets the current target, which may be null,
								// and starts with the helicopter's rotation.
								missile.GetComponent <HomingMissile> ().Target = target;
								missile.layer = LayerMask.NameToLayer ("AllyBullets");
								if (weaponLeft == true) {
									missile.transform.position = leftHomingMissileLauncher.transform.position;
								} else {
									missile.transform.position = rightHomingMissileLauncher.transform.position;
								}
								missile.transform.rotation = this.transform.rotation;
							}
						}
					} else {
						weapon = 0;
					}
					break;
			}
			#endregion
			
			// Set translucency of the helicopter
			transform.FindChild ("Body").renderer.materials [1].color = new Color (1.0f, 1.0f, 1.0f, 
			1.0f - this.GetComponent <Character> ().Life);
			
			// Background war sounds
			if (backgroundWar.isPlaying == true && enemies.Count == 0) {
				// War sounds play only while enemies remain and the game is not paused; each start
				// reads the current volume from Globals.
				backgroundWar.Stop ();
			} else if (backgroundWar.isPlaying == false && enemies.Count > 0 && Time.timeScale > 0) {
				backgroundWar.volume = Globals.getVolume ();
				backgroundWar.Play ();
			}
			// Helicopter engine sounds
			if (Time.timeScale == 0 && helicopterEngine.isPlaying == true) {
				// Pausing stops both sounds. On resume the engine restarts here, and the war sound
				// restarts through the check above.
				helicopterEngine.Stop ();
				backgroundWar.Stop ();
			} else if (Time.timeScale > 0 && helicopterEngine.isPlaying == false) {	
				helicopterEngine.volume = Globals.getVolume ();
				helicopterEngine.Play ();
			}		
		}
	}
	
	
	/// <summary>
	/// Gliding function that moves a value towards a target by a step without overshooting it.
	/// </summary>
	/// <param name='step'>
	/// Step.
	/// </param>
	/// <param name='v'>
	/// V.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	public float Ease (float step, float v, float to)
	{
		// Steps v toward to by step and stops there. For example, Ease(0.5, 149.8, 150) returns
		// 150 and Ease(2, 10, 0) returns 8. A negative step would move v away from to.
		return v > to ? Mathf.Max (v - step, to) : Mathf.Min (v + step, to);		
	}
	
	/// <summary>
	/// Implementation of collision, when helicopter hits one of the obsticles
	/// </summary>
	/// <param name='collision'>
	/// Collision.
	/// </param>
	public virtual void OnCollisionEnter (Collision collision)
	{
		// Only objects on the Obsticles layer count. Hitting one removes the blobScript component
		// from the Blob Shadow Projector, deals 1000 damage, spawns the explosion and destroys the
		// helicopter.
		if (collision.gameObject.layer == LayerMask.NameToLayer ("Obsticles")) {
			Character character = this.GetComponent <Character> ();
			Destroy (GameObject.Find ("Blob Shadow Projector").GetComponent ("blobScript"));
			character.hit (1000.0f);	
			GameObject explosion = Instantiate (character.ExplosionResource) as GameObject;
			explosion.transform.position = this.gameObject.transform.position;
			Destroy (this.gameObject);			
		}	
	}

	#endregion
	
	#region Properties

	public int Weapon {
		get { return weapon; }
		set { weapon = value; }
	}

	public List<GameObject> Enemies {
		get { return enemies; }
		set { enemies = value; }
	}

	public float NumOfHomingMissiles {
		get { return numOfHomingMissiles; }
		set { 
			numOfHomingMissiles = value; 

			// Only the upper bound of 8 is enforced; negative values are stored as given.
			if (numOfHomingMissiles > 8) {
				numOfHomingMissiles = 8;
			}
		}
	}

	public float NumOfMissiles {
		get { return numOfMissiles; }
		set {
			numOfMissiles = value; 
			
			// Only the upper bound of 20 is enforced.
			if (numOfMissiles > 20) {
				numOfMissiles = 20;
			}
		}
	}



	public GameObject Target {
		get { return target; }
	}

	public bool CanLand {
		get {
			// True only with no enemies, no landing visit in progress and a pad within
			// helipadRange whose kind fits the cargo. A loading pad needs an empty helicopter, and
			// any other pad needs passengers aboard.
			if (enemies.Count == 0) {
				for (int i = 0; i < helipads.Count; i++) {
					if (Vector3.Distance (this.transform.position, helipads [i].transform.position) < helipadRange &&
						land == false && takeoff == false && helipadControl == false) {
						if ((helipads [i].GetComponent <Helipad> ().load == true && numberOfPassengers == 0) || 
							(helipads [i].GetComponent <Helipad> ().load == false && numberOfPassengers != 0)) {
							return true;
						}
					}
				}
			}
			return false;
		}
	}

	public int NumberOfPassengers {
		get { return numberOfPassengers; }
		set { numberOfPassengers = value; }
	}

	public Vector2 MovementLimit {
		get { return movementLimit; }
		set { movementLimit = value; }
	}

	public string HelipadInstruction {
		get {
			// When landing is not possible, it looks for a pad within 500 units whose LandingFlare
			// particles are playing, with the same cargo and no-enemy rules. If none is found, it
			// returns an empty string.
			if (CanLand) {
				if (Application.platform == RuntimePlatform.Android) {
					return "Tap here to land!"; 
				} else {
					return "Press space to land!"; 
				}
			} else {
				for (int i = 0; i < helipads.Count; i++) {
					if (helipads [i].transform.FindChild ("LandingFlare") != null && helipads [i].transform.FindChild ("LandingFlare").GetComponent <ParticleSystem> ().isPlaying == true && Vector3.Distance (this.transform.position, helipads [i].transform.position) < 500 &&
						land == false && takeoff == false && helipadControl == false) {					
						if ((helipads [i].GetComponent <Helipad> ().load == true && numberOfPassengers == 0) || 
							(helipads [i].GetComponent <Helipad> ().load == false && numberOfPassengers != 0)) {
							if (enemies.Count == 0) {	
								return "All clear! land on the smoke marker!";
							}
						}
					}
				}
			}
			return string.Empty;
		}

	}


	#endregion
}
