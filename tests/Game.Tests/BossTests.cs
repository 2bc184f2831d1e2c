/*
 * Drives the boss level end to end. Each test loads Dungeon or BossScene through World, moves
 * players or sets fields directly, then advances the game with Program.Hold and checks transforms,
 * renderer alphas, enabled flags or the loaded level name. The expected values treat Hold amounts
 * as seconds, so 1/60f is one frame, and the timings below add up the holds made before each
 * check. Most tests read their state from the FightManager on the object named Boss: its flags,
 * dart launchers, beam, claw and prefab arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
	[Fact]
	public void CameraSitsMidwayAndZoomsOutWithTheDistance()
	{
		World.Dungeon(d => { });
		World.Put("Player1", -5, 0);
		World.Put("Player2", 4.18f, 0);
		Program.Hold(1/60f);
		Transform view = GameObject.Find("Main Camera").transform;
		// The camera sits at the midpoint of the two players, (-5 + 4.18) / 2 = -0.41, and keeps z
		// at -10.
		Assert.Equal(-0.41, view.position.x, 0.001);
		Assert.Equal(-10, view.position.z);
		// With a gap of 9.18 the size is 7.5; widening the gap to 20 below must raise it to 10.
		Assert.Equal(7.5, World.Get<Camera>("Main Camera").orthographicSize, 0.001);
		World.Put("Player2", 15, 0);
		Program.Hold(1/60f);
		Assert.Equal(10, World.Get<Camera>("Main Camera").orthographicSize, 0.001);
	}

	[Fact]
	public void DoorSlidesShutOnceBothPlayersAreAboveNineteen()
	{
		World.Load("BossScene");
		Transform door = GameObject.Find("Door").transform;
		World.Put("Player1", -1, 20);
		Program.Hold(0.5f);
		// One player above y 19 is not enough, so after half a second the door is still at its
		// start.
		Assert.Equal(-9.78, door.position.x, 0.001);
		World.Put("Player2", 1, 20);
		Program.Hold(0.5f);
		// With both players up, half a second moves the door 5 units, from -9.78 to -4.78.
		Assert.Equal(-4.78, door.position.x, 0.01);
		Program.Hold(1);
		// A further second leaves it between 0.22 and 0.39, about 10 units from the start; the
		// range leaves room for how the slide finishes.
		Assert.InRange(door.position.x, 0.22, 0.39);
	}

	[Fact]
	public void StairsLoadTheBossSceneWhileBothPlayersStandInThem()
	{
		World.Dungeon(d => { });
		World.Put("Player1", 10, 5);
		Program.Hold(0.1f);
		// Each player stands in the stairs at (10, 5) alone in turn, and the level stays Dungeon;
		// only both together load BossScene.
		World.Put("Player1", 0, 0);
		World.Put("Player2", 10, 5);
		Program.Hold(0.1f);
		Assert.Equal("Dungeon", Application.loadedLevelName);
		World.Put("Player1", 10, 5);
		Program.Hold(0.1f);
		Assert.Equal("BossScene", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerInTheWakeUpTriggerStartsTheIntroThatOpensTheEye()
	{
		World.Load("BossScene");
		FightManager fight = World.Get<FightManager>("Boss");
		Program.Hold(0.1f);
		// Nothing starts until a player enters the trigger at (0, 22).
		Assert.False(fight.wakingUp);
		World.Put("Player1", 0, 22);
		// Times from here on are counted from that entry: at 4.2 s the intro is running and the
		// claw is half faded in.
		Program.Hold(4.2f);
		Assert.True(fight.wakingUp);
		Assert.Equal(0.5, fight.claw.GetComponent<SpriteRenderer>().color.a, 0.01);
		Program.Hold(1.5f);
		// At 5.7 s the claw rotator is part way through its sweep; at 7.3 s the claw is gone, the
		// rotator rests at 349.06, the boss path has faded out and its blocker is on.
		Assert.InRange(fight.clawRotator.transform.eulerAngles.z, 250, 340);
		Program.Hold(1.6f);
		Assert.Equal(0, fight.claw.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(349.06, fight.clawRotator.transform.eulerAngles.z, 0.01);
		Assert.Equal(0, World.Get<SpriteRenderer>("BossPath").color.a, 0.02);
		Assert.True(fight.bossPathBlocker.enabled);
		Program.Hold(2);
		// At 9.3 s the iris is part way open but the eye is not yet open; by 11.5 s the fight is
		// active and waking has ended.
		Assert.InRange(GameObject.Find("Iris").transform.localScale.x, 0.15, 0.25);
		Assert.False(fight.eyeOpen);
		Program.Hold(2.2f);
		Assert.True(fight.eyeOpen);
		Assert.True(fight.bossActive);
		Assert.False(fight.wakingUp);
	}

	[Fact]
	public void OpenEyeFightsWithOneLauncherTheBeamAndAWaveUntilTheFallingFoeDies()
	{
		World.Load("BossScene");
		World.Put("Player1", -40, 0);
		World.Put("Player2", -38, 0);
		FightManager fight = World.Get<FightManager>("Boss");
		// Called directly, with no player in the wake-up trigger.
		fight.BeginEncounter();
		Program.Hold(11.5f);
		// Exactly one dart launcher is active at 11.5 s, and again at 21.5 s.
		Assert.Single(fight.dartLaunchers, launcher => launcher.active);
		Program.Hold(10);
		Assert.Single(fight.dartLaunchers, launcher => launcher.active);
		Assert.True(fight.beam.activeSelf);
		Assert.False(fight.GetComponent<BoxCollider2D>().enabled);
		// At this point there are eight Health components and exactly one RockHandler.
		Assert.Equal(2 + 1 + 5, Object.FindObjectsOfType<Health>().Length);
		RockHandler falling = Assert.Single(Object.FindObjectsOfType<RockHandler>());
		// Killing the falling foe while the boss has 40 health closes the eye within two frames:
		// the beam goes off, the boss collider comes back on, the launchers stop and the health
		// bar shows 40.
		fight.GetComponent<Health>().currentHealth = 40;
		falling.GetComponent<Health>().currentHealth = 0;
		Program.Hold(2/60f);
		Assert.False(fight.eyeOpen);
		Assert.False(fight.beam.activeSelf);
		Assert.True(fight.GetComponent<BoxCollider2D>().enabled);
		Assert.DoesNotContain(fight.dartLaunchers, launcher => launcher.active);
		Assert.Equal(40, World.Get<Slider>("BossHealthBar").value);
		// Almost eight seconds later the eye is still shut, the path blocker is off and the claw
		// is above 0.3 alpha; half a second after that the eye reopens and a new RockHandler
		// replaces the dead one.
		Program.Hold(7.9f);
		Assert.False(fight.eyeOpen);
		Assert.False(fight.bossPathBlocker.enabled);
		Assert.True(fight.claw.GetComponent<SpriteRenderer>().color.a > 0.3f);
		Program.Hold(0.5f);
		Assert.True(fight.eyeOpen);
		Assert.True(fight.bossPathBlocker.enabled);
		Assert.NotSame(falling, Assert.Single(Object.FindObjectsOfType<RockHandler>()));
	}

	[Fact]
	public void DeadBossFadesOutOverFourSecondsThenItsTextFadesIn()
	{
		World.Load("BossScene");
		// Times are counted from the moment health reaches 0.
		World.Get<Health>("Boss").currentHealth = 0;
		Program.Hold(2);
		// Halfway through a four-second fade, 1 - 2/4 = 0.5 for both boss and iris, while the text
		// is still hidden.
		Assert.Equal(0.5, World.Get<SpriteRenderer>("Boss").color.a, 0.01);
		Assert.Equal(0.5, World.Get<SpriteRenderer>("Iris").color.a, 0.01);
		Assert.Equal(0, World.Get<TextMesh>("Text").color.a);
		Program.Hold(3);
		Assert.False(World.Get<ParticleSystem>("BossFarts").enableEmission);
		// At 5 s the text has had one second of a four-second fade-in, 1/4 = 0.25, and the
		// particle emission has stopped.
		Assert.Equal(0.25, World.Get<TextMesh>("Text").color.a, 0.02);
	}

	[Fact]
	public void EyeAimsAtTheWatchedPlayerLessItsVelocityAndWarnsBeforeSwitching()
	{
		World.Load("BossScene");
		World.Get<FightManager>("Boss").eyeOpen = true;
		World.Put("Player1", -6, 30);
		World.Put("Player2", 6, 30);
		// One frame with Player1 moving right; the rotator's -53.97 degrees reads as 360 - 53.97
		// because eulerAngles wraps into 0 to 360.
		Program.Hold(1/60f, "P1Horizontal=1");
		Transform rotator = GameObject.Find("BeamRotator").transform;
		Assert.Equal(360 - 53.97, rotator.eulerAngles.z, 0.01);
		float eye = GameObject.Find("Eye").transform.localPosition.x;
		// The eye's x offset comes from Lerp over [-0.012, 0.012], at (70 - 53.97) / 140 along
		// that range; the iris moves twice as far.
		Assert.Equal(Mathf.Lerp(-0.012f, 0.012f, (70 - 53.97f)/140), eye, 0.0001);
		Assert.Equal(2*eye, GameObject.Find("Iris").transform.localPosition.x, 0.0001);
		ParticleSystem beam = World.Get<ParticleSystem>("Beam");
		float clear = 0, off = 0, time = 0;
		// Steps one frame at a time until the rotator swings over (z at most 180) or 11 s pass.
		// clear and off record the first time the beam alpha is 0 and the collider is off; each is
		// set only while it is still 0.
		while (rotator.eulerAngles.z > 180 && time < 11)
		{
			Program.Hold(1/60f);
			time += 1/60f;
			clear = clear == 0 && beam.startColor.a == 0 ? time : clear;
			off = off == 0 && !beam.GetComponent<BoxCollider2D>().enabled ? time : off;
		}
		// The switch comes 5 to 7.1 s in. The beam alpha reaches 0 two seconds before it and the
		// collider turns off 0.75 s before it; afterwards both are back on, aimed at 36.87
		// degrees.
		Assert.InRange(time, 5, 7.1);
		Assert.Equal(2, time - clear, 0.05);
		Assert.Equal(0.75, time - off, 0.05);
		Assert.Equal(36.87, rotator.eulerAngles.z, 0.05);
		Assert.True(beam.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(255, beam.startColor.a);
	}

	[Fact]
	public void PathFaderFadesOutWithTheDoorOnThenInWithTheDoorOff()
	{
		World.Load("BossScene");
		PathFader fader = World.Get<PathFader>("BossPath");
		SpriteRenderer path = World.Get<SpriteRenderer>("BossPath");
		BoxCollider2D door = World.Get<BoxCollider2D>("BossPathDoor");
		// The first StartFade fades the path out over about a second with the door collider on;
		// the second fades it back in and turns the door off at the end.
		fader.StartFade();
		Program.Hold(0.5f);
		Assert.Equal(0.5, path.color.a, 0.02);
		Assert.True(door.enabled);
		Program.Hold(0.6f);
		Assert.Equal(0, path.color.a, 0.02);
		fader.StartFade();
		Program.Hold(0.5f);
		Assert.Equal(0.5, path.color.a, 0.02);
		Assert.True(door.enabled);
		Program.Hold(0.6f);
		Assert.Equal(1, path.color.a, 0.02);
		Assert.False(door.enabled);
	}

	[Fact]
	public void FallingFoeGrowsItsShadowShowsLateThenWakesItsAI()
	{
		World.Load("BossScene");
		GameObject[] prefabs = World.Get<FightManager>("Boss").fallingEnemies;
		GameObject melee = World.Spawn(prefabs[0], 20, 30), ranged = World.Spawn(prefabs[1], 25, 30);
		Program.Hold(1.5f);
		// At 1.5 s the shadow scale is 0.5 × 0.2 = 0.1.
		Assert.Equal(0.5*0.2, melee.transform.Find("Shadow").localScale.x, 0.01);
		Program.Hold(1);
		// The sprite is hidden at 2.5 s and shown at 2.85 s with the AI still off; by 3.05 s the
		// AI and the sword renderer are on.
		Assert.False(melee.GetComponent<SpriteRenderer>().enabled);
		Program.Hold(0.35f);
		Assert.True(melee.GetComponent<SpriteRenderer>().enabled);
		Assert.False(melee.GetComponent<Enemy>().enabled);
		Program.Hold(0.2f);
		Assert.True(melee.GetComponent<Enemy>().enabled);
		Assert.True(melee.transform.Find("SwordPivot").Find("Sword").GetComponent<SpriteRenderer>().enabled);
		Assert.True(ranged.GetComponent<RangedEnemy>().enabled);
	}

	[Fact]
	public void ActiveLauncherFiresDartsStraightAcrossAtFiveTimesTheSpeed()
	{
		World.Load("BossScene");
		DartLauncher launcher = World.Get<FightManager>("Boss").dartLaunchers[1];
		launcher.active = true;
		// Three and a half seconds of an active launcher give three darts.
		Program.Hold(3.5f);
		EnemyProjectile[] darts = Object.FindObjectsOfType<EnemyProjectile>();
		Assert.Equal(3, darts.Length);
		foreach (EnemyProjectile dart in darts)
		{
			// Each dart stays parented to its launcher and flies left at speed 5, within 2.1 of y
			// 27, with a lifespan from 1 to 4.
			Assert.Same(launcher.transform, dart.transform.parent);
			Assert.Equal(new Vector2(-1, 0), dart.direction);
			Assert.Equal(5, dart.speed);
			Assert.InRange(dart.transform.position.y, 27 - 2.1, 27 + 2.1);
			Assert.InRange(dart.lifespan, 1, 4);
		}
	}

	[Fact]
	public void ClawTakesAllTheHealthOfAPlayerThatItTouches()
	{
		World.Load("BossScene");
		// A player placed on the claw at (9.82, 36.1) is at 0 health after one frame, and GameOver
		// loads on the next.
		World.Put("Player1", 9.82f, 36.1f);
		Program.Hold(1/60f);
		Assert.Equal(0, World.Get<Health>("Player1").currentHealth);
		Program.Hold(1/60f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}
}
