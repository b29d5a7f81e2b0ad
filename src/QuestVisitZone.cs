/*
 * Adds one progress each time the player's current zone changes to zone; staying in that zone adds
 * nothing more.
 */
using UnityEngine;

public class QuestVisitZone : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public int zone;
    /// <summary>
    /// Starts at 0, so starting inside a non-zero target zone counts on the first frame, while a
    /// target of zone 0 counts only after leaving and coming back.
    /// </summary>
    private int zoneOld;

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
    }
    // Update is called once per frame
    void Update()
    {
        if (zoneOld != pl.generalGenerator.zoneNow)
        {
            if(pl.generalGenerator.zoneNow == zone)
            {
                quest.AddProgress(1);
            }
            
            zoneOld = pl.generalGenerator.zoneNow;
        }
    }
}
