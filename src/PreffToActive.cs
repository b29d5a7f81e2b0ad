/*
 * Every frame, turns each listed object on or off by comparing one integer pref with
 * conditionValue.
 */
using UnityEngine;

public class PreffToActive : MonoBehaviour
{
    public string preffName;
    public int conditionValue;
    public bool equals;
    public bool more;
    public GameObject[] toToggle;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // equals and more together test >=; equals alone tests ==; more alone tests >; neither
        // tests !=. With the pref and conditionValue both 3, only the >= and == modes activate the
        // objects.
        if (equals)
        {
            if (more)
            {
                for (int i = 0; i < toToggle.Length; i++)
                {
                    toToggle[i].SetActive(PlayerPrefs.GetInt(preffName) >= conditionValue);
                }
            }
            else
            {
                for (int i = 0; i < toToggle.Length; i++)
                {
                    toToggle[i].SetActive(PlayerPrefs.GetInt(preffName) == conditionValue);
                }
            }
        }
        else
        {
            if (more)
            {
                for (int i = 0; i < toToggle.Length; i++)
                {
                    toToggle[i].SetActive(PlayerPrefs.GetInt(preffName) > conditionValue);
                }
            }
            else
            {
                for (int i = 0; i < toToggle.Length; i++)
                {
                    toToggle[i].SetActive(PlayerPrefs.GetInt(preffName) != conditionValue);
                }
            }
        }
    }
}
