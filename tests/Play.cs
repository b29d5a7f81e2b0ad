/*
 * Static helpers shared by the tests. They load SampleScene with an optional pref wipe and a fixed
 * day, find single objects, run frames until a condition holds, place a tagged hit-layer object
 * ahead of the player and list a transform's direct children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the example's SampleScene and runs frames, as the Unity player would.
/// </summary>
public static class Play
{
    /// <summary>
    /// Passing false keeps PlayerPrefs so a reload acts as a later session. A day of 0 or more
    /// disables DateTimeManager before the first frame, so the assigned day stays in place; -1
    /// leaves the manager running.
    /// </summary>
    public static PlayerLook Sample(bool freshPrefs = true, int day = -1)
    {
        if (freshPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        Time.timeScale = 1;
        Host.FrameStep = 0.02f;
        Scenes.Register();
        Host.LoadScene("SampleScene");
        if (day >= 0)
        {
            DateTimeManager dateTime = Find<DateTimeManager>();
            dateTime.enabled = false;
            dateTime.day = day;
        }
        Host.Frame();
        return Find<PlayerLook>();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Runs at most frames frames and stops early once done holds. It checks done once more, so a
    /// condition met on the last frame still returns true.
    /// </summary>
    public static bool Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Host.Frame();
        }
        return done();
    }

    /// <summary>
    /// An object on the hit layer in the player's path, z units ahead, moving with the map.
    /// </summary>
    public static GameObject Ahead(PlayerLook player, string name, string tag, float z)
    {
        GameObject holder = new GameObject(name + "Holder");
        holder.transform.SetParent(player.map, false);
        holder.transform.position = new Vector3(0, 0, z);
        GameObject go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        go.tag = tag;
        go.layer = Scenes.HitLayer;
        go.AddComponent<Collider>().size = new Vector3(1, 1, 0.2f);
        return go;
    }

    public static List<Transform> Children(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            children.Add(parent.GetChild(i));
        }
        return children;
    }
}
