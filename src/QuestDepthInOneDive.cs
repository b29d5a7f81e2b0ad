/*
 * Adds one quest progress for each crash whose depth is at least requiredDepth, as reported
 * through the player's depthWhenCrashed event.
 */
using UnityEngine;

public class QuestDepthInOneDive : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    public float requiredDepth;
    

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        pl.depthWhenCrashed.AddListener(CountDepth);
    }

    public void CountDepth(float f)
    {
        if (f >= requiredDepth)
        {
            quest.AddProgress(1);
        }
    }
}
