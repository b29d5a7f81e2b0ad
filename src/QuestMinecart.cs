/*
 * Listens to the player's touchedObject event and only logs the name of each object touched; it
 * never changes quest progress.
 */
using UnityEngine;

public class QuestMinecart : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public string objectName;

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        pl.touchedObject.AddListener(CrashedInto);
        
    }
    public void CrashedInto(GameObject gameObject)
    {
        Debug.Log("Crashed into " + gameObject.name);
    }
}
