/*
 * Mirrors a PlayerPrefs value into this object's TMP text every frame.
 */
using UnityEngine;
using TMPro;
public class PrefToText : MonoBehaviour
{
    public string pref;
    public bool isInt;
    void Update()
    {
        if (isInt)
        {
            GetComponent<TMP_Text>().text = PlayerPrefs.GetInt(pref).ToString();
        }
        else
        {
            // Example: 3.14159 times 100 rounds to 314, and dividing back gives 3.14.
            GetComponent<TMP_Text>().text = (((Mathf.Round(PlayerPrefs.GetFloat(pref) * 100)) / 100).ToString());
        }
    }
}
