/*
 * Adds one quest progress, with no cap, for every close-call event on an object named objectName,
 * through the player's closeCallObject event.
 */
using UnityEngine;

public class QuestCloseCallDeposit : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public string objectName;

    // Start is called before the first frame update
    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        pl.closeCallObject.AddListener(CrashedInto);
        
    }
    public void CrashedInto(GameObject gameObject)
    {
        if (gameObject.name == objectName)
        {
            quest.AddProgress(1);
        }
    }
}
