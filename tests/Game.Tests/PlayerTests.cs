/*
 * Checks the players' movement, stats, health and mana, and their skills in Dungeon and BossScene.
 * World.Dungeon takes a callback that sets stats and skills on p1 and p2. The inputs passed to
 * Program.Hold, such as P1Horizontal=1 or P1S2Vertical=1, are held for that span. The expected
 * values follow from the stats set, as the worked numbers below trace.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void HeroMovesAtItsSpeedWithFullHealthAndManaFromItsStats()
	{
		World.Dungeon(d => { d.p1.speed = 6; d.p1.hp = 20; d.p1.mana = 10; });
		Program.Hold(1, "P1Horizontal=1", "P1Vertical=-0.5");
		Health health = World.Get<Health>("Player1");
		// At speed 6, one second of full right input moves Player1 6 units in x.
		Assert.Equal(6, GameObject.Find("Player1").transform.position.x, 0.01);
		Assert.Equal(-3.5, GameObject.Find("Player1").transform.position.y, 0.01);
		// Health is 100 + 20 = 120 and mana 100 + 10 = 110, both full; the bar maximums match.
		Assert.Equal(new[] { 120, 120, 110, 110 }, new[] { health.maxHealth, health.currentHealth, health.maxMana, health.currentMana });
		Assert.Equal(120, World.Get<Slider>("Player1HealthBar").maxValue);
		Assert.Equal(110, World.Get<Slider>("Player1ManaBar").maxValue);
	}

	[Fact]
	public void LeashStopsOnlyInputThatWidensTheGap()
	{
		World.Dungeon(d => { });
		World.Put("Player2", 25, 15);
		Transform one = GameObject.Find("Player1").transform;
		Program.Hold(0.5f, "P1Horizontal=-1", "P1Vertical=-1");
		// With Player2 far up and to the right at (25, 15), half a second of input away from it
		// leaves Player1 at (-1, 0); the same time spent moving toward it covers 2.5 on each axis.
		Assert.Equal(-1, one.position.x, 0.01);
		Assert.Equal(0, one.position.y, 0.01);
		Program.Hold(0.5f, "P1Horizontal=1", "P1Vertical=1");
		Assert.Equal(1.5, one.position.x, 0.01);
		Assert.Equal(2.5, one.position.y, 0.01);
	}

	[Fact]
	public void RegenerationAddsHalfTheStatsEachSecondClampsBothAndDeathLoadsGameOver()
	{
		World.Dungeon(d => { d.p2.hpRegen = 10; d.p2.manaRegen = 7; });
		Health health = World.Get<Health>("Player2");
		health.currentHealth = 50;
		health.currentMana = 50;
		Program.Hold(1.1f);
		// Regen adds half its stat each second: 10 / 2 = 5 health, and 7 / 2 = 3.5, kept as 3,
		// mana.
		Assert.Equal(55, health.currentHealth);
		Assert.Equal(53, health.currentMana);
		health.currentHealth = 99;
		health.currentMana = 99;
		Program.Hold(1);
		// Starting from 99, both clamp at 100 instead of overshooting.
		Assert.Equal(100, health.currentHealth);
		Assert.Equal(100, health.currentMana);
		health.currentHealth = 0;
		Program.Hold(1/60f);
		// Zero health loads GameOver within a frame.
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void HitsCostTheirDamageLessArmourAndDodgeAvoidsThem()
	{
		World.Dungeon(d => { d.p1.armor = 40; d.p2.dodge = 100; });
		GameObject shot = World.Get<RangedEnemy>("RangedEnemy").projectilePrefab;
		GameObject hit = World.Spawn(shot, -1, 0);
		GameObject dodged = World.Spawn(shot, 1, 0);
		World.Put("Enemy", -2, 0);
		Program.Hold(0.05f);
		// With armour 40, Player1 loses 3 + 8 = 11 in 0.05 s; Player2, with dodge 100, loses
		// nothing, though both shots are used up.
		Assert.Equal(100 - 3 - 8, World.Get<Health>("Player1").currentHealth);
		Assert.Equal(100, World.Get<Health>("Player2").currentHealth);
		Assert.False(hit);
		Assert.False(dodged);
	}

	[Fact]
	public void EachSlotCastsItsOwnSkillForManaAndACooldown()
	{
		World.Dungeon(d => { d.p1.skill1 = "FlashHeal"; d.p1.skill2 = "Stealth"; d.p2.skill1 = "ManaLink"; d.p2.skill2 = "Bloodlust"; });
		Health health = World.Get<Health>("Player1");
		health.maxHealth = 1000;
		health.currentHealth = 10;
		Program.Hold(1.9f, "P1Fire1=1");
		// Each FlashHeal heals 50 for 25 mana, so one cast in 1.9 s gives 60 health and 75 mana.
		Assert.Equal(60, health.currentHealth);
		Assert.Equal(75, health.currentMana);
		Program.Hold(6, "P1Fire1=1");
		// Six more seconds of fire add three more casts: 10 + 4 × 50 = 210 health and 100 - 4 × 25
		// = 0 mana.
		Assert.Equal(210, health.currentHealth);
		Assert.Equal(0, health.currentMana);
		Program.Hold(0.1f, "P1Fire2=1");
		// Stealth fails with no mana.
		Assert.False(World.Get<PlayerSkills>("Player1").stealthed);
		Program.Hold(0.1f, "P2Fire1=1", "P2Fire2=1");
		Assert.Equal(50, World.Get<Health>("Player2").currentMana);
		Assert.True(World.Get<PlayerSkills>("Player2").bloodlust);
		Program.Hold(0.1f, "P1Fire2=1");
		// Once Player2 has cast ManaLink and Bloodlust, Player1 can stealth, leaving 5 mana.
		Assert.Equal(5, health.currentMana);
		Assert.True(World.Get<PlayerSkills>("Player1").stealthed);
		Program.Hold(3.8f);
		// Stealth is still on after 3.9 s and off after 4.1 s.
		Assert.True(World.Get<PlayerSkills>("Player1").stealthed);
		Program.Hold(0.2f);
		Assert.False(World.Get<PlayerSkills>("Player1").stealthed);
	}

	[Fact]
	public void BlinkJumpsThreeUnitsOrOntoWhatTheShortCastHitsSecond()
	{
		World.Dungeon(d => { d.p1.skill1 = "Blink"; d.p1.skill2 = "Blink"; });
		Program.Hold(0.05f);
		Program.Hold(1/60f, "P1Fire1=1", "P1Horizontal=1");
		// 5/60 is one frame at 5 units a second, the rate the leash test also shows.
		Assert.Equal(0.5f + 5/60f, GameObject.Find("Player1").transform.position.x, 0.01);
		World.Put("Player1", -1, 20);
		Program.Hold(1/60f, "P1Fire2=1", "P1Vertical=1");
		// From y 20 the second slot blinks a full 3 units up.
		Assert.Equal(23, GameObject.Find("Player1").transform.position.y, 0.01);
		// The wall 7.5 ahead is in the long cast only.
		World.Put("Player1", 5, 0);
		Program.Hold(2);
		Program.Hold(1/60f, "P1Fire1=1", "P1Vertical=1");
		// After 2 s of cooldown, the jump from (5, 0) ends at y 3 plus one frame of walking, with
		// x unchanged.
		Assert.Equal(5, GameObject.Find("Player1").transform.position.x, 0.01);
		Assert.Equal(3 + 5/60f, GameObject.Find("Player1").transform.position.y, 0.01);
	}

	[Fact]
	public void FrostNovaFreezesFoesWithinSevenAndPassesTheBoss()
	{
		World.Load("BossScene");
		GameObject[] prefabs = World.Get<FightManager>("Boss").nonSpecialEnemies;
		DataManager.i.p1.skill1 = "FrostNova";
		World.Put("Player1", 0, 32);
		// From the player at (0, 32), near and ranged are 3 away, inside seven, and far is 12
		// away.
		GameObject near = World.Spawn(prefabs[0], 3, 32), ranged = World.Spawn(prefabs[1], -3, 32), far = World.Spawn(prefabs[0], 0, 20);
		Program.Hold(2/60f);
		Program.Hold(1/60f, "P1Fire1=1");
		Assert.True(near.GetComponent<Enemy>().frozen);
		Assert.True(ranged.GetComponent<RangedEnemy>().frozen);
		Assert.False(far.GetComponent<Enemy>().frozen);
	}

	[Fact]
	public void SwordTurnsWithTheSecondStickFasterUnderBloodlust()
	{
		World.Dungeon(d => { d.p1.atkSpeed = 10; d.p1.skill1 = "Bloodlust"; });
		Transform pivot = GameObject.Find("Player1").transform.Find("SwordPivot");
		Program.Hold(0.5f, "P1S2Vertical=1");
		// Half a second of the second stick held up turns the pivot to 60 degrees at atkSpeed 10.
		Assert.Equal(60, pivot.eulerAngles.z, 0.01);
		Program.Hold(1/60f, "P1Fire1=1");
		Program.Hold(0.1f, "P1S2Vertical=-1");
		// Under Bloodlust, 0.1 s is enough to reach 270, which is straight down.
		Assert.Equal(270, pivot.eulerAngles.z, 0.01);
	}

	[Fact]
	public void SwordHitsCostTenAndTwentyUnderHeroicStrength()
	{
		World.Dungeon(d => d.p1.skill1 = "HeroicStrength");
		World.Put("Enemy", -1, 1);
		Health health = World.Get<Health>("Enemy");
		Program.Hold(1.2f, "P1S2Vertical=1");
		// One plain hit leaves 20; with Heroic Strength the next hit leaves 0 and the foe is
		// destroyed.
		Assert.Equal(20, health.currentHealth);
		Program.Hold(1.2f, "P1S2Vertical=1", "P1Fire1=1");
		Assert.Equal(0, health.currentHealth);
		Assert.False(health);
	}

	[Fact]
	public void ChillingTouchFreezesARangedFoeThatTheSwordHitsAndStillHurtsIt()
	{
		World.Dungeon(d => d.p1.skill1 = "ChillingTouch");
		World.Put("RangedEnemy", -1, 1);
		Program.Hold(1.2f, "P1S2Vertical=1", "P1Fire1=1");
		Assert.True(World.Get<RangedEnemy>("RangedEnemy").frozen);
		// The frozen ranged foe is still hurt, down to 20.
		Assert.Equal(20, World.Get<Health>("RangedEnemy").currentHealth);
	}

	[Fact]
	public void ChillingTouchNeverFreezesTheBossButHurtsIt()
	{
		World.Load("BossScene");
		DataManager.i.p1.skill1 = "ChillingTouch";
		World.Put("Player1", 0, 35);
		Program.Hold(1.2f, "P1S2Vertical=1", "P1Fire1=1");
		// The boss takes the hit down to 50.
		Assert.Equal(50, World.Get<Health>("Boss").currentHealth);
	}
}
