/*
 * On start, instantiates one randomly chosen entry of toSpawn as a child. A null entry spawns
 * nothing.
 */
using UnityEngine;

public class SpawnSmall : MonoBehaviour
{
    public GameObject[] toSpawn;
    bool spawned;
    // Start is called before the first frame update
    void Start()
    {
        // The first call sets spawned and calls Start once more, so the spawn happens in that
        // second call.
        if (spawned)
        {
            int i = Random.Range(0, toSpawn.Length);
            if (toSpawn[i] != null)
            {
                Instantiate(toSpawn[i], transform);
            }
        }
        else
        {
            spawned = true;
            Start();
        }
    }
}
