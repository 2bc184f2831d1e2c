/*
 * Loads BossScene once both players stand in this trigger at the same time. It tracks each player
 * by exact object name through enter and exit events.
 */
using UnityEngine;

public class Stairs : MonoBehaviour
{
    bool p1, p2;
    // Use this for initialization
    void Start()
    {
        p1 = false;
        p2 = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (p1 && p2)
        {
            Application.LoadLevel("BossScene");
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Player1")
        {
            p1 = true;
        }
        else if (col.gameObject.name == "Player2")
        {
            p2 = true;
        }
    }
    /// <summary>
    /// Leaving clears that player's flag, so the players must overlap the stairs together; one
    /// player waiting alone does nothing.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "Player1")
        {
            p1 = false;
        }
        else if (col.gameObject.name == "Player2")
        {
            p2 = false;
        }
    }
}
