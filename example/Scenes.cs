using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the engine would load it: the objects that the scripts look up,
/// with the inspector values that a scene gives them. Prefabs are built with the scene, then
/// hidden. Triggers and foes lie on layer 2 (Ignore Raycast) so that sight rays pass them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Store runs for GearSelect, Dungeon and BossScene alike, so each of these scenes gets a
	/// DataManager of its own. Any other name throws ArgumentException.
	/// </summary>
	public static void Build(string name)
	{
		switch (name)
		{
		case "Title":
			Title();
			break;
		case "GearSelect":
			Store();
			SkillTexts();
			break;
		case "Dungeon":
			Dungeon();
			break;
		case "BossScene":
			BossScene();
			break;
		case "GameOver":
			Make("GameOver", 0, 0, null).AddComponent<GameOver>().duration = 3;
			break;
		default:
			throw new System.ArgumentException("no scene named " + name);
		}
	}

	private static void Title()
	{
		GameObject text = Make("StoryText", 0, 0, null);
		text.AddComponent<TextMesh>().text = "Two heroes keep watch\nover the valley\nwhere the demon sleeps.";
		TitleScene story = text.AddComponent<TitleScene>();
		story.title = Make("TitleSprite", 0, 3, null);
		story.title.AddComponent<SpriteRenderer>();
		story.veil = Make("Veil", 0, 0, null);
		story.veil.AddComponent<SpriteRenderer>();
		story.p1 = Make("Hero1", -9, -4, null);
		story.p2 = Make("Hero2", -11, -4, null);
	}

	private static void Store()
	{
		Make("DataManager", 0, 0, null).AddComponent<DataManager>();
	}

	private static void SkillTexts()
	{
		GameObject one = Make("P1SkillText", -5, -3, null);
		one.AddComponent<TextMesh>();
		// Only the first text sets p1. The second keeps SkillText's initial value for it.
		one.AddComponent<SkillText>().p1 = true;
		GameObject two = Make("P2SkillText", 5, -3, null);
		two.AddComponent<TextMesh>();
		two.AddComponent<SkillText>();
	}

	private static void Dungeon()
	{
		Store();
		Heroes(0);
		SkillTexts();
		Melee("Enemy", -8, 5);
		Ranged("RangedEnemy", 8, -5, Shot("EnemyProjectile", 5));
		// The walls overlap at the corners. Horizontal ones span x from -13.5 to 13.5 and vertical
		// ones span y from -8.5 to 8.5, which leaves an inside of 25 by 15 (x within ±12.5, y
		// within ±7.5).
		Wall(0, 8, 27, 1, WallOrientation.Horizontal);
		Wall(0, -8, 27, 1, WallOrientation.Horizontal);
		Wall(-13, 0, 1, 17, WallOrientation.Vertical);
		Wall(13, 0, 1, 17, WallOrientation.Vertical);
		GameObject stairs = Make("Stairs", 10, 5, null);
		Box(stairs, 2, 2, true);
		stairs.AddComponent<Stairs>();
	}

	private static void BossScene()
	{
		Store();
		// The players start at y 14, which is 24 below the boss at y 38.
		Heroes(14);
		GameObject boss = Make("Boss", 0, 38, null);
		boss.tag = "Enemy";
		Health health = boss.AddComponent<Health>();
		health.maxHealth = health.currentHealth = 60;
		Box(boss, 6, 4, false);
		boss.AddComponent<SpriteRenderer>();
		FightManager fight = boss.AddComponent<FightManager>();
		fight.damagableInterval = 8;
		GameObject eye = Make("Eye", 0, 0, boss.transform);
		eye.AddComponent<SpriteRenderer>();
		eye.AddComponent<Eye>();
		GameObject iris = Make("Iris", 0, 0, eye.transform);
		iris.transform.localScale = new Vector3(0.085f, 0.3f, 1);
		iris.AddComponent<SpriteRenderer>();
		iris.AddComponent<IrisAnimator>();
		Make("BossFarts", 0, 0, boss.transform).AddComponent<ParticleSystem>();
		TextMesh text = Make("Text", 0, -3, boss.transform).AddComponent<TextMesh>();
		text.text = "The demon falls\nand the cycle is broken.";
		text.color = new Color(1, 1, 1, 0);
		GameObject wakeUp = Make("WakeUp", 0, -16, boss.transform);
		Box(wakeUp, 14, 2, true);
		wakeUp.AddComponent<WakeUp>();

		// The beam reaches the players' ground and hurts as an enemy sword does.
		fight.beam = Make("Beam", 0, -14, Make("BeamRotator", 0, 38, null).transform);
		// The rotator shares the boss's position (0, 38), so the beam swings about the boss.
		// Before any turn, the beam sits 14 below the rotator with a length of 12, so it covers y
		// 18 to 30.
		fight.beam.tag = "EnemySword";
		fight.beam.AddComponent<ParticleSystem>();
		Box(fight.beam, 2, 12, true);
		fight.clawRotator = Make("ClawRotator", 0, 38, null);
		// Turned by 349.0566986 degrees, the claw 10 to the right of (0, 38) lands at about (9.82,
		// 36.10). A player placed there is touched by it.
		fight.clawRotator.transform.eulerAngles = new Vector3(0, 0, 349.0566986f);
		fight.claw = Make("Claw", 10, 0, fight.clawRotator.transform);
		Box(fight.claw, 2, 2, true);
		// Alpha 0 keeps the claw unseen at the start.
		fight.claw.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		fight.claw.AddComponent<Claw>();
		GameObject dart = Shot("Dart", 1);
		// Both launchers share one dart prefab. The launcher at x -9 has direction 1 and the one
		// at x 9 has -1, so each fires toward the other side.
		fight.dartLaunchers = new[] { Launcher(-9, 27, 1, dart), Launcher(9, 27, -1, dart) };
		fight.bossPath = Make("BossPath", 0, 30, null);
		fight.bossPath.AddComponent<SpriteRenderer>();
		fight.bossPath.AddComponent<PathFader>().fadeTime = 1;
		// A solid box, so the door keeps its layer. Its collider starts off.
		fight.bossPathBlocker = Box(Make("BossPathDoor", 0, 0, fight.bossPath.transform), 4, 1, false);
		fight.bossPathBlocker.enabled = false;
		Make("Door", -9.78f, 19, null).AddComponent<Door>();
		fight.slider = Make("BossHealthBar", 0, 0, null);
		fight.slider.AddComponent<Slider>();

		// The boss scene has its own shot prefab, shared by the foe prefabs below.
		GameObject shot = Shot("EnemyProjectile", 5);
		fight.fallingEnemies = new[] { Falling(Melee("FallingEnemy", 0, 0)), Falling(Ranged("FallingRangedEnemy", 0, 0, shot)) };
		// Melee and Ranged return the AI component, so its gameObject is what gets hidden.
		fight.nonSpecialEnemies = new[] { Prefab(Melee("Enemy", 0, 0).gameObject), Prefab(Ranged("RangedEnemy", 0, 0, shot).gameObject) };
	}

	/// <summary>
	/// The two players with their sliders and skill prefabs, and the camera between them.
	/// </summary>
	private static void Heroes(float y)
	{
		// The three skill prefabs are built once and handed to both players.
		GameObject fireball = Prefab(Make("Fireball", 0, 0, null));
		Circle(fireball, 0.3f, true);
		PlayerProjectile flight = fireball.AddComponent<PlayerProjectile>();
		flight.speed = 10;
		flight.lifespan = 2;
		GameObject icePath = Prefab(Make("IcePath", 0, 0, null));
		Box(icePath, 1, 1, true);
		icePath.AddComponent<IcePath>();
		GameObject flameWall = Prefab(Make("FlameWall", 0, 0, null));
		Box(flameWall, 3, 1, true);
		flameWall.AddComponent<FlameWall>();
		foreach (PlayerID id in new[] { PlayerID.Player1, PlayerID.Player2 })
		{
			string name = id.ToString();
			// Player1 starts at x -1 and Player2 at x 1, at the given height. The camera starts
			// between them.
			GameObject player = Make(name, id == PlayerID.Player1 ? -1 : 1, y, null);
			player.tag = "Player";
			player.AddComponent<Rigidbody2D>();
			Circle(player, 0.5f, false);
			player.AddComponent<Health>();
			PlayerMovement movement = player.AddComponent<PlayerMovement>();
			movement.playersID = id;
			movement.hpSlider = Make(name + "HealthBar", 0, 0, null).AddComponent<Slider>();
			movement.manaSlider = Make(name + "ManaBar", 0, 0, null).AddComponent<Slider>();
			PlayerSkills skills = player.AddComponent<PlayerSkills>();
			skills.skillOne = player.AddComponent<Skill>();
			skills.skillTwo = player.AddComponent<Skill>();
			skills.fireball = fireball;
			skills.icePath = icePath;
			skills.flameWall = flameWall;
			// The player sword stays Untagged, unlike the EnemySword of a foe.
			GameObject sword = Sword(player, "Untagged");
			sword.AddComponent<PlayerSword>();
			skills.swordPivot = sword.transform.parent.gameObject;
		}
		GameObject view = Make("Main Camera", 0, y, null);
		view.AddComponent<Camera>();
		CameraScript follow = view.AddComponent<CameraScript>();
		follow.minSize = 5;
		follow.maxSize = 10;
	}

	/// <summary>
	/// A SwordPivot child holding a Sword with a trigger.
	/// </summary>
	private static GameObject Sword(GameObject owner, string tag)
	{
		GameObject pivot = Make("SwordPivot", 0, 0, owner.transform);
		// The sword sits one unit out along the pivot's x, so turning the pivot swings it around
		// its owner.
		GameObject sword = Make("Sword", 1, 0, pivot.transform);
		sword.tag = tag;
		Circle(sword, 0.3f, true);
		return sword;
	}

	/// <summary>
	/// A foe tagged Enemy on layer 2, so that its own sight rays pass it.
	/// </summary>
	private static GameObject Foe(string name, float x, float y, float radius)
	{
		GameObject foe = Make(name, x, y, null);
		foe.tag = "Enemy";
		// A solid collider leaves the layer as it is, so the foe stays on layer 2 after Circle.
		foe.layer = 2;
		foe.AddComponent<Rigidbody2D>();
		Circle(foe, radius, false);
		foe.AddComponent<SpriteRenderer>();
		Health health = foe.AddComponent<Health>();
		health.maxHealth = health.currentHealth = 30;
		return foe;
	}

	private static Enemy Melee(string name, float x, float y)
	{
		GameObject foe = Foe(name, x, y, 0.15f);
		Enemy ai = foe.AddComponent<Enemy>();
		ai.speedMultiplayer = 3;
		ai.sightDistance = 8;
		GameObject sword = Sword(foe, "EnemySword");
		sword.AddComponent<SpriteRenderer>();
		ai.swordPivot = sword.transform.parent.gameObject;
		return ai;
	}

	private static RangedEnemy Ranged(string name, float x, float y, GameObject shot)
	{
		RangedEnemy ai = Foe(name, x, y, 0.3f).AddComponent<RangedEnemy>();
		ai.speedMultiplayer = 2;
		ai.sightDistance = 8;
		ai.attackSpeed = 1.5f;
		ai.projectilePrefab = shot;
		return ai;
	}

	/// <summary>
	/// A falling foe: its AI disabled and its sprites hidden until RockHandler lands it.
	/// </summary>
	private static GameObject Falling(MonoBehaviour ai)
	{
		// The AI and sprites are turned off on the prefab itself, so every copy starts with them
		// off.
		GameObject foe = Prefab(ai.gameObject);
		ai.enabled = false;
		foe.GetComponent<SpriteRenderer>().enabled = false;
		Transform pivot = foe.transform.Find("SwordPivot");
		// Only melee foes have a SwordPivot. For ranged ones, Find gives null.
		if (pivot != null)
		{
			pivot.Find("Sword").GetComponent<SpriteRenderer>().enabled = false;
		}
		RockHandler rock = foe.AddComponent<RockHandler>();
		rock.fallTime = 3;
		rock.scaleToBig = 0.2f;
		// The shadow is a bare child with no components.
		Make("Shadow", 0, 0, foe.transform);
		return foe;
	}

	private static GameObject Shot(string name, float speed)
	{
		GameObject shot = Prefab(Make(name, 0, 0, null));
		shot.tag = "EnemyProjectile";
		Circle(shot, 0.2f, true);
		EnemyProjectile flight = shot.AddComponent<EnemyProjectile>();
		flight.speed = speed;
		flight.lifespan = 3;
		return shot;
	}

	private static DartLauncher Launcher(float x, float y, float direction, GameObject dart)
	{
		DartLauncher launcher = Make("DartLauncher", x, y, null).AddComponent<DartLauncher>();
		launcher.projectilePrefab = dart;
		launcher.directionModifier = direction;
		launcher.shotsPerSecond = 1;
		return launcher;
	}

	private static void Wall(float x, float y, float width, float height, WallOrientation orientation)
	{
		GameObject wall = Make("Wall", x, y, null);
		wall.tag = "Wall";
		Box(wall, width, height, false);
		wall.AddComponent<Wall>().orientation = orientation;
	}

	private static GameObject Make(string name, float x, float y, Transform parent)
	{
		GameObject o = new GameObject(name);
		// The parent is set first, then localPosition, so x and y count from the parent. The
		// parent setter keeps the world position, so the reverse order would leave x and y as
		// world values.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	private static GameObject Prefab(GameObject o)
	{
		// This only deactivates the object. It stays in the scene but drops out of Find and
		// FindObjectsOfType, which skip anything inactive in hierarchy, and so do its children.
		o.SetActive(false);
		return o;
	}

	private static BoxCollider2D Box(GameObject o, float width, float height, bool trigger)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		// Only triggers move to layer 2. A solid collider keeps the layer set before it, as in
		// Foe.
		o.layer = trigger ? 2 : o.layer;
		return box;
	}

	private static void Circle(GameObject o, float radius, bool trigger)
	{
		CircleCollider2D circle = o.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = trigger;
		o.layer = trigger ? 2 : o.layer;
	}
}
