/*
 * Holds a list of prefabs; spawners pick one of them at random.
 */
using UnityEngine;

public class Elements : MonoBehaviour
{
    public GameObject[] elements;
}
