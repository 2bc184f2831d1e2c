/*
 * Checks the skills that hit foes, and the two foe types Enemy and RangedEnemy, in the Dungeon
 * scene. Each test sets a player's skills through the World.Dungeon callback and places foes and
 * players by name. It then advances with Program.Hold, naming held inputs such as P1Fire1=1, and
 * asserts on positions, velocities, health and whether objects still exist. A destroyed Object
 * asserts false, which is how lifespans and deaths are checked.
 */
using UnityEngine;
using Xunit;

public class FoeTests
{
	[Fact]
	public void FireballFliesAlongTheWalkAndHurtsTheFirstEnemyOrGoesAfterItsLifespan()
	{
		World.Dungeon(d => d.p1.skill1 = "Fireball");
		Program.Hold(2/60f, "P1Fire1=1", "P1Vertical=1");
		GameObject ball = GameObject.Find("Fireball(Clone)");
		Assert.True(ball.GetComponent<PlayerProjectile>().p1);
		Program.Hold(1.9f);
		// After 1.9 s more the ball is near y 19, and 0.2 s later it has gone.
		Assert.Equal(19, ball.transform.position.y, 0.2);
		Program.Hold(0.2f);
		Assert.False(ball);
		Vector3 from = GameObject.Find("Player1").transform.position;
		// An enemy 4 units to the player's right takes the second ball; a second later its health
		// must be 10 and the ball gone.
		World.Put("Enemy", from.x + 4, from.y);
		Program.Hold(2/60f, "P1Fire1=1", "P1Horizontal=1");
		ball = GameObject.Find("Fireball(Clone)");
		Program.Hold(1);
		Assert.Equal(10, World.Get<Health>("Enemy").currentHealth);
		Assert.False(ball);
	}

	[Fact]
	public void IcePathTravelsTenASecondForFiveSecondsFreezingFoesThatThenStop()
	{
		World.Dungeon(d => d.p1.skill1 = "IcePath");
		World.Put("Enemy", 4, 0);
		World.Put("RangedEnemy", 6, 0.3f);
		Program.Hold(2/60f, "P1Fire1=1", "P1Horizontal=1");
		GameObject path = GameObject.Find("IcePath(Clone)");
		Program.Hold(1);
		// One second after the cast the path is near x 9, and it sits at z 10.
		Assert.Equal(9, path.transform.position.x, 0.3);
		Assert.Equal(10, path.transform.position.z);
		// Both foes in its way are stopped, tinted with blue's red component of 0, and marked
		// frozen.
		foreach (string name in new[] { "Enemy", "RangedEnemy" })
		{
			Assert.Equal(Vector2.zero, World.Get<Rigidbody2D>(name).velocity);
			Assert.Equal(Color.blue.r, World.Get<SpriteRenderer>(name).color.r);
		}
		Assert.True(World.Get<Enemy>("Enemy").frozen);
		Assert.True(World.Get<RangedEnemy>("RangedEnemy").frozen);
		// The path is still present about 4.83 s after the cast and gone by about 5.03 s; a cast
		// downward then points at 270 degrees.
		Program.Hold(3.8f);
		Assert.True(path);
		Program.Hold(0.2f);
		Assert.False(path);
		Program.Hold(1/60f, "P1Fire1=1", "P1Vertical=-1");
		Assert.Equal(270, GameObject.Find("IcePath(Clone)").transform.eulerAngles.z, 0.01);
	}

	[Fact]
	public void FlameWallBurnsOneHealthEachStepForFiveSeconds()
	{
		World.Dungeon(d => d.p1.skill1 = "FlameWall");
		World.Put("Enemy", 0, 0);
		Program.Hold(0.1f, "P1Fire1=1", "P1Vertical=-1");
		Assert.Equal(270, GameObject.Find("FlameWall(Clone)").transform.eulerAngles.z, 0.01);
		Health health = World.Get<Health>("Enemy");
		int before = health.currentHealth;
		// Five frames inside the wall cost five health, one per frame.
		Program.Hold(5/60f);
		Assert.Equal(before - 5, health.currentHealth);
		// The foe dies before the wall ends; the wall is still there at about 4.88 s and gone by
		// 5.08 s.
		Program.Hold(4.7f);
		Assert.False(health);
		Assert.True(GameObject.Find("FlameWall(Clone)"));
		Program.Hold(0.2f);
		Assert.False(GameObject.Find("FlameWall(Clone)"));
	}

	[Fact]
	public void MeleeFoeChasesTheNearerPlayerToElevenRadiiAndSpinsItsSword()
	{
		World.Dungeon(d => { });
		Transform foe = World.Put("Enemy", -1, 5);
		Program.Hold(2);
		// After 2 s the foe has closed to 11 × 0.15 = 1.65 from Player1.
		Assert.Equal(11*0.15f, Vector2.Distance(foe.position, GameObject.Find("Player1").transform.position), 0.1);
		float angle = foe.Find("SwordPivot").eulerAngles.z;
		Program.Hold(1/60f);
		// The sword pivot turns 10 degrees per frame; the % 360 matches the wrapped eulerAngles.
		Assert.Equal((angle + 10)%360, foe.Find("SwordPivot").eulerAngles.z, 0.01);
	}

	[Fact]
	public void FoesDoNotChaseWalledOffOrStealthedPlayers()
	{
		World.Dungeon(d => { d.p1.skill1 = "Stealth"; d.p2.skill1 = "Stealth"; });
		World.Put("Player1", -1, 2);
		World.Put("Player2", 1, 2);
		// With the foes at y 9.2, speeds stay below 2 and 1.5, so neither chases.
		World.Put("Enemy", -1, 9.2f);
		World.Put("RangedEnemy", 1, 9.2f);
		Program.Hold(0.1f);
		Assert.True(World.Get<Rigidbody2D>("Enemy").velocity.magnitude < 2);
		Assert.True(World.Get<Rigidbody2D>("RangedEnemy").velocity.magnitude < 1.5f);
		World.Put("Enemy", -1, 6);
		World.Put("RangedEnemy", 1, 6.5f);
		// Closer, but with both players stealthed, the foes still stay slow.
		Program.Hold(0.5f, "P1Fire1=1", "P2Fire1=1");
		Assert.True(World.Get<Rigidbody2D>("Enemy").velocity.magnitude < 2);
		Assert.True(World.Get<Rigidbody2D>("RangedEnemy").velocity.magnitude < 1.5f);
		// After 4 s the stealth has worn off, and the same positions now bring full chase speeds
		// of 3 and 2.
		Program.Hold(4);
		World.Put("Enemy", -1, 6);
		World.Put("RangedEnemy", 1, 6.5f);
		Program.Hold(0.1f);
		Assert.Equal(3, World.Get<Rigidbody2D>("Enemy").velocity.magnitude, 0.01);
		Assert.Equal(2, World.Get<Rigidbody2D>("RangedEnemy").velocity.magnitude, 0.01);
	}

	[Fact]
	public void WallHitWhileChasingShiftsTheTargetAlongTheWall()
	{
		foreach (string name in new[] { "Enemy", "RangedEnemy" })
		{
			foreach (WallOrientation orientation in new[] { WallOrientation.Horizontal, WallOrientation.Vertical })
			{
				World.Load("Dungeon");
				Transform foe = World.Put(name, 4, 2);
				Program.Hold(2/60f);
				// For each foe type and each wall orientation, a fresh Dungeon has a wall of that
				// orientation moved 0.6 above, or 0.6 to the right of, the foe.
				Wall wall = System.Array.Find(Object.FindObjectsOfType<Wall>(), w => w.orientation == orientation);
				bool flat = orientation == WallOrientation.Horizontal;
				wall.transform.position = foe.position + (flat ? new Vector3(0, 0.6f, 0) : new Vector3(0.6f, 0, 0));
				Program.Hold(1/60f);
				// The private target field is read after one frame. It must be shifted along the
				// wall by half the collider radius: in x for a horizontal wall, in y for a
				// vertical one.
				Vector2 target = (Vector2) World.Field(name == "Enemy" ? (object) foe.GetComponent<Enemy>() : foe.GetComponent<RangedEnemy>(), "target");
				float shift = 0.5f*foe.GetComponent<CircleCollider2D>().radius;
				Assert.Equal(flat ? foe.position.x + shift : foe.position.y + shift, flat ? target.x : target.y, 0.001);
			}
		}
	}

	[Fact]
	public void RangedFoeKeepsElevenRadiiOffAndThrowsEveryAttackSpeedSeconds()
	{
		World.Dungeon(d => { });
		Transform foe = World.Put("RangedEnemy", -1, 4);
		Health health = World.Get<Health>("Player1");
		Program.Hold(1.4f);
		// One shot of 5 lands by 1.4 s and the foe holds 11 × 0.3 = 3.3 from the player; another
		// shot lands by 2.1 s.
		Assert.Equal(95, health.currentHealth);
		Assert.Equal(11*0.3f, Vector2.Distance(foe.position, GameObject.Find("Player1").transform.position), 0.1);
		Program.Hold(0.7f);
		Assert.Equal(90, health.currentHealth);
	}

	[Fact]
	public void RangedFoeLeadsAMovingTargetWithItsFasterShot()
	{
		World.Dungeon(d => { });
		World.Put("RangedEnemy", -1, 4);
		Program.Hold(1/60f, "P1Horizontal=1");
		EnemyProjectile shot = GameObject.Find("EnemyProjectile(Clone)").GetComponent<EnemyProjectile>();
		// The shot speed is 5 plus 1.1 × 2 = 7.2, aimed along normalised (5, -4).
		Assert.Equal(5 + 1.1f*2, shot.speed, 0.001);
		Assert.Equal(new Vector2(5, -4).normalized.x, shot.direction.x, 0.001);
		Assert.Equal(new Vector2(5, -4).normalized.y, shot.direction.y, 0.001);
	}

	[Fact]
	public void FoeShotPassesFoesButNotWallsAndEndsWithItsLifespan()
	{
		World.Dungeon(d => { });
		GameObject prefab = World.Get<RangedEnemy>("RangedEnemy").projectilePrefab;
		GameObject passing = World.Spawn(prefab, -100, 100);
		// One shot spawns far off and is steered up; the other, at (0, 8), must be gone within a
		// second.
		GameObject stopped = World.Spawn(prefab, 0, 8);
		passing.GetComponent<EnemyProjectile>().direction = new Vector2(0, 1);
		Program.Hold(1);
		Assert.False(stopped);
		// The free shot climbs 5 units in that second and has expired by 3.1 s.
		Assert.Equal(105, passing.transform.position.y, 0.1);
		Program.Hold(2.1f);
		Assert.False(passing);
	}
}
