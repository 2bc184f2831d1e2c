/*
 * Shows one player's two skill names, chosen by p1, in this object's TextMesh, one name per line.
 */
using UnityEngine;

public class SkillText : MonoBehaviour {

    public bool p1;

    void Start()
    {

    }
    /// <summary>
    /// The text is rebuilt every frame, so changes in DataManager appear without any other call.
    /// </summary>
    void Update()
    {
        if (p1)
        {
            this.GetComponent<TextMesh>().text = DataManager.i.p1.skill1 + "\n" + DataManager.i.p1.skill2;
        }
        else
        {
            this.GetComponent<TextMesh>().text = DataManager.i.p2.skill1 + "\n" + DataManager.i.p2.skill2;
        }
    }
}
