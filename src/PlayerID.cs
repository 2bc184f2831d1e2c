/*
 * Enumerates the two player identities used to tell players apart.
 */
using UnityEngine;

public enum PlayerID
{
	Player1,
	Player2
}
