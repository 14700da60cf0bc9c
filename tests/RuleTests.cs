/*
 * Checks the rules under the jobs by reaching into game objects directly: path finding, the odds
 * of the banner choice, easing, landing checks, damage, objectives and the pause ramp. Each test
 * starts from Play.Load or Begin, then sets fields, places objects or calls methods, and steps
 * only the frames its rule needs.
 */
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

/// <summary>
/// The rules the jobs rest on: paths, easing and landing, helipads, damage, mission steps, pause.
/// </summary>
public class RuleTests
{
	[Fact]
	public void PathGoesAroundAnObstacleOrStraightWhenClear ()
	{
		Load("Mission02");
		Engine.Frame();
		AIWaypointMaster master = GameObject.FindWithTag("WaypointMaster").GetComponent<AIWaypointMaster>();
		Vector3 from = new Vector3(-1900, 1, -300), to = new Vector3(-1700, 1, -300);
		var path = master.FindPath(from, to);
		// Blocked at z -300, the path needs bends; both ends must be the given points, and no leg
		// may hit anything on the master's mask layers.
		Assert.True(path.Count > 2);
		Assert.Equal(from, path[0]);
		Assert.Equal(to, path[path.Count - 1]);
		for (int i = 1; i < path.Count; i++) {
			Assert.False(Physics.Linecast(path[i - 1], path[i], master.IgnoreLayerMask));
		}
		// At z -200 the line is clear, so the path is just its start and end.
		Assert.Equal(2, master.FindPath(new Vector3(-1900, 1, -200), new Vector3(-1700, 1, -200)).Count);
	}

	[Fact]
	public void MenuPicksTheFirstBannerNetworkAboutEightTimesInTen ()
	{
		int first = 0;
		Load("MainMenu");
		// Load seeds only once; over 200 menu loads the first network must be picked 140 to 180
		// times, which is 70 to 90 percent.
		for (int i = 0; i < 200; i++) {
			Engine.log.Clear();
			Engine.Load("MainMenu");
			first += Logged("AdMobAndroid.createBanner") ? 1 : 0;
		}
		Assert.InRange(first, 140, 180);
	}

	[Fact]
	public void EaseStopsAtItsGoalAndLandingNeedsAFittingPadNearAndNoEnemies ()
	{
		GameObject mi24 = Begin("Mission02");
		HelicopterController h = Heli;
		// The three cases fit (step, value, goal): 18 plus 5 would pass 20, so it stops there; 30
		// drops 5 to 25; 10 rises 2 to 12.
		Assert.Equal(20, h.Ease(5, 18, 20));
		Assert.Equal(25, h.Ease(5, 30, 20));
		Assert.Equal(12, h.Ease(2, 10, 20));
		Place(mi24, -1980, 40, -152);
		Engine.Frame();
		// At the pickup pad, landing waits on the enemies: with them cleared it is allowed, and
		// six passengers forbid it again.
		Assert.False(h.CanLand);
		Clear("Enemy");
		Assert.True(h.CanLand);
		h.NumberOfPassengers = 6;
		Assert.False(h.CanLand);
		// With six aboard, the unload pad at z -300 allows landing, but z -200 is too far off.
		Place(mi24, -106, 40, -300);
		Assert.True(h.CanLand);
		Place(mi24, -106, 40, -200);
		Assert.False(h.CanLand);
	}

	[Fact]
	public void UnloadingPadTakesThePassengersAndEndsTheMission ()
	{
		GameObject mi24 = Begin("Mission02");
		Heli.NumberOfPassengers = 6;
		Engine.Frame();
		Place(mi24, -106, 40, -300);
		Click(640, 180);
		Assert.True(Until(() => mi24.transform.position.y < 1));
		Assert.True(Until(() => Object.FindObjectsOfType(typeof(Hostage)).Length > 0 && ((Hostage)Object.FindObjectsOfType(typeof(Hostage))[6]).transform.position.y > -50));
		// Landed at the unload pad, the passengers must leave until none remain and the mission is
		// accomplished.
		Assert.True(Until(() => Heli.NumberOfPassengers == 0));
		Assert.Equal("Mission accomplished!", GameObject.FindWithTag("Mission").GetComponent<Mission>().Objective);
	}

	[Fact]
	public void MissileHurtsWhatItHitsAndEnemiesWithinFifteen ()
	{
		Begin("Mission10");
		GameObject bunker = Find("Bunker"), tank = Find("Tank"), sam = Find("SamSite");
		// The bunker, hit directly, must drop to 0.5; the tank 12 away, within 15, to 100/150; the
		// SAM site at 16 must stay untouched.
		Place(bunker, 0, 0, 0);
		Place(tank, 12, 0, 0);
		Place(sam, 0, 0, 16);
		GameObject missile = (GameObject)Object.Instantiate(Heli.missileResource);
		// On the AllyBullets layer so it counts as the player's missile.
		missile.layer = LayerMask.NameToLayer("AllyBullets");
		Place(missile, 0, 3, 0);
		Engine.Frames(2);
		Assert.Equal(0.5f, bunker.GetComponent<Character>().Life, 3);
		Assert.Equal(100 / 150f, tank.GetComponent<Character>().Life, 3);
		Assert.Equal(1, sam.GetComponent<Character>().Life);
		Assert.False(missile);
	}

	[Fact]
	public void ConvoyLeaderNeverDropsBelowAThird ()
	{
		Begin("Mission07");
		Character leader = GameObject.FindWithTag("Enemy6").GetComponent<Character>();
		// 1000 damage must not kill the leader: hit returns false and life stays at one third.
		Assert.False(leader.hit(1000));
		Assert.Equal(1 / 3f, leader.Life, 3);
	}

	[Fact]
	public void MissionObjectivesAdvanceAsTheirCodeSays ()
	{
		GameObject mi24 = Begin("Mission04");
		Mission mission = GameObject.FindWithTag("Mission").GetComponent<Mission>();
		// Mission04 starts with one passenger; destroying the tank and the humvee must advance the
		// objective.
		Assert.Equal(1, Heli.NumberOfPassengers);
		Object.Destroy(Find("Tank"));
		Object.Destroy(Find("Humvee"));
		Engine.Frames(2);
		Assert.Equal("Return captain back to base.", mission.Objective);
		Object.Destroy(Find("Soldier"));
		Engine.Frames(2);
		Assert.Equal("We have taken up shelter in secondary base. Bring The Captain here.", mission.Objective);
		// The second step also sets the mission boundaries to this rect.
		Assert.Equal(new Rect(-500, -2500, 1000, 3000), mission.Boundaries);

		Begin("Mission07");
		// Mission07 must end once the convoy leader is placed at z -8001.
		Place(GameObject.FindWithTag("Enemy6"), 0, 0, -8001);
		Engine.Frame();
		Assert.Equal("Mission accomplished!", GameObject.FindWithTag("Mission").GetComponent<Mission>().Objective);

		mi24 = Begin("Mission08");
		// Mission08 must end when the helicopter reaches 96, -2300.
		Place(mi24, 96, 40, -2300);
		Engine.Frame();
		Assert.Equal("Mission accomplished!", GameObject.FindWithTag("Mission").GetComponent<Mission>().Objective);

		mi24 = Begin("Mission01");
		// In Mission01, a life of 0.2 must be raised to 0.5 within one frame.
		mi24.GetComponent<Character>().Life = 0.2f;
		Engine.Frame();
		Assert.Equal(0.5f, mi24.GetComponent<Character>().Life);
	}

	[Fact]
	public void FlyingIntoAnObstacleDestroysTheHelicopter ()
	{
		GameObject mi24 = Begin("Mission01");
		// Placed at 300, -330, the helicopter hits an obstacle: two frames must destroy it, and
		// the mission is lost.
		Place(mi24, 300, 40, -330);
		Engine.Frames(2);
		Assert.False(mi24);
		Assert.True(Until(() => Level == "Lose", 200));
		Assert.Equal("Mission01", Globals.FAILED_MISSION);
	}

	[Fact]
	public void PauseRampsTimeDownAndBackUp ()
	{
		GameObject mi24 = Begin("Mission01");
		Engine.Key(KeyCode.Escape, true);
		Engine.Frames(2);
		// Two frames in, time must be at 0.96; by frame 26 it must reach 0; after a release and a
		// new press, ten frames must bring it to 0.36.
		Assert.Equal(0.96f, Time.timeScale, 3);
		Engine.Frames(24);
		Assert.Equal(0, Time.timeScale);
		Vector3 at = mi24.transform.position;
		Engine.Tilt(new Vector3(0, -0.2f, -0.9f));
		Engine.Frames(30);
		// While paused, a forward tilt must not move the helicopter.
		Assert.Equal(at, mi24.transform.position);
		Engine.Key(KeyCode.Escape, false);
		Engine.Frame();
		Engine.Key(KeyCode.Escape, true);
		Engine.Frames(10);
		Assert.Equal(0.36f, Time.timeScale, 3);
	}

	[Fact]
	public void TargetButtonCyclesThroughTheEnemies ()
	{
		GameObject mi24 = Begin("Mission01");
		Heli.NumOfHomingMissiles = 1;
		Click(100, 290);
		// With homing missiles picked, from -170, 100 a target must be chosen; the touch at
		// 150,400 must move to the next enemy, wrapping at the end of the list.
		Place(mi24, -170, 40, 100);
		Engine.Frames(2);
		GameObject first = Heli.Target;
		Assert.NotNull(first);
		Engine.Touch(150, 400);
		Engine.Frames(2);
		Engine.Lift();
		Engine.Frames(2);
		int index = Heli.Enemies.IndexOf(first);
		Assert.Same(Heli.Enemies[(index + 1) % Heli.Enemies.Count], Heli.Target);
	}
}
