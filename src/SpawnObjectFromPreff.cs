/*
 * Keeps a single child made from toSpawn, picked by a saved integer. It can be created at start
 * from PreffNameForAwake, and when realTime is set it is recreated whenever PreffName's value
 * changes.
 */
using UnityEngine;

public class SpawnObjectFromPreff : MonoBehaviour
{
    public string PreffName;
    public string PreffNameForAwake;
    public GameObject[] toSpawn;
    public bool spawnOnAwake;
    public bool realTime;
    public GameObject spawned;

    public int PreffValue;
    public bool removeAnimator;
    public Elements getToSpawnFromHere;
    // Start is called before the first frame update
    void Start()
    {
        if(getToSpawnFromHere != null)
        {
            // An Elements source, when given, replaces the inspector list before any spawning.
            toSpawn = getToSpawnFromHere.elements;
        }
        if (spawnOnAwake == true)
        {
            Spawn(PreffNameForAwake);

        }
        // The cache is read from PreffNameForAwake, but Update compares it with PreffName, so with
        // different names the first realTime frame respawns if their values differ.
        PreffValue = PlayerPrefs.GetInt(PreffNameForAwake);
    }

    // Update is called once per frame
    void Update()
    {
        if (realTime == true)
        {
            if(PlayerPrefs.GetInt(PreffName) != PreffValue)
            {
                Spawn(PreffName);
                PreffValue = PlayerPrefs.GetInt(PreffName);
            }
        }
    }
    public void Spawn(string name)
    {
        // The previous object is destroyed before the new one is created; a saved value of 2
        // creates toSpawn[2].
        Destroy(spawned);
        spawned = Instantiate(toSpawn[PlayerPrefs.GetInt(name)], transform);
        if(removeAnimator == true)
        {
            spawned.GetComponent<Animator>().enabled = false;
        }
    }
}
