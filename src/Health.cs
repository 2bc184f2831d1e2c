using UnityEngine;

/// <summary>
/// Current and maximum health and mana of a player, a foe or the boss.
/// </summary>
public class Health : MonoBehaviour
{
	public int currentHealth;
	public int maxHealth;
	public int currentMana;
	public int maxMana;
}
