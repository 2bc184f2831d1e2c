/*
 * Gives a skill object a random type on Start and fills in its display name, description and mana
 * cost from that type. The fields are private and are set only through Start and assignData. Every
 * type currently gets a mana cost of 0.
 */
using UnityEngine;

public class Skill : MonoBehaviour {

    /// <summary>
    /// The values run from 0 to 19 with no gaps, which the random cast in Start relies on. Eleven
    /// of these names have a case in the string switch in PlayerSkills; SummonFamiliar, Whirlwind,
    /// Trap, PowerStrike, Bubble, Charge, Recall, ManaSpring and Vacuum have none there.
    /// </summary>
    enum SkillType { Blink=0, Fireball=1, Stealth=2, Bloodlust=3, FrostNova=4, HeroicStrength=5, FlashHeal=6, ChillingTouch=7, IcePath=8, FlameWall=9, SummonFamiliar=10, ManaLink=11, Whirlwind=12, Trap=13, PowerStrike=14, Bubble=15, Charge=16, Recall=17, ManaSpring=18, Vacuum=19}
    SkillType skillType;
    /// <summary>
    /// Holds the display name, which may contain spaces.
    /// </summary>
    string nameString;
    string description;
    int manaCost;
	// Use this for initialization
	void Start () {
        // The int overload of Random.Range excludes its maximum, so this yields 0..19 and each of
        // the 20 types is equally likely.
        skillType = (SkillType)UnityEngine.Random.Range(0, 20);
        assignData();
	}
	

	// Update is called once per frame
	void Update () {
	
	}

    void assignData()
    {
        // The cases are ordered by name, not by enum value, and cover all 20 types. Display names
        // can differ from the strings PlayerSkills switches on, for example "Chilling Touch" here
        // against "ChillingTouch" there.
        switch (skillType)
        {
            case SkillType.Blink:
                nameString = "Blink";
                description = "Teleport forward in the direction you are facing";
                // Every case sets manaCost to 0; the 25-mana charge that casts actually pay is
                // applied in PlayerSkills.
                manaCost = 0;
                break;
            case SkillType.Bloodlust:
                nameString = "Bloodlust";
                description = "Increase your attack speed for a short period";
                manaCost = 0;
                break;
            case SkillType.Bubble:
                nameString = "Bubble";
                description = "Create a bubble of protection that will block enemy projectiles";
                manaCost = 0;
                break;
            case SkillType.Charge:
                nameString = "Charge";
                description = "Rush forward in the direction you are facing and damage any enemy you hit";
                manaCost = 0;
                break;
            case SkillType.ChillingTouch:
                nameString = "Chilling Touch";
                description = "Make your attacks freeze enemies for a short period";
                manaCost = 0;
                break;
            case SkillType.Fireball:
                nameString = "Fireball";
                description = "Launch a ball of flame in the direction you are facing causing damage on impact";
                manaCost = 0;
                break;
            case SkillType.FlameWall:
                nameString = "Flame Wall";
                description = "Create a wall of fire that damages any enemy that passes through it";
                manaCost = 0;
                break;
            case SkillType.FlashHeal:
                nameString = "Flash Heal";
                description = "Heal yourself instantly for a portion of your health";
                manaCost = 0;
                break;
            case SkillType.FrostNova:
                nameString = "Frost Nova";
                description = "Freeze enemies within a certain radius around you";
                manaCost = 0;
                break;
            case SkillType.HeroicStrength:
                nameString = "Heroic Strength";
                description = "Increase your melee damage for a short period";
                manaCost = 0;
                break;
            case SkillType.IcePath:
                nameString = "Ice Path";
                description = "Freeze enemies that are in front of you";
                manaCost = 0;
                break;
            case SkillType.ManaLink:
                nameString = "Mana Link";
                description = "Instantly transfer a portion of your mana to your ally";
                manaCost = 0;
                break;
            case SkillType.PowerStrike:
                nameString = "Power Strike";
                description = "Make your next attack deal bonus damage";
                manaCost = 0;
                break;
            case SkillType.Recall:
                nameString = "Recall";
                description = "Teleport yourself to your teammate";
                manaCost = 0;
                break;
            case SkillType.ManaSpring:
                nameString = "Mana Spring";
                description = "Create a mana spring that will rejuvinate mana faster for those that are near";
                manaCost = 0;
                break;
            case SkillType.Stealth:
                nameString = "Stealth";
                description = "Vanish from your enemies for a short period";
                manaCost = 0;
                break;
            case SkillType.SummonFamiliar:
                nameString = "Summon Familiar";
                description = "Create an ally that will assist you in battle for a short period";
                manaCost = 0;
                break;
            case SkillType.Trap:
                nameString = "Trap";
                description = "Lay a trap that will damage the next enemy to walk over it";
                manaCost = 0;
                break;
            case SkillType.Vacuum:
                nameString = "Vacuum";
                description = "Create a vacuum force towards a projectile you launch to pull enemies together";
                manaCost = 0;
                break;
            case SkillType.Whirlwind:
                nameString = "Whirlwind";
                description = "Launch into a spin attack damaging enemies around you";
                manaCost = 0;
                break;
        }
    }
}
