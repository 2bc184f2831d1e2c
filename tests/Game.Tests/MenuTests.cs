/*
 * Covers the Title story, the skill and data setup in GearSelect, and the GameOver timer. The
 * Title and GameOver tests load a scene and check time-driven state after Program.Hold. The
 * DataManager tests act on DataManager.i and its p1 and p2 PlayerData, and read the fields of
 * PlayerData and Skill by reflection, through FieldInfo or World.Field.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleStoryRunsItsStepsThenLoadsGearSelect()
	{
		World.Load("Title");
		TextMesh text = World.Get<TextMesh>("StoryText");
		Transform hero = GameObject.Find("Hero1").transform;
		SpriteRenderer veil = World.Get<SpriteRenderer>("Veil");
		// Times are counted from the load: the veil is at 0.7 alpha at 1.5 s and gone by 5.1 s,
		// when the first story text shows with the hero at x -9.
		Program.Hold(1.5f);
		Assert.Equal(0.7, veil.color.a, 0.02);
		Program.Hold(3.6f);
		Assert.True(veil.color.a < 0.01);
		Assert.StartsWith("Every year", text.text);
		Assert.Equal(-9, hero.position.x);
		Program.Hold(5.1f);
		float x = hero.position.x;
		Program.Hold(1);
		// Between 10.2 s and 11.2 s the hero walks 6 units.
		Assert.Equal(x + 6, hero.position.x, 0.01);
		Assert.Equal(0, text.transform.position.y);
		Program.Hold(4);
		// At 15.2 s the text has dropped from y 0 to -5 and switched to size-24 credit text; the
		// title sprite is fully shown and scaled up.
		Assert.Equal(-5, text.transform.position.y);
		Assert.Equal(24, text.fontSize);
		Assert.StartsWith("by ", text.text);
		Assert.Equal(1, World.Get<SpriteRenderer>("TitleSprite").color.a);
		Assert.True(GameObject.Find("TitleSprite").transform.localScale.x > 1);
		Program.Hold(9.2f);
		// The level is still Title at 24.4 s and GearSelect by 24.7 s.
		Assert.Equal("Title", Application.loadedLevelName);
		Program.Hold(0.3f);
		Assert.Equal("GearSelect", Application.loadedLevelName);
	}

	[Fact]
	public void EachPlayerRollsTwoDifferentSkillsOutOfTheSwitch()
	{
		World.Load("GearSelect");
		string[] names = { "Fireball", "Stealth", "Bloodlust", "FrostNova", "HeroicStrength", "FlashHeal", "ChillingTouch", "IcePath", "FlameWall", "ManaLink" };
		// Forty rolls; each one checks that both players get two different names from the ten.
		for (int roll = 0; roll < 40; ++roll)
		{
			DataManager.i.GiveRandomSkills();
			foreach (DataManager.PlayerData player in new[] { DataManager.i.p1, DataManager.i.p2 })
			{
				Assert.Contains(player.skill1, names);
				Assert.Contains(player.skill2, names);
				Assert.NotEqual(player.skill1, player.skill2);
			}
		}
	}

	[Fact]
	public void ResetZeroesEveryStatOfBothPlayersAndKeepsTheSkills()
	{
		World.Load("GearSelect");
		object[] players = { DataManager.i.p1, DataManager.i.p2 };
		foreach (object player in players)
		{
			foreach (FieldInfo field in typeof(DataManager.PlayerData).GetFields())
			{
				// Every public field gets 5 if it is an int and Stealth otherwise; a field of any
				// type other than int or string would make SetValue throw.
				field.SetValue(player, field.FieldType == typeof(int) ? (object) 5 : "Stealth");
			}
		}
		// Writing the objects back matters if PlayerData is a value type, since SetValue on a
		// boxed copy changes only that box.
		DataManager.i.p1 = (DataManager.PlayerData) players[0];
		DataManager.i.p2 = (DataManager.PlayerData) players[1];
		DataManager.i.ResetData();
		foreach (object player in new object[] { DataManager.i.p1, DataManager.i.p2 })
		{
			foreach (FieldInfo field in typeof(DataManager.PlayerData).GetFields())
			{
				// After the reset, int fields are 0, skill fields keep Stealth and any other
				// string is empty.
				object expected = field.FieldType == typeof(int) ? 0 : field.Name.StartsWith("skill") ? "Stealth" : "";
				Assert.Equal(expected, field.GetValue(player));
			}
		}
	}

	[Fact]
	public void FirstStoreIsKeptAcrossLoadsAndALaterOneDestroysItself()
	{
		World.Load("GearSelect");
		DataManager first = DataManager.i;
		Application.LoadLevel("Dungeon");
		Program.Hold(2/60f);
		// After loading Dungeon and two frames, the same instance remains and no second
		// DataManager survives.
		Assert.Same(first, DataManager.i);
		Assert.Single(Object.FindObjectsOfType<DataManager>());
	}

	[Fact]
	public void SkillTextShowsItsPlayersTwoSkills()
	{
		World.Load("GearSelect");
		DataManager.i.p1.skill1 = "Stealth";
		DataManager.i.p1.skill2 = "IcePath";
		DataManager.i.p2.skill2 = "ManaLink";
		Program.Hold(1/60f);
		Assert.Equal("Stealth\nIcePath", World.Get<TextMesh>("P1SkillText").text);
		// Player2's first skill is empty in GearSelect, so its text begins with the newline.
		Assert.Equal("\nManaLink", World.Get<TextMesh>("P2SkillText").text);
	}

	[Fact]
	public void SkillCardsPickEachOfTheTwentyTypesWithNameDescriptionAndCost()
	{
		World.Load("GearSelect");
		GameObject deck = new GameObject("Deck");
		// Two hundred Skill components on one object must between them show all twenty names, none
		// of them null, each with a description and a mana cost of 0.
		for (int card = 0; card < 200; ++card)
		{
			deck.AddComponent<Skill>();
		}
		Program.Hold(1/60f);
		HashSet<object> names = new HashSet<object>();
		foreach (Skill card in Object.FindObjectsOfType<Skill>())
		{
			names.Add(World.Field(card, "nameString"));
			Assert.NotNull(World.Field(card, "description"));
			Assert.Equal(0, World.Field(card, "manaCost"));
		}
		Assert.Equal(20, names.Count);
		Assert.DoesNotContain(null, names);
	}

	[Fact]
	public void GearSelectLoadsAfterTheGameOverDuration()
	{
		World.Load("GameOver");
		GameObject.Find("GameOver").GetComponent<GameOver>().duration = 1;
		// With duration 1, the level is still GameOver at 0.98 s and is GearSelect by 1.02 s.
		Program.Hold(0.98f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Program.Hold(0.04f);
		Assert.Equal("GearSelect", Application.loadedLevelName);
	}
}
