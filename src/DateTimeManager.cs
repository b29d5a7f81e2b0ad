/*
 * On start, records the current Unix time in seconds and the number of whole days since 1970.
 * EventSwitcher reads that day count.
 */
using UnityEngine;
using System;

public class DateTimeManager : MonoBehaviour
{
    public long unixTimestamp;
    public int day;
    void Start()
    {
        unixTimestamp = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        // The integer division already floors the result, so 172800 seconds gives day 2.
        day = Mathf.RoundToInt(unixTimestamp / 86400);
        Debug.Log(unixTimestamp);
    }
}
