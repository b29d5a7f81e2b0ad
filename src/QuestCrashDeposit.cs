/*
 * Adds one quest progress, with no cap, every time the player touches an object named objectName,
 * through the touchedObject event.
 */
using UnityEngine;

public class QuestCrashDeposit : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public string objectName;

    // Start is called before the first frame update
    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        pl.touchedObject.AddListener(CrashedInto);
       
    }
    public void CrashedInto(GameObject gameObject)
    {
        if (gameObject.name == objectName)
        {
            quest.AddProgress(1);
        }
    }
}
