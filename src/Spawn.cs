/*
 * Manages one track chunk. When General's countdown nears zero and fewer than maxSegmentsInScene
 * segments exist, the chunk builds one next chunk at its end point. It uses its own element set if
 * its zone is current, otherwise the current zone's set. Once the limit is reached, a chunk the
 * player entered and has since left is destroyed and the count drops. The chunk also reports
 * itself to the player as currentChunk and has every SpawnDependingOnOtherSpawn tied to it build
 * to match.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class Spawn : MonoBehaviour
{
    //General refs
    [Header("Ref on start")]
    public General general;
    public GameState gs;
    public PlayerLook player;

    //Object refs
    [Header("Ref")]
    public GameObject thisCunk;
    public Collider ChunkEnterace, ChunkCollider;
    public Transform end;

    //Spawnen settings and values
    [Header("Settings")]
    public bool DontDestroy = false;

    [Header("Data")]
    public Elements el;
    public int zoneId;

    [Header("Debug")]
    [SerializeField] bool built = false;
    [SerializeField] float t;
    [SerializeField] bool enteredChunk;

    // Start is called before the first frame update
    void Start()
    {
        if (general == null)
        {
            // Without an assigned General, it looks two parents up for one.
            general = transform.parent.parent.GetComponent<General>();
        }
        // player and gs are always taken from General here, replacing any Inspector values.
        player = general.player;
        gs = general.gs;
    }

    void Build(Elements elHere, bool forceOverride = false)
    {
        // The integer Random.Range excludes its maximum, so every element can be picked. An empty
        // list throws on the index.
        int index = Random.Range(0, elHere.elements.Length);

        Debug.Log("//");
        Debug.Log(transform.parent.name + " main builds index " + index + " name " + elHere.elements[index].name);

        // Parented to the map so the new chunk moves with it.
        GameObject go = Instantiate(elHere.elements[index], end.position, end.rotation, general.player.map);


        if (go.GetComponent<DestroyWithOtherObject>() != null) {
            // Ties the new chunk's lifetime to this chunk's thisCunk.
            go.GetComponent<DestroyWithOtherObject>().obj = thisCunk;
        }

        // Searches the whole scene on every build. Each dependant receives the picked index and
        // the forced flag.
        foreach (SpawnDependingOnOtherSpawn dependant in FindObjectsOfType<SpawnDependingOnOtherSpawn>())
        {
            if (dependant.dependsOnThisSpawn == this)
            {
                dependant.SpawnHere(index, forceOverride);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ChunkEnterace.bounds.Contains(player.transform.position))
        {
            player.currentChunk = transform;
            enteredChunk = true;
        }
        // Builds happen while the countdown is at or below 0.1. built limits each chunk to one
        // build.
        if (general.timeBeforeChunckLoad <= 0.1f && el != null)
        {
            Debug.Log("It's spawnin' time");
            if (general.SegementsInScene < general.maxSegmentsInScene)
            {
                Debug.Log(this.name + " says: Player in bounds");
                if (!built)
                {
                    if (zoneId == general.zoneNow)
                    {
                        Build(el);
                    }
                    else
                    {
                        // Out of zone: builds from the current zone's set and forces dependants
                        // onto their override set.
                        Build(general.el[general.zoneNow], true);
                    }

                    general.SegementsInScene += 1;
                    built = true;
                }
            }
            else if (general.SegementsInScene >= general.maxSegmentsInScene)
            {
                Debug.Log(this.name + " says: Player out of bounds");
                if (enteredChunk)
                {
                    // Destroyed only after the player has passed this chunk's entrance and is now
                    // outside its full collider.
                    if (!ChunkCollider.bounds.Contains(player.transform.position))
                    {
                        general.SegementsInScene -= 1;
                        Destroy(thisCunk);
                        Debug.Log(this.name + " gets destroyed");
                    }
                }
            }
        }
    }
}
