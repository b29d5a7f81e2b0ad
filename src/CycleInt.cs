/*
 * Steps a PlayerPrefs integer through 0 to max, wraps to 0 after max, and saves each new value on
 * Cycle.
 */
using UnityEngine;

public class CycleInt : MonoBehaviour
{
    private int i;
    public string prefName;
    public int max;
    void Start()
    {
        i = PlayerPrefs.GetInt(prefName);
    }
    public void Cycle()
    {
        i++;
        if(i > max)
        {
            i = 0;
        }
        PlayerPrefs.SetInt(prefName, i);
    }
}
