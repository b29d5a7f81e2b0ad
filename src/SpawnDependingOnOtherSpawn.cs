/*
 * Builds a piece that has to match what a parent Spawn built. When that Spawn calls SpawnHere with
 * its chosen index, this picks the override set if the index is listed or the override is forced,
 * and the default set otherwise. The piece is placed at end under the map and tied to the parent
 * chunk's lifetime.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class SpawnDependingOnOtherSpawn : MonoBehaviour
{
    //Spawnen settings and values

    public Spawn dependsOnThisSpawn;
    public int[] ConditionForOverrideElements;
    public Elements defaultEl;
    public Elements overrideEl;
    public Transform end;

    public void SpawnHere(int spawndOnOther, bool forceOverride = false)
    {
        bool overrided = false;

        Debug.Log(transform.parent.name + " dependance is told i is " + spawndOnOther);
        // With conditions {2, 5}, index 5 picks overrideEl and index 3 picks defaultEl.
        for (int i = 0; i < ConditionForOverrideElements.Length; i++)
        {
            if (spawndOnOther == ConditionForOverrideElements[i])
            {
                overrided = true;
                break;
            }
        }

        if (overrided | forceOverride)
        {
            Build(overrideEl);
            Debug.Log(transform.parent.name + " dependance builds blocked");
        }
        else
        {
            Build(defaultEl);
            Debug.Log(transform.parent.name + " dependance builds continue");
        }
    }

    void Build(Elements toBuildFrom)
    {
        int index = Random.Range(0, toBuildFrom.elements.Length);
        GameObject go = Instantiate(toBuildFrom.elements[index], end.position, end.rotation, dependsOnThisSpawn.player.map);

        if (go.GetComponent<DestroyWithOtherObject>() != null)
        {
            go.GetComponent<DestroyWithOtherObject>().obj = dependsOnThisSpawn.thisCunk;
        }
        Debug.Log("//");
    }
}
