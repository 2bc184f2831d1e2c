/*
 * Holds both players' stats and skills in a single instance that survives scene loads, so data set
 * in one scene can be read in the next. Awake keeps the first instance in the static field and
 * destroys any later duplicate object. GiveRandomSkills draws two distinct skill names per player,
 * and ResetData zeros the numeric stats and weapon type.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
	/// <summary>
	/// This is a value type, but p1 and p2 are fields, so writes like i.p1.skill1 change the stored
	/// data directly rather than a copy.
	/// </summary>
	public struct PlayerData
	{
		public string skill1;
		public string skill2;

		public int str;
		public int intl;
		public int agi;

		public int hp;
		public int hpRegen;

		public int armor;

		public int mana;
		public int manaRegen;
		public int spellDmg;

		public int speed;

		public int atkSpeed;

		public int dodge;

		public string weaponType;
	}

	/// <summary>
	/// Set by the first DataManager to wake, and the instance that GiveRandomSkills writes into.
	/// </summary>
	public static DataManager i;
	
	public PlayerData p1;
	public PlayerData p2;

	void Awake()
	{
		// Any later DataManager destroys its whole game object, leaving the first as the only
		// holder of player data.
		if (!i)
		{
			i = this;			
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	private void Update ()
	{
	}

	/// <summary>
	/// Always writes into i's data, whichever instance it is called on.
	/// </summary>
	public void GiveRandomSkills ()
	{
		switch (Random.Range(2, 12))
		{
		case 1:
			i.p1.skill1 = "Blink";
			break;
		case 2:
			i.p1.skill1 = "Fireball";
			break;
		case 3:
			i.p1.skill1 = "Stealth";
			break;
		case 4:
			i.p1.skill1 = "Bloodlust";
			break;
		case 5:
			i.p1.skill1 = "FrostNova";
			break;
		case 6:
			i.p1.skill1 = "HeroicStrength";
			break;
		case 7:
			i.p1.skill1 = "FlashHeal";
			break;
		case 8:
			i.p1.skill1 = "ChillingTouch";
			break;
		case 9:
			i.p1.skill1 = "IcePath";
			break;
		case 10:
			i.p1.skill1 = "FlameWall";
			break;
		case 11:
			i.p1.skill1 = "ManaLink";
			break;
		}

		// Redraws the second skill until it differs from the first, so a player never holds the
		// same skill twice; the loop ends on the first different draw.
		do 
		{
			switch (Random.Range(2, 12))
			{
			case 1:
				i.p1.skill2 = "Blink";
				break;
			case 2:
				i.p1.skill2 = "Fireball";
				break;
			case 3:
				i.p1.skill2 = "Stealth";
				break;
			case 4:
				i.p1.skill2 = "Bloodlust";
				break;
			case 5:
				i.p1.skill2 = "FrostNova";
				break;
			case 6:
				i.p1.skill2 = "HeroicStrength";
				break;
			case 7:
				i.p1.skill2 = "FlashHeal";
				break;
			case 8:
				i.p1.skill2 = "ChillingTouch";
				break;
			case 9:
				i.p1.skill2 = "IcePath";
				break;
			case 10:
				i.p1.skill2 = "FlameWall";
				break;
			case 11:
				i.p1.skill2 = "ManaLink";
				break;
			}
		}
		while (i.p1.skill1 == i.p1.skill2);

		// Player 2 is drawn independently of player 1, so both players can share a skill.
		switch (Random.Range(2, 12))
		{
		case 1:
			i.p2.skill1 = "Blink";
			break;
		case 2:
			i.p2.skill1 = "Fireball";
			break;
		case 3:
			i.p2.skill1 = "Stealth";
			break;
		case 4:
			i.p2.skill1 = "Bloodlust";
			break;
		case 5:
			i.p2.skill1 = "FrostNova";
			break;
		case 6:
			i.p2.skill1 = "HeroicStrength";
			break;
		case 7:
			i.p2.skill1 = "FlashHeal";
			break;
		case 8:
			i.p2.skill1 = "ChillingTouch";
			break;
		case 9:
			i.p2.skill1 = "IcePath";
			break;
		case 10:
			i.p2.skill1 = "FlameWall";
			break;
		case 11:
			i.p2.skill1 = "ManaLink";
			break;
		}

		do 
		{
			switch (Random.Range(2, 12))
			{
			case 1:
				i.p2.skill2 = "Blink";
				break;
			case 2:
				i.p2.skill2 = "Fireball";
				break;
			case 3:
				i.p2.skill2 = "Stealth";
				break;
			case 4:
				i.p2.skill2 = "Bloodlust";
				break;
			case 5:
				i.p2.skill2 = "FrostNova";
				break;
			case 6:
				i.p2.skill2 = "HeroicStrength";
				break;
			case 7:
				i.p2.skill2 = "FlashHeal";
				break;
			case 8:
				i.p2.skill2 = "ChillingTouch";
				break;
			case 9:
				i.p2.skill2 = "IcePath";
				break;
			case 10:
				i.p2.skill2 = "FlameWall";
				break;
			case 11:
				i.p2.skill2 = "ManaLink";
				break;
			}
		}
		while (i.p2.skill1 == i.p2.skill2);
	}

	/// <summary>
	/// Leaves skill1 and skill2 untouched; only the stats and weapon type are cleared.
	/// </summary>
	public void ResetData()
	{
		p1.str = 0;
		p1.intl = 0;
		p1.agi = 0;
		
		p1.hp = 0;
		p1.hpRegen = 0;
		
		p1.armor = 0;
		
		p1.mana = 0;
		p1.manaRegen = 0;
		p1.spellDmg = 0;
		
		p1.speed = 0;
		
		p1.atkSpeed = 0;
		
		p1.dodge = 0;
		
		p1.weaponType = string.Empty;
		
		p2.str = 0;
		p2.intl = 0;
		p2.agi = 0;
		
		p2.hp = 0;
		p2.hpRegen = 0;
		
		p2.armor = 0;
		
		p2.mana = 0;
		p2.manaRegen = 0;
		p2.spellDmg = 0;
		
		p2.speed = 0;
		
		p2.atkSpeed = 0;
		
		p2.dodge = 0;
		
		p2.weaponType = string.Empty;
	}
}
