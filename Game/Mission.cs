/*
 * Base for each mission scene: it fades the screen in, runs the subclass's objective logic each
 * frame, then fades out and loads the next scene or the Lose scene. Nothing happens until Started
 * is set true; startTime then counts down while the Fader texture clears, after which
 * InternalUpdate runs each frame while the MI24-tagged helicopter exists. Reaching the last
 * objective index or losing the helicopter starts the endTime countdown, whose end picks the next
 * level. Subclasses set scene names, titles, descriptions, boundaries and objective texts, and
 * advance objective and objectivePosition in InternalUpdate.
 */
using UnityEngine;

public class Mission : MonoBehaviour
{
	protected Rect boundaries;
	protected string[] objectives;
	/// <summary>
	/// Index into objectives; the last index means success and -1 means failure, which Objective
	/// reports as "Mission failed!".
	/// </summary>
	protected int objective;
	protected Vector2 objectivePosition;
	
	/// <summary>
	/// Counts down from endTimeMax only during the fade-out; Running treats any value below the max
	/// as no longer running.
	/// </summary>
	protected float endTime = 2.0f;
	protected float endTimeMax = 2.0f;
	
	/// <summary>
	/// Counts down from startTimeMax once Started is true and stays at 0 afterwards.
	/// </summary>
	protected float startTime = 2.0f;
	protected float startTimeMax = 2.0f;
	
	protected string nextMission = "";
	protected string prevMission;
	protected string thisMission;
	
	protected string introTitle = "";
	protected string outroTitle = "";
	
	protected string introDescription = "";
	protected string outroDescription = "";
	
	protected bool started = false;
	protected bool requestInt = false;
	
	protected GameObject helicopter;
	
	/// <summary>
	/// Mission N takes index N-1 of titles and descriptions for its intro and index N for its
	/// outro, so one mission's outro text is the next one's intro.
	/// </summary>
	protected static string[] titles = {
		"TRAINING",
		"RESCUE",
		"HELP",
		"ESCAPE",
		"OFFENSE IS THE BEST DEFENSE",
		"ENEMY HEADQUARTERS",
		"CHASE",
		"RUN FOR YOUR LIFE",
		"SCAVENGE",
		"LAST STAND",
		""
	};
	
	protected static string[] descriptions = {
		"We usually don't send rookies like you to war without proper training, but the opposition put pressure on us and we must use every man we have as best as we can. Count this as your final training day. Follow the instructions you will be provided along the way, and complete your training.",
		"This is your first assignment, soldier. Your platoon was sent to scout the area and they have been captured. They've managed to send us SOS message. The signal came from the small enemy base nearby. You need to go there, rescue them, and return them back to base.",
		"Your platoon is caught up in enemy fire. Last time we heard of them, there were wounded. I hardly think that they will be taken for interrogation this time, more likely they will be killed on spot. They need your help now more than ever. Find them and return them back to base for medical care.",
		"You have proven yourself a few times now, and I know that the Captain is safe with you. This should be an easy assignment. Return Captain back to base.",
		"As you could see, our primary base is now in hands of our enemies. We did not gave up easily. Not all of us managed to escape. But we know where enemies have taken our boys. Take what was left of your platoon and take them to a rescue mission to the office buildings at the very edge of the town.",
		"One of your rescued guys got some intelligence while he was captured. Now we know that their commander is hiding in a building nearby. Go there and strike while they least expect it.",
		"Good job soldier, but it seems that Enemy 6 was not in that building. They are preparing the convoy for move out. Though, your helicopter is broken and you probably won't be able to reach full speed, you have a chance to end this war. Chase them and destroy their convoy. One more thing. Expect heavy artillery along the way. ",
		"You almost killed him. The bastard managed to escape. You are now deep into enemy territory. Get out before you get shot down, and return back to your base.",
		"Glad to see you back safe. We are preparing for the final blow. But our supplies have been depleted. Find the weapons cache not far away and stock up for the final push. Destroy as many enemies as you can along the way.",
		"I won't lie to you, son! This is probably a suicide mission! But we can not wait any further. This is the final attack on the enemy's headquarters. Kill the enemy and end this war!  You have all supplies that you need. Don't fail us now.",
		""
	};
	
	public Mission (Rect boundaries, string[] objectives)
	{
		this.boundaries = boundaries;
		this.objectives = objectives;
		
		objective = 0;
		
		started = false;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		helicopter = GameObject.FindGameObjectWithTag("MI24");
		
		requestInt = false;
		
		// Fade in.
		Color color = transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color;
		// The fader starts fully opaque and stays so until Started is set, because Update does
		// nothing before then.
		transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color = new Color(color.r, color.g, color.b, 1);
		
		GetComponent<AudioSource>().volume = Globals.getVolume();
		GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if (started) {
			if (startTime == 0) {
				transform.FindChild("Fader").gameObject.SetActive(false);
				
				if (helicopter) {
					InternalUpdate ();
				}
		
				// helicopter == false also holds once the helicopter object has been destroyed,
				// through Unity's object-to-bool conversion; setting objective to -1 on its own
				// does not start this fade.
				if (objective == objectives.Length - 1 || helicopter == false) {
					endTime -= Time.deltaTime;
					if (endTime < 0) {
						endTime = 0;
					}
					
					transform.FindChild("Fader").gameObject.SetActive(true);
					
					// Fade out.
					Color color = transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color;
					// Alpha rises from 0 to 0.5; with endTime 0.5 of 2 it is (1 - 0.25) * 0.5 =
					// 0.375.
					transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color = new Color(color.r, color.g, color.b, (1 - endTime / endTimeMax) * 0.5f);
				}
		
				// The helicopter check decides between success and failure; on failure the scene
				// name goes into Globals.FAILED_MISSION before Lose is loaded.
				if (endTime <= 0) {
					if (helicopter) {
						Application.LoadLevel(nextMission);
						AdMobAndroid.refreshAd();
					} else {
						Globals.FAILED_MISSION = thisMission;
						Application.LoadLevel("Lose");
					}
				}
			} else {
				startTime -= Time.deltaTime;
				if (startTime < 0) {
					startTime = 0;
				}
				
				Color color = transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color;
				// Alpha falls from 0.5 to 0; with startTime 1.5 of 2 it is 0.75 * 0.5 = 0.375.
				transform.FindChild("Fader").gameObject.GetComponent<GUITexture>().color = new Color(color.r, color.g, color.b, (startTime / startTimeMax) * 0.5f);
			}
		}
	}
	
	public virtual void InternalUpdate ()
	{
	}
	
	public Rect Boundaries {
		get {
			return boundaries;
		}
		set {
			boundaries = value;
		}
	}
	
	public string Objective {
		get {
			if (objective == -1) {
				return "Mission failed!";
			}
			return objectives[objective];
		}
	}
	
	public Vector2 ObjectivePosition {
		get {
			return objectivePosition;
		}
	}
	
	public bool Running {
		get {
			// True only between the two fades: the fade-in is done and the fade-out has not begun.
			return (startTime == 0 && endTime == endTimeMax);
		}
	}
	
	public bool FadingIn {
		get {
			// Strict bounds make this false before the countdown's first frame and after it
			// reaches 0; FadingOut works the same way for endTime.
			return (startTime > 0 && startTime < startTimeMax);
		}
	}
	
	public bool FadingOut {
		get {
			return (endTime > 0 && endTime < endTimeMax);
		}
	}
	
	public string IntroDescription {
		get {
			return introDescription;
		}
	}
	
	public string IntroTitle {
		get {
			return introTitle;
		}
	}
	
	public string OutroDescription {
		get {
			return outroDescription;
		}
	}
	
	public string OutroTitle {
		get {
			return outroTitle;
		}
	}
	
	public bool Started {
		get {
			return started;
		}
		set {
			started = value;
		}
	}
	
	public string ThisMission {
		get {
			return thisMission;
		}
	}
}
