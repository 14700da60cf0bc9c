/*
 * Plays each job end to end through Play: Load or Begin builds a level from a reset state, then
 * clicks, touches, tilts and keys are fed to Engine and frames are stepped before the visible
 * results are asserted. Screen coordinates assume the 1280-wide screen that Load sets, and Begin
 * adds the START MISSION click and the 125-frame fade-in. Engine.gui, Engine.log and static fields
 * such as those of Globals and CalibrateMenuGui are shared by all tests, which is why Load resets
 * them and why the tests run one at a time.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

/// <summary>
/// One short test for each job of shared/JOBS.md, played in the levels the Player builds.
/// </summary>
public class JobTests
{
	[Fact]
	public void MainMenuButtonsLoadTheirLevelsAndAdsAreAsked ()
	{
		// Each pair is a button's y at x 300 and the level it must load; the menu is rebuilt on
		// each pass because the click leaves it.
		foreach ((int y, string level) in new[] { (275, "Mission01"), (365, "Calibrate"), (455, "Survival") }) {
			Load("MainMenu");
			// One frame lets the menu draw, since Shows only reads what Engine.gui holds.
			Engine.Frame();
			Assert.True(Shows("START WAR") && Shows("SETTINGS") && Shows("START SURVIVAL MODE") && Shows("PLAY MORE GAMES"));
			Assert.True(Logged("AdMobAndroid.requestInterstital") && Logged("MmediaAd.LoadInterstitialAd"));
			// Exactly one banner network must be asked: with both or neither logged, the two bools
			// are equal and this fails.
			Assert.True(Logged("AdMobAndroid.createBanner") != Logged("MmediaAd.LoadBannerAd"));
			Click(300, y);
			Assert.Equal(level, Level);
		}
		Load("MainMenu");
		Engine.Frame();
		Click(300, 545);
		// Logged matches with Contains, so this prefix passes whatever the rest of the URL is.
		Assert.True(Logged("Application.OpenURL(http://www.freeonlinegames.com/"));
		Load("MainMenu");
		// Set after Load, which forces 1280; at 800 wide the menu's button font must come out as
		// 15.
		Screen.width = 800;
		Engine.Frame();
		Assert.Equal(15, Find("GUI").GetComponent<MainMenuGui>().skin.button.fontSize);
	}

	[Fact]
	public void SettingsLockTheTiltBandAndSetQuality ()
	{
		Load("Calibrate");
		// With the band Load sets (forward -0.4, backward -0.5), this tilt must read 70.
		Engine.Tilt(new Vector3(0, -0.3f, -0.9f));
		Engine.Frame();
		Assert.True(Shows("70"));
		Assert.Equal(54, Find("GUI").GetComponent<CalibrateMenuGui>().skin.customStyles[2].fixedHeight);
		Click(295, 575);
		// The click moves both limits up by 0.15 and keeps them 0.1 apart; precision 3 allows for
		// float drift.
		Assert.Equal(-0.25, CalibrateMenuGui.fwdAngle, 3);
		Assert.Equal(-0.35, CalibrateMenuGui.bwdAngle, 3);
		Engine.Tilt(new Vector3(0, -0.6f, -0.8f));
		Engine.Frame();
		// The readout must stay at 70 even though the tilt changed.
		Assert.True(Shows("70"));
		Click(1100, 400);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Click(850, 400);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		// Low quality is picked again before leaving, so the mission below loads with it.
		Click(1100, 400);
		Click(970, 560);
		Assert.Equal("MainMenu", Level);

		// Engine.Load is used rather than Play.Load, which would set qualityVal back to true and
		// undo the choice.
		Engine.Load("Mission05");
		Engine.Frames(2);
		Assert.Null(Find("Blob Shadow Projector"));
		// Low quality must drop the blob shadow and leave the camera's grayscale effect off.
		Assert.False(GameObject.FindWithTag("MainCamera").GetComponent<GrayscaleEffect>().enabled);
	}

	[Fact]
	public void MissionOpensOnItsPlateThenShowsTheHud ()
	{
		Load("Mission01");
		Engine.Frame();
		Assert.True(Shows("TRAINING") && Shows("START MISSION"));
		Click(640, 570);
		// The same wait as Begin: 125 frames of fade-in before the hint shows.
		Engine.Frames(125);
		Assert.True(Shows("Tilt your device to move!\nGet close to barrels!"));
		Place(Find("MI24"), 0, 40, 0);
		Engine.Frames(2);
		foreach (string texture in new[] { "GUI/HealthBar/HealthBarLayer02", "GUI/Weapons/BulletActive", "GUI/Radar/Mark", "GUI/Radar/Crosshairs" }) {
			Assert.True(Shows(texture), texture);
		}
		// Three counters in the counter style must read 0 at the start.
		Assert.Equal(3, Engine.gui.FindAll(g => g.text == "0" && g.style == "counter").Count);
		// The same top-right spot toggles mute on and then back off.
		Click(1257, 20);
		Assert.True(Globals.getMute());
		Click(1257, 20);
		Assert.False(Globals.getMute());
	}

	[Fact]
	public void TiltFliesTurnsStrafesWithinBoundaries ()
	{
		GameObject mi24 = Begin("Mission01");
		// Tilting further forward than Rest's y of -0.45 must carry the helicopter past z -80
		// within 60 frames.
		Engine.Tilt(new Vector3(0, -0.2f, -0.9f));
		Engine.Frames(60);
		Assert.True(mi24.transform.position.z > -80);
		// Adding an x of 0.3 turns it; after 60 frames the heading must lie between 30 and 90
		// degrees.
		Engine.Tilt(new Vector3(0.3f, -0.45f, -0.89f));
		Engine.Frames(60);
		float heading = mi24.transform.eulerAngles.y;
		Assert.InRange(heading, 30, 90);
		Engine.Tilt(Rest);
		float x = mi24.transform.position.x;
		// A touch low on the right strafes right, so the move measured along transform.right must
		// be positive.
		Engine.Touch(1100, 600);
		Engine.Frames(60);
		Engine.Lift();
		Assert.True(Vector3.Dot(mi24.transform.position - new Vector3(x, 0, 0), mi24.transform.right) > 0);
		// Touch 1 strafes right, touch 2 left; lifting both while touch 0 stays stops the slide.
		Engine.Frame();
		Engine.Touch(640, 300);
		Engine.Touch(1100, 600);
		Engine.Touch(130, 600);
		Engine.Frame();
		Engine.Lift(1);
		Engine.Lift(2);
		// 150 frames let the slide settle before 10 frames are measured against a drift of under 1
		// unit.
		Engine.Frames(150);
		Vector3 at = mi24.transform.position;
		Engine.Frames(10);
		Assert.True(Vector3.Dot(mi24.transform.position - at, mi24.transform.right) < 1);
		Engine.Lift();
		Engine.Frame();
		// With two GUI events a frame, lifting the left finger leaves the right one strafing.
		new GameObject("Repaint").AddComponent<RepaintEvent>();
		Engine.Touch(130, 600);
		Engine.Touch(1100, 600);
		Engine.Frames(30);
		// Lift(0) raises the left finger, which is touch 0 here, while the right one must keep
		// strafing more than 1 unit in 10 frames.
		Engine.Lift(0);
		Engine.Frames(120);
		at = mi24.transform.position;
		Engine.Frames(10);
		Assert.True(Vector3.Dot(mi24.transform.position - at, mi24.transform.right) > 1);
		Engine.Lift();
		// Far past the boundary at x 900, one frame must pull it back to 500.
		Place(mi24, 900, 40, 0);
		Engine.Frame();
		Assert.Equal(500, mi24.transform.position.x, 1);
		// N turns on night vision, and that must also zero the sun's shadow strength.
		Engine.Key(KeyCode.N, true);
		Engine.Frame();
		Assert.True(GameObject.FindWithTag("MainCamera").GetComponent<NightVision>().On);
		Assert.Equal(0, GameObject.FindWithTag("SunLight").GetComponent<Light>().shadowStrength);
	}

	[Fact]
	public void GunsMissilesAndHomingMissilesFireAtTheTarget ()
	{
		GameObject mi24 = Begin("Mission01");
		GameObject barrels = Find("Barrels");
		// Placed at z 100 with the pointer near the centre of the screen, where holding the button
		// fires at the barrels.
		Place(mi24, 0, 40, 100);
		Engine.Pointer(640, 500);
		Engine.Button(true);
		Engine.Frames(20);
		Assert.Same(barrels, Heli.Target);
		Assert.True(Count(typeof(Bullet)) > 0);
		// The Target marker must sit on the barrels, with its inner circle shown.
		Assert.Equal(barrels.transform.position, Find("Target").transform.position);
		Assert.True(Find("InnerCircle").renderer.enabled);
		Engine.Button(false);
		Engine.Frame();

		// With two missiles loaded, the button at 100,210 selects weapon 1.
		Heli.NumOfMissiles = 2;
		Click(100, 210);
		Assert.Equal(1, Heli.Weapon);
		Engine.Pointer(640, 500);
		Engine.Button(true);
		// Once both missiles are fired, the weapon must fall back to 0 within 120 frames.
		Assert.True(Until(() => Heli.Weapon == 0, 120));
		Assert.Equal(0, Heli.NumOfMissiles);
		Engine.Button(false);
		Engine.Frame();

		// With one homing missile loaded, the button at 100,290 selects weapon 2.
		Heli.NumOfHomingMissiles = 1;
		Click(100, 290);
		Assert.Equal(2, Heli.Weapon);
		Engine.Pointer(640, 500);
		Engine.Button(true);
		Assert.True(Until(() => Count(typeof(HomingMissile)) > 0, 60));
		Transform homing = ((HomingMissile)Object.FindObjectsOfType(typeof(HomingMissile))[0]).transform;
		Assert.Equal(0, Heli.NumOfHomingMissiles);
		// This is the angle to the barrels at launch; after 5 frames it must have shrunk by more
		// than a degree, which shows that the missile steers.
		float off = Vector3.Angle(homing.forward, barrels.transform.position - homing.position);
		Engine.Frames(5);
		Assert.True(Vector3.Angle(homing.forward, barrels.transform.position - homing.position) < off - 1);
	}

	[Fact]
	public void ShotCharacterExplodesAndDropsItsPowerUp ()
	{
		GameObject mi24 = Begin("Mission01");
		Character barrels = Find("Barrels").GetComponent<Character>();
		// Two child parts named Barrel, which the test expects to outlive the character's
		// destruction.
		GameObject[] parts = { new GameObject("Barrel"), new GameObject("Barrel") };
		foreach (GameObject part in parts) {
			part.transform.parent = barrels.transform;
		}
		Place(mi24, 0, 40, 120);
		Engine.Pointer(640, 500);
		Engine.Button(true);
		// First the life must drop under 1, then the object must be destroyed, leaving exactly one
		// explosion.
		Assert.True(Until(() => barrels.Life < 1, 120));
		Assert.True(Until(() => !barrels, 600));
		Assert.Equal(1, Count(typeof(Explosion)));
		Assert.True(parts[0] && parts[1]);
		GameObject cache = Find("MissileCache(Clone)");
		// The dropped cache lies at the helicopter's flying height Globals.HELICOPTER_Y, at x 0
		// and z 200.
		Assert.Equal(new Vector3(0, Globals.HELICOPTER_Y, 200), cache.transform.position);
	}

	[Fact]
	public void EnemiesAlertAimShootAndChase ()
	{
		GameObject mi24 = Begin("Mission02");
		GameObject bunker = Find("Bunker"), soldier = Find("Soldier");
		Place(mi24, -1980, 40, 0);
		Engine.Frames(2);
		// Within range the bunker joins the helicopter's enemy list and starts shooting.
		Assert.Contains(bunker, Heli.Enemies);
		Assert.True(Until(() => Count(typeof(Bullet)) > 0, 180));
		// Yaw from the bunker, taken at x -2050 and z -100, to the helicopter: atan2(70, 100) is
		// about 35 degrees, and the head gets a 10-degree margin.
		float toHeli = Mathf.Atan2(-1980 + 2050, 0 + 100) * Mathf.Rad2Deg;
		Assert.InRange(bunker.transform.Find("Head").eulerAngles.y, toHeli - 10, toHeli + 10);
		Vector3 start = soldier.transform.position;
		Engine.Frames(120);
		// Within 120 frames the soldier must run and close in by at least 5 units.
		Assert.True(soldier.animation.IsPlaying("run"));
		Assert.True(Vector3.Distance(soldier.transform.position, mi24.transform.position) < Vector3.Distance(start, mi24.transform.position) - 5);
		// At x -1700 the bunker is still in reach; at -1600 it is not, so the list drops it.
		Place(mi24, -1700, 40, -100);
		Engine.Frames(2);
		Assert.Contains(bunker, Heli.Enemies);
		Place(mi24, -1600, 40, -100);
		Engine.Frames(2);
		Assert.DoesNotContain(bunker, Heli.Enemies);
	}

	[Fact]
	public void FlyingOverPowerUpsCollectsThem ()
	{
		GameObject mi24 = Begin("Mission09");
		// Starting from 15 missiles, the pickups at -3000, -2000 must leave 20 missiles and 4
		// homing ones.
		Heli.NumOfMissiles = 15;
		Place(mi24, -3000, 40, -2000);
		Engine.Frames(2);
		Assert.Equal(20, Heli.NumOfMissiles);
		Assert.Equal(4, Heli.NumOfHomingMissiles);
		Character life = mi24.GetComponent<Character>();
		life.Life = 0.5f;
		// A cross copied from the Tank's power-up must restore life to 1 and be destroyed when
		// flown over.
		GameObject cross = (GameObject)Object.Instantiate(Find("Tank").GetComponent<Character>().powerUpResource);
		Place(cross, -3000, 40, -2000);
		Engine.Frames(2);
		Assert.Equal(1, life.Life);
		Assert.False(cross);
	}

	[Fact]
	public void HelicopterLandsTakesSoldiersAndUnloadsThem ()
	{
		GameObject mi24 = Begin("Mission02");
		// Enemies are cleared so that landing is allowed; Clear steps a frame itself.
		Clear("Enemy");
		Place(mi24, -1980, 40, -152);
		Engine.Frame();
		Assert.True(Shows("Press space to land!"));
		// The land button: the helicopter must sink below y 1, take 6 soldiers, then climb back
		// above 39.
		Click(640, 180);
		Assert.True(Until(() => mi24.transform.position.y < 1));
		Assert.True(Until(() => Heli.NumberOfPassengers == 6));
		Assert.True(Until(() => mi24.transform.position.y > 39));
		// The pointer is moved off the button before the flight to the unload area, where the
		// marker hint must show.
		Engine.Pointer(0, 0);
		Place(mi24, -106, 40, -700);
		Engine.Frames(2);
		Assert.True(Shows("All clear! land on the smoke marker!"));
	}

	[Fact]
	public void ClearedLastMissionFadesIntoWin ()
	{
		Begin("Mission10");
		Clear("Enemy");
		Engine.Frame();
		// Clearing all enemies completes Mission10, which must then fade into Win within 200
		// frames and refresh the ad.
		Assert.Equal("Mission accomplished!", GameObject.FindWithTag("Mission").GetComponent<Mission>().Objective);
		Assert.True(Until(() => Level == "Win", 200));
		Assert.True(Logged("AdMobAndroid.refreshAd()"));
	}

	[Fact]
	public void ShotDownHelicopterFailsTheMissionAndLoadsLose ()
	{
		GameObject mi24 = Begin("Mission02");
		// Life of 0.01 near the enemies lets the first hits end the mission; the failed level's
		// name must be kept for Lose's replay.
		mi24.GetComponent<Character>().Life = 0.01f;
		Place(mi24, -2000, 40, 100);
		Assert.True(Until(() => Shows("Mission failed!"), 600));
		Assert.True(Until(() => Level == "Lose", 200));
		Assert.Equal("Mission02", Globals.FAILED_MISSION);
	}

	[Fact]
	public void PauseStopsTimeOffersQuitAndRestart ()
	{
		Begin("Mission01");
		// Holding Escape for 30 frames must bring time to 0 and show the pause menu.
		Engine.Key(KeyCode.Escape, true);
		Engine.Frames(30);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("Press 'Back' again to continue") && Shows("QUIT") && Shows("RESTART MISSION"));
		Engine.Key(KeyCode.Escape, false);
		Engine.Frame();
		// P pressed after a released frame must bring time back to 1, and pressed again it pauses
		// once more.
		Engine.Key(KeyCode.P, true);
		Engine.Frames(30);
		Assert.Equal(1, Time.timeScale);
		Engine.Key(KeyCode.P, false);
		Engine.Frame();
		Engine.Key(KeyCode.P, true);
		Engine.Frames(30);
		// QUIT sets Engine.quit; RESTART MISSION must reload Mission01 and destroy the old
		// helicopter.
		Click(400, 575);
		Assert.True(Engine.quit);
		GameObject old = Find("MI24");
		Click(850, 575);
		Assert.Equal("Mission01", Level);
		Assert.False(old);
		Begin("Mission01");
		// On Android, Escape, the key Unity reports for Back, must pause too.
		Application.platform = RuntimePlatform.Android;
		Engine.Key(KeyCode.Escape, true);
		Engine.Frames(30);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SurvivalSpawnsAnEnemyEveryFiveSeconds ()
	{
		Begin("Survival");
		int before = Count(typeof(Enemy));
		// 31 seconds at 60 frames each; a spawn every five seconds gives six new enemies.
		Engine.Frames(60 * 31);
		Assert.Equal("Survival", Level);
		Object[] enemies = Object.FindObjectsOfType(typeof(Enemy));
		Assert.Equal(before + 6, enemies.Length);
		foreach (Enemy enemy in enemies) {
			// Every enemy must target the MI24 and stand near the ground, and at least one must
			// carry a power-up.
			Assert.Same(Find("MI24"), enemy.enemy);
			Assert.InRange(enemy.transform.position.y, 0, 2);
		}
		Assert.Contains(enemies, e => ((Enemy)e).GetComponent<Character>().powerUpResource != null);
	}

	[Fact]
	public void LoseScreenShowsAnAdThenReplaysOrQuits ()
	{
		// Set before Load, which does not reset it, so REPLAY MISSION has a level to load.
		Globals.FAILED_MISSION = "Mission03";
		Load("Lose");
		Engine.Frame();
		Assert.True(Shows("MISSION FAILED") && Shows("QUIT") && Shows("REPLAY MISSION"));
		Click(850, 575);
		Assert.Equal("Mission03", Level);
		// The replay must show an interstitial from one network or the other.
		Assert.True(Logged("AdMobAndroid.displayInterstital()") || Logged("MmediaAd.ShowInterstitialAd()"));
		Load("Lose");
		Engine.Frame();
		Click(400, 575);
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void WinScreenGoesBackToTheMenu ()
	{
		Load("Win");
		Engine.Frame();
		Assert.True(Shows("MISSION ACCOMPLISHED"));
		// The button at 620,640 must return to the menu.
		Click(620, 640);
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void AdListenerLogsEventsAndOutlivesLevels ()
	{
		Load("MainMenu");
		// Checked right after Load with no frame stepped: the listener must already have received
		// the interstitial.
		Assert.True(MmediaAdListener.receivedInt);
		Assert.True(Logged("MmediaAdListener - OnReceiveAdInterstitial() Fired."));
		Load("Lose");
		Engine.Frame();
		MmediaAd.Instance().ShowInterstitialAd();
		Assert.True(Logged("MmediaAdListener - OnPresentScreenInterstitial() Fired.") && Logged("MmediaAdListener - OnDismissScreenInterstitial() Fired."));
		// After Lose is loaded, exactly one listener remains, so it survives the level change
		// without doubling.
		Assert.Equal(1, Count(typeof(MmediaAdListener)));
	}

	[Fact]
	public void SceneryTurnsBobsOrbitsFollowsAndAnimates ()
	{
		Load("MainMenu");
		GameObject helicopter = Find("MainMenuHelicopter"), camera = Find("Main Camera");
		Engine.Frames(30);
		// After 30 frames the main rotor must stand at 100 degrees and the land animation at time
		// 10.
		Assert.Equal(100, helicopter.transform.Find("MainRotor").eulerAngles.y, 0);
		Assert.True(helicopter.animation.IsPlaying("land"));
		Assert.Equal(10, helicopter.animation["land"].time);
		Vector3 before = camera.transform.position;
		Engine.Frames(60);
		Assert.NotEqual(before, camera.transform.position);
		// The menu camera moves yet stays 30 units from the origin in the xz plane, within 2.
		Assert.Equal(30, Vector2.Distance(new Vector2(camera.transform.position.x, camera.transform.position.z), new Vector2(0, 0)), 2);

		Load("Win");
		Engine.Frames(60);
		GameObject win = Find("WinHelicopter");
		// The win helicopter must have moved off y 0 and turned off heading 0.
		Assert.NotEqual(0, win.transform.position.y);
		Assert.NotEqual(0, win.transform.eulerAngles.y);

		GameObject mi24 = Begin("Mission01");
		Engine.Frame();
		// The blob shadow projector must hang 50 above the helicopter.
		Assert.Equal(mi24.transform.position.y + 50, Find("Blob Shadow Projector").transform.position.y, 3);
		// The frame is read before stepping: at time 2.37, floor(23.7) is 23 and 23 % 15 is 8, so
		// the x offset is 8 % 5 * 0.2 = 0.6.
		int frame = Mathf.FloorToInt(Time.time * 10) % 15;
		Engine.Frame();
		Vector2 offset = Find("Moth").renderer.material.GetTextureOffset("_MainTex");
		Assert.Equal(frame % 5 * 0.2f, offset.x, 3);
	}
}
