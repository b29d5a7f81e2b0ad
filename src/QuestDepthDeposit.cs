/*
 * Sends each crash depth straight into quest progress, so deeper crashes add more.
 */
using UnityEngine;

public class QuestDepthDeposit : MonoBehaviour
{
    public Quest quest;
    public PlayerLook pl;
    

    private void Start()
    {
        quest = GetComponent<Quest>();
        pl = GetComponent<Quest>().player;
        pl.depthWhenCrashed.AddListener(quest.AddProgress);
    }

}
