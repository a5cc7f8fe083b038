/*
 * A pickup that, when a Player-tagged collider enters, destroys itself if isDestroy is set and
 * reports its QuestType number to QuestManager.
 */
using UnityEngine;

public class QuestCollect : MonoBehaviour {

    public bool isDestroy;

    public enum QuestTyper
    {

        water,
        food,
        horse,

        /// <summary>
        /// Setting sheep to 4 leaves 3 free, the number GameUI reports for a birth.
        /// </summary>
        sheep = 4,
        goat,
        pig,
        cow,
        bull


    }

    public QuestTyper QuestType; 

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            DestroyMeat(true);
            QuestManager.instance.AddQuestCounter((int)QuestType);

        }
    }

    public void DestroyMeat(bool CanDestroy)
    {
        if (CanDestroy)
        {
            if (isDestroy)
                Destroy(gameObject);

        }
        CanDestroy = false;

    }
}
