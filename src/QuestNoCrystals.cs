/*
 * Each frame, once the player's depthAfterCrystal exceeds needed, adds one quest progress and
 * zeroes that counter, so the next award needs the full distance again.
 */
using UnityEngine;

public class QuestNoCrystals : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public float needed;


    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        
    }

    private void Update()
    {
        HasntPickedUpCrystalsFor();
    }

    public void HasntPickedUpCrystalsFor()
    {
        if(pl.depthAfterCrystal > needed)
        {
            quest.AddProgress(1);
            pl.depthAfterCrystal = 0;
        }
    }
}
