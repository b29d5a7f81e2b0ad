/*
 * Each frame marks the quest countable only while the player's generator reports zoneNow equal to
 * zone.
 */
using UnityEngine;

public class QuestConditionZone : MonoBehaviour
{

    public Quest quest;
    public PlayerLook pl;
    public int zone;

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
    }

    private void Update()
    {
        quest.countable = (pl.generalGenerator.zoneNow == zone);
    }
}
