/*
 * Counts touched objects named objectName through the player's touchedObject event and adds one
 * quest progress when the count reaches hasToCollect.
 */
using UnityEngine;

public class QuestCrash : MonoBehaviour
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
        pl.touchedObject.AddListener(CrashedInto);
        
    }
    public void CrashedInto(GameObject gameObject)
    {
        Debug.Log("Crashed into " + gameObject.name);
        // Adds progress once: with 3 needed, the third match adds 1 and every later touch is
        // ignored.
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
