/*
 * Each frame marks the quest countable only while the saved Pick preference equals pickId.
 */
using UnityEngine;

public class QuestConditionPickaxe : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public int pickId;
    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;

    }
    private void Update()
    {
        quest.countable = (PlayerPrefs.GetInt("Pick") == pickId);
    }
}
