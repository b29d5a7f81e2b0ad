/*
 * Holds the level generator's shared state: the element set for each zone, the current zone, the
 * segment count and a countdown that Spawn components watch to build chunks. Each physics step it
 * rescales the countdown's reset value by the player's speed. Once the player goes deeper than the
 * current zone's limit, it picks a random new zone.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class General : MonoBehaviour
{
    [Header("Data")]
    public Elements[] el;

    public float[] depthToZones;

    //General refs
    public PlayerLook player;
    public GameState gs;

    //Generator settings and values
    public float ChunckLoadTime = 1;
    float chunkLoadTemp;
    public int maxSegmentsInScene = 5;

    [Header("Track")]
    public int SegementsInScene;
    public int zoneNow;
    public float timeBeforeChunckLoad;

    void FixedUpdate()
    {

        // The reset value is proportional to speed. For example, velocity 4 with velocityMax 5 and
        // ChunckLoadTime 1 gives 0.8.
        chunkLoadTemp = player.velocity * ChunckLoadTime / player.velocityMax;

        if (player.currnetZoneDepth > depthToZones[zoneNow])
        {
            // The new zone may be the same as the old one. depthToZones needs an entry for every
            // index of el.
            zoneNow = Random.Range(0, el.Length);
            player.currnetZoneDepth = 0;
        }

        if (player.gs.State == State.Running)
        {
            // The countdown is refilled only after it drops below zero. Spawn's check for 0.1 or
            // less therefore holds on the steps just before the refill.
            if (timeBeforeChunckLoad < 0)
            {
                timeBeforeChunckLoad = chunkLoadTemp;
            }
            else
            {
                timeBeforeChunckLoad -= Time.deltaTime;
            }
        }
    }
}
