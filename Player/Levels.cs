/*
 * Setup fills the engine's layer table and its non-colliding layer pairs, then hands Build to the
 * engine as its level builder, so it must run before the first level loads. Build chooses by level
 * name. A menu level gets a GUI object whose script receives a skin of named styles. A mission
 * calls Mission first: Mission turns shared objects (explosion, projectiles, power-ups, hostage)
 * into prefabs and stores them, with the helicopter, in the static fields, and creates the
 * WaypointMaster. The Enemy, Helipad, Obstacle and Drop calls that follow read those fields and
 * that master, so their order within a case matters.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part of loading a level: builds, in code, the objects that each level's scripts
/// look up (shared/SCENES.md), with the game's own components. Models are empty objects and art is
/// a blank placeholder.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Set by each Mission call and overwritten on the next one; they are only meaningful after
	/// Mission has run for the current level.
	/// </summary>
	static GameObject mi24, explosion, allyBullet, enemyBullet, missile, homingMissile, hostage;
	static GameObject missileCache, homingMissileCache, cross;

	/// <summary>
	/// The project settings: the layer table and the layer pairs that do not collide.
	/// </summary>
	public static void Setup ()
	{
		// The array index is the layer number, and empty names leave their slots unnamed: "Enemy"
		// gets 8, "AllyBullets" 9, "EnemyBullets" 10, "Obsticles" 11 and "Ground" 12, while 1 and
		// 3 to 7 stay free.
		string[] names = { "Default", "", "Ignore Raycast", "", "", "", "", "", "Enemy", "AllyBullets", "EnemyBullets", "Obsticles", "Ground" };
		for (int i = 0; i < names.Length; i++) {
			if (names[i] != "") {
				Engine.layers[names[i]] = i;
			}
		}
		// Shadow lies beyond the array, at 17; the shadow projector in Mission is put on layer 17
		// by number.
		Engine.layers["Shadow"] = 17;
		// The helicopter sits on Ignore Raycast, so the player's bullets pass through it and enemy
		// bullets pass through enemies; bullets of either side never hit each other or their own
		// kind.
		int ally = Layer("AllyBullets"), hostile = Layer("EnemyBullets");
		Physics.IgnoreLayerCollision(ally, Layer("Ignore Raycast"));
		Physics.IgnoreLayerCollision(hostile, Layer("Enemy"));
		Physics.IgnoreLayerCollision(ally, ally);
		Physics.IgnoreLayerCollision(hostile, hostile);
		Physics.IgnoreLayerCollision(ally, hostile);
		// Engine.Load calls this hook with the level name after clearing the scene, so without it
		// no level can be built.
		Engine.builder = Build;
	}

	static int Layer (string name)
	{
		return LayerMask.NameToLayer(name);
	}

	/// <summary>
	/// Called by Engine.Load with the name being loaded; an unknown name builds nothing and only
	/// logs.
	/// </summary>
	public static void Build (string level)
	{
		switch (level) {
		case "MainMenu":
			// Made only when no MmediaAdListener is already in the scene, so loading MainMenu
			// again does not add a second one from here.
			if (Object.FindObjectsOfType(typeof(MmediaAdListener)).Length == 0) {
				Make("MmediaAdListener", Vector3.zero, typeof(MmediaAdListener));
			}
			Menu(typeof(MainMenuGui), "logo");
			// The menu helicopter gets three empty children named like its parts, plus a land
			// clip, before its script is added.
			GameObject helicopter = Rotors(Make("MainMenuHelicopter", Vector3.zero, typeof(Animation)), "Body", "MainRotor", "TailRotor");
			helicopter.animation.AddClip("land");
			helicopter.AddComponent<MainMenuHelicopter>();
			GameObject camera = Make("Main Camera", new Vector3(0, 10, -30), typeof(Camera), typeof(RotationCamera));
			camera.tag = "MainCamera";
			// The camera tagged MainCamera circles this helicopter, so the helicopter has to exist
			// before this line.
			camera.GetComponent<RotationCamera>().target = helicopter;
			break;
		case "Calibrate":
			Menu(typeof(CalibrateMenuGui), "logo,c1,Slider1,Slider1Thumb,smallTitle,setAngle,calMessage,angleLocked");
			break;
		case "Lose":
			Menu(typeof(LoseGUI), "c0,title");
			Rotors(Make("LoseHelicopter", Vector3.zero), "MainRotor").AddComponent<LoseHelicopter>();
			break;
		case "Win":
			Menu(typeof(WinGUI), "c0,title");
			Rotors(Make("WinHelicopter", Vector3.zero), "Body", "MainRotor", "TailRotor").AddComponent<WinHelicopter>();
			break;
		case "Mission01":
			// Mission must come first in every mission case: Enemy reads mi24, enemyBullet and
			// explosion, Helipad reads hostage, and Obstacle finds the WaypointMaster, all of
			// which Mission sets up.
			Mission(typeof(Mission01), new Vector3(0, 0, -100), 0);
			// Arguments are x and z on the ground, health, the power-up prefab dropped on death
			// (or null) and the tag; the barrels here drop a missile cache.
			Enemy(typeof(Barrels), 0, 200, 30, missileCache, "Barrels");
			Enemy(typeof(OldBunker), 200, 300, 100, homingMissileCache, "OldBunker");
			Enemy(typeof(AabandonedAbramsM1A1), -180, 260, 100, null, "AbandonedTank");
			Enemy(typeof(AabandonedAbramsM1A1), -160, 280, 100, null, "AbandonedTank");
			// Adds a building and four waypoints around it for the ground AI.
			Obstacle(300, -300);
			break;
		case "Mission02":
			Mission(typeof(Mission02), new Vector3(-150, 0, -250), 270);
			// Arguments are x, z, whether the pad loads soldiers or unloads them, and how many.
			Helipad(-2004, -152, true, 6);
			Helipad(-106, -324, false, 6);
			Enemy(typeof(Bunker), -2050, -100, 100);
			Enemy(typeof(Soldier), -1950, -220, 20);
			Enemy(typeof(Tank), -2100, -250, 150);
			Obstacle(-1800, -300);
			break;
		case "Mission03":
			Mission(typeof(Mission03), new Vector3(-106, 0, -250), 0);
			// Tagged HostageGroup so the mission script can find it by tag.
			Make("HostageGroup", new Vector3(20, 0, 1950)).tag = "HostageGroup";
			Helipad(3, 1933, true, 6);
			Helipad(-106, -324, false, 6);
			Helipad(2041, -144, true, 1);
			Enemy(typeof(SamSite), 60, 1990, 150);
			Enemy(typeof(Soldier), -50, 1880, 20);
			Enemy(typeof(Humvee), 80, 1850, 100);
			Enemy(typeof(Bunker), 2100, -60, 100);
			Obstacle(0, 1700);
			break;
		case "Mission04":
			Mission(typeof(Mission04), new Vector3(2041, 0, -144), 270);
			Helipad(96, -2256, false, 1);
			Enemy(typeof(Tank), 2150, -50, 150);
			Enemy(typeof(Humvee), 1950, -250, 100);
			Enemy(typeof(Soldier), 2000, -40, 20);
			Enemy(typeof(Bunker), 2150, -220, 100);
			Obstacle(1900, -50);
			break;
		case "Mission05":
			Mission(typeof(Mission05), new Vector3(0, 0, -2000), 180);
			Helipad(96, -2256, true, 4);
			Helipad(272, -3627, false, 4);
			Helipad(-300, -4142, true, 6);
			Enemy(typeof(Tank), -250, -4050, 150);
			Enemy(typeof(Soldier), -350, -4220, 20);
			Enemy(typeof(SamSite), -320, -4000, 150);
			Obstacle(-100, -4100);
			break;
		case "Mission06":
			Mission(typeof(Mission06), new Vector3(0, 0, -1700), 180);
			Enemy(typeof(Headquarters), 0, -4000, 300, null, "Headquarters");
			Enemy(typeof(Bunker), -100, -3900, 100);
			Enemy(typeof(SamSite), 100, -3900, 150);
			Enemy(typeof(Tank), 0, -3800, 150);
			// This building alone also deals damage, 10, through its Building component.
			GameObject building = Obstacle(250, -3000);
			building.AddComponent<Building>().damage = 10;
			Obstacle(-200, -3500);
			break;
		case "Mission07":
			Mission(typeof(Mission07), new Vector3(0, 0, -4500), 180);
			// Three convoy vehicles 30 units apart along z, each facing 180 degrees; the lead one
			// has tag Enemy6 and an Enemy6Character, the other two a plain Character.
			Convoy(-4600, "Enemy6", typeof(Enemy6Character));
			Convoy(-4570, "Enemy", typeof(Character));
			Convoy(-4630, "Enemy", typeof(Character));
			Enemy(typeof(SamSite), -150, -5500, 150);
			Enemy(typeof(SamSite), 150, -6500, 150);
			Enemy(typeof(SamSite), -150, -7500, 150);
			Obstacle(300, -6000);
			break;
		case "Mission08":
			Mission(typeof(Mission08), new Vector3(0, 0, -8000), 0);
			Enemy(typeof(SamSite), 100, -6000, 150);
			Enemy(typeof(Tank), -100, -5000, 150);
			Enemy(typeof(Bunker), 50, -4000, 100);
			Enemy(typeof(Humvee), -50, -3000, 100);
			Obstacle(0, -5200);
			break;
		case "Mission09":
			Mission(typeof(Mission09), new Vector3(0, 0, -2000), 270);
			// In this mission the enemies carry power-ups to drop, and two more are placed in the
			// open right away.
			Enemy(typeof(Bunker), -2950, -1950, 100, missileCache);
			Enemy(typeof(Tank), -3050, -2050, 150, cross);
			Enemy(typeof(Soldier), -3000, -1900, 20, homingMissileCache);
			Drop(missileCache, -3000, -2000);
			Drop(homingMissileCache, -2980, -2020);
			Obstacle(-2800, -2000);
			break;
		case "Mission10":
			Mission(typeof(Mission10), new Vector3(-3000, 0, -2000), 270);
			Enemy(typeof(Bunker), -6000, -1950, 100);
			Enemy(typeof(SamSite), -6050, -2050, 150);
			Enemy(typeof(Tank), -5950, -2050, 150);
			Enemy(typeof(Humvee), -6000, -2100, 100);
			Enemy(typeof(Soldier), -5900, -1950, 20);
			Obstacle(-5700, -2000);
			break;
		case "Survival":
			// Mission returns the Mission object, so its Survival component is read from there.
			Survival survival = Mission(typeof(Survival), new Vector3(1000, 0, 1000), 0).GetComponent<Survival>();
			// The ground layer is 12, so this mask is 1 << 12 = 4096.
			survival.groundLayer = 1 << Layer("Ground");
			foreach (Type type in new Type[] { typeof(Tank), typeof(Humvee), typeof(Soldier), typeof(Bunker) }) {
				// Each enemy is built at the origin and then turned into a prefab, so it leaves
				// the scene and serves only as a template for Survival to spawn.
				survival.enemyResources.Add(Engine.Prefab(Enemy(type, 0, 0, 100)));
			}
			survival.powerUpResources.AddRange(new GameObject[] { missileCache, homingMissileCache, cross });
			Obstacle(1200, 1200);
			break;
		default:
			// Nothing else is built, so the scene stays empty after Load has cleared it.
			Debug.Log("No such level: " + level);
			break;
		}
	}

	/// <summary>
	/// Components are added in the given order, after the position is set.
	/// </summary>
	static GameObject Make (string name, Vector3 at, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		foreach (Type type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>
	/// The position is applied after parenting, so local is relative to the parent.
	/// </summary>
	static GameObject Child (GameObject parent, string name, Vector3 local, params Type[] components)
	{
		GameObject go = Make(name, Vector3.zero, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>
	/// Returns the helicopter so calls can be chained onto it.
	/// </summary>
	static GameObject Rotors (GameObject helicopter, params string[] children)
	{
		foreach (string child in children) {
			Child(helicopter, child, Vector3.zero);
		}
		return helicopter;
	}

	static void Sound (GameObject go, string clip)
	{
		// The clip carries only a name; nothing plays by itself.
		go.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
	}

	/// <summary>
	/// A skin whose custom styles carry the given names, in order.
	/// </summary>
	static GUISkin Skin (string styles)
	{
		// Splits on commas, so "c0,title" gives two custom styles named c0 and title, in that
		// order.
		GUISkin skin = new GUISkin();
		skin.customStyles = Array.ConvertAll(styles.Split(','), name => new GUIStyle { name = name });
		return skin;
	}

	static GameObject Menu (Type script, string styles)
	{
		GameObject gui = Make("GUI", Vector3.zero);
		Sound(gui, "ButtonClick");
		Sound(gui, "ButtonOver");
		// The skin goes into the script's public field named skin through reflection; a type
		// without such a field makes GetField return null and this line throw.
		script.GetField("skin").SetValue(gui.AddComponent(script), Skin(styles));
		return gui;
	}

	static GameObject Mission (Type script, Vector3 start, float heading)
	{
		// Made first because the projectiles, the helicopter and every enemy take this explosion
		// prefab.
		explosion = Engine.Prefab(Make("Explosion", Vector3.zero, typeof(AudioSource), typeof(Explosion)));
		// Damage per hit: 10 for player bullets, 1 for enemy bullets, 50 for both missile kinds.
		allyBullet = Projectile("Bullet", typeof(Bullet), 10);
		enemyBullet = Projectile("EnemyBullet", typeof(Bullet), 1);
		missile = Projectile("Missile", typeof(Missile), 50);
		homingMissile = Projectile("HomingMissile", typeof(HomingMissile), 50);
		missileCache = PowerUp(typeof(MissileCache));
		homingMissileCache = PowerUp(typeof(HomingMissileCache));
		cross = PowerUp(typeof(Cross));
		hostage = Make("Hostage", Vector3.zero, typeof(Animation), typeof(Hostage));
		hostage.animation.AddClip("run");
		// The run clip is added before Prefab, so copies made from this template carry it too.
		Engine.Prefab(hostage);

		// A 10-thick box centred at y -5 spans -10 to 0, so the ground's top is at y 0 over 40000
		// by 40000 units.
		GameObject ground = Make("Ground", new Vector3(0, -5, 0), typeof(BoxCollider));
		ground.GetComponent<BoxCollider>().size = new Vector3(40000, 10, 40000);
		ground.layer = Layer("Ground");
		Make("Sun", new Vector3(0, 500, 0), typeof(Light)).tag = "SunLight";
		GameObject moth = Make("Moth", new Vector3(0, 5, 0), typeof(Renderer), typeof(mothScript));

		// Needs the explosion and projectile prefabs made above.
		mi24 = Helicopter(start, heading);
		foreach (string name in new string[] { "strafeLeft", "strafeRight", "TargetSwitch" }) {
			Make(name, Vector3.zero, typeof(GUITexture));
		}
		GameObject mission = Make("Mission", Vector3.zero, typeof(AudioSource), script);
		mission.tag = "Mission";
		Child(mission, "Fader", Vector3.zero, typeof(GUITexture));
		GameObject hud = Menu(typeof(InGameGUI), "soundOn,soundOff,c2,c3,missionTitle,missionDescription,counter,instruction,objective");
		// The HUD reads the helicopter's Character, for example its health share.
		hud.GetComponent<InGameGUI>().character = mi24.GetComponent<Character>();
		// Layer 17 is the Shadow layer from Setup; blobScript looks up MI24 in its Start, which
		// exists by then.
		Make("Blob Shadow Projector", Vector3.zero, typeof(blobScript)).layer = 17;
		GameObject target = Make("Target", Vector3.zero, typeof(Target));
		target.GetComponent<Target>().helicopterController = mi24.GetComponent<HelicopterController>();
		foreach (string part in new string[] { "InnerCircle", "OutherCircle", "HealthBar" }) {
			Child(target, part, Vector3.zero, typeof(Renderer));
		}
		GameObject master = Make("WaypointMaster", Vector3.zero, typeof(AIWaypointMaster));
		master.tag = "WaypointMaster";
		// Obstacles are on layer 11, so this mask is 1 << 11 = 2048.
		master.GetComponent<AIWaypointMaster>().obsticlesLayer = 1 << Layer("Obsticles");
		return mission;
	}

	/// <summary>
	/// Named and tagged MI24, the name by which blobScript and the player's show command find it.
	/// </summary>
	static GameObject Helicopter (Vector3 start, float heading)
	{
		GameObject helicopter = Make("MI24", start, typeof(BoxCollider), typeof(Animation));
		helicopter.tag = "MI24";
		// On Ignore Raycast, the layer the player's bullets skip in Setup.
		helicopter.layer = Layer("Ignore Raycast");
		helicopter.transform.eulerAngles = new Vector3(0, heading, 0);
		helicopter.GetComponent<BoxCollider>().size = new Vector3(12, 6, 16);
		helicopter.animation.AddClip("land");
		helicopter.animation.AddClip("takeoff");
		Sound(helicopter, "HelicopterEngine");
		Sound(helicopter, "BackgroundWar");
		// The body gets two materials.
		Child(helicopter, "Body", Vector3.zero, typeof(Renderer)).renderer.materials = new Material[] { new Material(), new Material() };
		Rotors(helicopter, "MainRotor", "TailRotor");
		// Guns sit 2 to either side, 1 below and 6 ahead; missile launchers are 4 out and homing
		// launchers 5 out, 2 ahead.
		Child(helicopter, "LeftMachineGun", new Vector3(-2, -1, 6), typeof(ParticleSystem));
		Child(helicopter, "RightMachineGun", new Vector3(2, -1, 6), typeof(ParticleSystem));
		Child(helicopter, "DefaultTarget", new Vector3(0, 0, 100));
		Child(helicopter, "LeftMissileLauncher", new Vector3(-4, -1, 2));
		Child(helicopter, "RightMissileLauncher", new Vector3(4, -1, 2));
		Child(helicopter, "LeftHomingMissileLauncher", new Vector3(-5, -1, 2));
		Child(helicopter, "RightHomingMissileLauncher", new Vector3(5, -1, 2));
		// A camera 15 up and 40 behind, tagged MainCamera, so Camera.main finds it while enabled.
		Child(helicopter, "Main Camera", new Vector3(0, 15, -40), typeof(Camera), typeof(NightVision)).tag = "MainCamera";
		helicopter.AddComponent<Character>().explosionResource = explosion;
		HelicopterController controller = helicopter.AddComponent<HelicopterController>();
		controller.bulletResource = allyBullet;
		controller.missileResource = missile;
		controller.homingMissileResource = homingMissile;
		return helicopter;
	}

	/// <summary>
	/// The script must derive from Weapon, or the cast below throws.
	/// </summary>
	static GameObject Projectile (string name, Type script, float damage)
	{
		GameObject projectile = Make(name, Vector3.zero, typeof(BoxCollider), script);
		((Weapon)projectile.GetComponent(script.Name)).damage = damage;
		// Only projectiles with a Missile component get the explosion prefab; bullets have none.
		Missile explosive = projectile.GetComponent<Missile>();
		if (explosive) {
			explosive.explosionResource = explosion;
		}
		// Returned as a prefab: out of the scene, used only to instantiate copies.
		return Engine.Prefab(projectile);
	}

	static GameObject PowerUp (Type script)
	{
		// The object takes the script's type name and gets an empty PowerUp child.
		GameObject powerUp = Make(script.Name, Vector3.zero, script);
		Child(powerUp, "PowerUp", Vector3.zero);
		return Engine.Prefab(powerUp);
	}

	/// <summary>
	/// The copy floats at Globals.HELICOPTER_Y, 40, the helicopter's cruise height.
	/// </summary>
	static void Drop (GameObject powerUp, float x, float z)
	{
		((GameObject)Object.Instantiate(powerUp)).transform.position = new Vector3(x, Globals.HELICOPTER_Y, z);
	}

	static GameObject Obstacle (float x, float z)
	{
		// The box is 60 wide and 80 high with its centre at 40, so it spans y 0 to 80 and 30
		// either side of x and z.
		GameObject obstacle = Make("Building", new Vector3(x, 0, z), typeof(BoxCollider));
		obstacle.layer = Layer("Obsticles");
		obstacle.GetComponent<BoxCollider>().center = new Vector3(0, 40, 0);
		obstacle.GetComponent<BoxCollider>().size = new Vector3(60, 80, 60);
		// Found by tag, so Mission must already have made the master; with none, Child would get a
		// null parent and throw.
		GameObject master = GameObject.FindWithTag("WaypointMaster");
		// Waypoints sit 50 out on each diagonal at y 1, 20 beyond the box's 30 half-width, so
		// paths can go around it.
		foreach (Vector3 corner in new Vector3[] { new Vector3(-50, 1, -50), new Vector3(50, 1, -50), new Vector3(50, 1, 50), new Vector3(-50, 1, 50) }) {
			Child(master, "Waypoint", new Vector3(x, 0, z) + corner);
		}
		return obstacle;
	}

	static GameObject Helipad (float x, float z, bool load, int soldiers)
	{
		GameObject pad = Make("Helipad", new Vector3(x, 0, z));
		pad.tag = "Helipad";
		Child(pad, "LandingFlare", Vector3.zero, typeof(ParticleSystem));
		Helipad helipad = pad.AddComponent<Helipad>();
		// Reads the hostage prefab from the last Mission call.
		helipad.hostageResource = hostage;
		helipad.load = load;
		helipad.numberOfSoldiers = soldiers;
		return pad;
	}

	/// <summary>
	/// An enemy on the ground aimed at the MI24; the turrets have a Head with a Gun, and the mobile
	/// ones move with AIActor.
	/// </summary>
	static GameObject Enemy (Type type, float x, float z, float health, GameObject drop = null, string tag = "Enemy", Type character = null)
	{
		// Uses the given Character type, or plain Character when none is given.
		GameObject go = Make(type.Name, new Vector3(x, 0, z), typeof(BoxCollider), character ?? typeof(Character));
		go.tag = tag;
		go.layer = Layer("Enemy");
		// A 10 by 10 box, 5 high, centred at 2.5 so it rests on the ground at y 0.
		go.GetComponent<BoxCollider>().center = new Vector3(0, 2.5f, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(10, 5, 10);
		// These four types get no Head and Gun; every other enemy gets a Head 4 up with a Gun 3
		// ahead of it.
		if (type != typeof(Barrels) && type != typeof(AabandonedAbramsM1A1) && type != typeof(Headquarters) && type != typeof(Convoy)) {
			Child(Child(go, "Head", new Vector3(0, 4, 0)), "Gun", new Vector3(0, 0, 3), typeof(ParticleSystem));
		}
		if (type == typeof(Soldier)) {
			go.AddComponent<Animation>().AddClip("run");
		}
		// The type must derive from Enemy, or this cast throws.
		Enemy enemy = (Enemy)go.AddComponent(type);
		// Every enemy targets the helicopter of the current mission and fires enemy bullets.
		enemy.enemy = mi24;
		enemy.bulletResource = enemyBullet;
		enemy.fireAngle = 1;
		Character life = go.GetComponent<Character>();
		// Set before the first frame, so Character.Start, which copies health into currentHealth,
		// begins from this value.
		life.health = health;
		life.explosionResource = explosion;
		life.powerUpResource = drop;
		// Only enemies that have an AIActor get movement settings and the ground mask, 1 << 12.
		AIActor actor = go.GetComponent<AIActor>();
		if (actor) {
			actor.moveSpeed = 20;
			actor.turnSpeed = 2;
			actor.minDistance = 2;
			actor.refreshRate = 1;
			actor.groundLayer = 1 << Layer("Ground");
		}
		return go;
	}

	static void Convoy (float z, string tag, Type character)
	{
		// Convoy vehicles sit at x 0 and face 180 degrees.
		Enemy(typeof(Convoy), 0, z, 200, null, tag, character).transform.eulerAngles = new Vector3(0, 180, 0);
	}
}
