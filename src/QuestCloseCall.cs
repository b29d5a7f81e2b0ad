/*
 * Counts close-call events on objects named objectName and adds one quest progress when the count
 * reaches hasToCollect.
 */
using UnityEngine;

public class QuestCloseCall : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public string objectName;
    public int collected;
    public int hasToCollect;

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        // Subscribes in Start, so Quest.player must already be set, as QuestGenerator does right
        // after instantiating.
        pl.closeCallObject.AddListener(CrashedInto);
        
    }
    public void CrashedInto(GameObject gameObject)
    {
        Debug.Log("Crashed into " + gameObject.name);
        // Progress is added once: with 3 needed, the third match adds 1 and later calls are
        // skipped.
        if(collected < hasToCollect)
        {
            if (gameObject.name == objectName)
            {
                collected++;
            }
            if (collected >= hasToCollect)
            {
                quest.AddProgress(1);
            }
        }
        
    }
}
