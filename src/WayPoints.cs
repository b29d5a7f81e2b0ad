/*
 * Append returns a new array one element longer. WayPoints uses it to gather children named
 * "WayPoint (n)", adding one per frame from n = 1 and stopping at the first missing number.
 */
using System.Collections.Generic;
using UnityEngine;
public static class Extensions
{
    public static T[] Append<T>(this T[] array, T item)
    {
        
        // A null array produces a one-element array holding item.
        if (array == null)
        {
            return new T[] { item };
        }
        T[] result = new T[array.Length + 1];
        array.CopyTo(result, 0);
        result[array.Length] = item;
        return result;
    }
}
public class WayPoints : MonoBehaviour
{
    public GameObject[] WayPoint;
    [SerializeField] int i = 1;
    void Start()
    {
        Debug.Log("WayPoint (" + i + ")");

    }

    void Update()
    {
        // With children numbered 1 to 3, three frames fill the array and i is left at 4, where the
        // search keeps checking.
        if (transform.Find("WayPoint (" + i + ")") != null)
        {
            WayPoint = WayPoint.Append(transform.Find("WayPoint (" + i + ")").gameObject);
            i++;

        }
    }
}
