/*
 * Picks three distinct quests from QuestObject each day, creates them under QuestOrigin as quest1
 * to quest3 with the player set, and zeroes their saved progress when the day changes.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class QuestGenerator : MonoBehaviour
{
    [Header("Ref")]
    public DateTimeManager dateTime;
    public Transform QuestOrigin;
    public PlayerLook player;
    public GameObject[] QuestObject;
    private List<GameObject> possibleQuests;
    [SerializeField]
    private List<GameObject> currentQuests;

    private void Start()
    {
        possibleQuests = QuestObject.ToList();
        // Seeding with the day number makes the picks repeat for the whole day and change on a new
        // day; it also reseeds Unity's shared random state.
        Random.InitState(dateTime.day);
        int random = Random.Range(0, possibleQuests.Count);
        GenerateQuest(random, "quest1");
        // Each pick is removed before the next draw, so with 5 quests the draws range over 5, then
        // 4, then 3.
        possibleQuests.RemoveAt(random);


        random = Random.Range(0, possibleQuests.Count);
        GenerateQuest(random, "quest2");
        possibleQuests.RemoveAt(random);

        random = Random.Range(0, possibleQuests.Count);
        GenerateQuest(random, "quest3");
        possibleQuests.RemoveAt(random);

        if (PlayerPrefs.GetInt("prevDay") != dateTime.day)
        {
            // Progress and completed flags are keyed by quest1 to quest3, so they are cleared
            // whichever quests fill those slots today.
            ResetQuests();
            PlayerPrefs.SetInt("prevDay", dateTime.day);
        }
    }
    private void ResetQuests()
    {
        foreach(GameObject g in currentQuests)
        {
            PlayerPrefs.SetInt(g.GetComponent<Quest>().prefName, 0);
            PlayerPrefs.SetInt(g.GetComponent<Quest>().prefName + " completed", 0);
        }
    }
    public void GenerateQuest(int quest, string questPref)
    {
        // The index refers to the shrinking possibleQuests list, not to QuestObject.
        GameObject instance = Instantiate(possibleQuests[quest], QuestOrigin);
        currentQuests.Add(instance);
        Quest newQuest = instance.GetComponent<Quest>();
        newQuest.prefName = questPref;
        newQuest.player = player;
        
    }
}
