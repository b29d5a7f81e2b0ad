/*
 * Grants or charges integer PlayerPrefs values when Set or VoidSet is called. With conditional on,
 * each condition pref must be at least its conditionValue, tallied in a field that is reset after
 * every check. Only when all conditions pass and the cap test on the first target pref allows it
 * does Preff write the targets; if removeConditionValue is set, each cost is then subtracted. Set
 * reports success, while VoidSet does the same work without a result. Preff either overwrites or
 * adds value, then plays the optional granted animation and particles.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PreffSet : MonoBehaviour
{
    public string[] preffName;
    public bool SetValue;
    public int value;
    public int maxValue;
    public bool conditional;
    public string[] conditionPreffName;
    public int[] conditionValue;
    int amountOfConditionsThatMetTheirNumbers;
    public bool removeConditionValue;

    [Header("Debug")]
    public bool debug;
    public int SetValueDebug;
    public int conditionValueDebug;

    [Header("Optional animation")]
    public Animator anim;
    public ParticleSystem prtcl;
    private void Update()
    {
        // The debug fields end up holding the last pref in each array, because every loop pass
        // overwrites them.
        if (debug)
        {
            for (int i = 0; i < preffName.Length; i++)
            {
                SetValueDebug = PlayerPrefs.GetInt(preffName[i]);
            }
            for (int i = 0; i < conditionPreffName.Length; i++)
            {
                conditionValueDebug = PlayerPrefs.GetInt(conditionPreffName[i]);
            }
        }

    }
    public bool Set()
    {
        bool result = false;
        if (conditional)
        {
            Debug.Log(0);
            for (int i = 0; i < conditionPreffName.Length; i++)
            {
                
                // conditionValue is indexed in step with conditionPreffName, so it needs at least
                // as many entries. An empty condition list counts as all conditions met.
                if (PlayerPrefs.GetInt(conditionPreffName[i]) >= conditionValue[i])
                {
                    amountOfConditionsThatMetTheirNumbers++;
                }
            }
            if (amountOfConditionsThatMetTheirNumbers == conditionPreffName.Length)
            {
                // Only a sum exactly equal to maxValue refuses the call, and a maxValue of 0 turns
                // the test off. With 4 stored, value 1 and maxValue 5, the sum of 5 blocks the
                // call and returns false without the denied animation.
                if (PlayerPrefs.GetInt(preffName[0]) + value != maxValue || maxValue == 0)
                {
                    Preff();
                    result = true;
                    if (removeConditionValue)
                    {
                        for (int i = 0; i < conditionPreffName.Length; i++)
                        {
                            // Pays the costs: 120 stored with a condition of 50 leaves 70.
                            PlayerPrefs.SetInt(conditionPreffName[i], PlayerPrefs.GetInt(conditionPreffName[i]) - conditionValue[i]);
                            Debug.Log("Removed " + value + " from " + conditionPreffName[i]);

                        }
                    }
                }
            }
            else
            {
                Debug.Log("" + conditionPreffName + " is not meeting required value");

                if (anim != null)
                {
                    anim.Play("denied");
                }
            }
            Debug.Log(amountOfConditionsThatMetTheirNumbers + " amountOfConditionsThatMetTheirNumbers");
            // The tally is a field, so without this reset the next call would start from the
            // previous count.
            amountOfConditionsThatMetTheirNumbers = 0;
        }
        else
        {
            Preff();
            result = true;
        }
        return result;
    }
    public void VoidSet()
    {
        if (conditional)
        {
            for (int i = 0; i < conditionPreffName.Length; i++)
            {

                if (PlayerPrefs.GetInt(conditionPreffName[i]) >= conditionValue[i])
                {
                    amountOfConditionsThatMetTheirNumbers++;
                }
            }
            if (amountOfConditionsThatMetTheirNumbers == conditionPreffName.Length)
            {
                // Unlike Set, there is no exemption for a maxValue of 0 here, so with maxValue 0 a
                // sum of exactly 0 is refused.
                if (PlayerPrefs.GetInt(preffName[0]) + value != maxValue)
                {
                    Preff();

                    if (removeConditionValue)
                    {
                        for (int i = 0; i < conditionPreffName.Length; i++)
                        {
                            PlayerPrefs.SetInt(conditionPreffName[i], PlayerPrefs.GetInt(conditionPreffName[i]) - conditionValue[i]);
                            Debug.Log("Removed " + value + " from " + conditionPreffName[i]);

                        }
                    }
                }
            }
            else
            {
                Debug.Log("" + conditionPreffName + " is not meeting required value");

                if (anim != null)
                {
                    anim.Play("denied");
                }
            }
            Debug.Log(amountOfConditionsThatMetTheirNumbers + " amountOfConditionsThatMetTheirNumbers");
            amountOfConditionsThatMetTheirNumbers = 0;
        }
        else
        {
            Preff();
        }
    }
    void Preff()
    {
        Debug.Log(this.gameObject + " sets value");
        // SetValue true overwrites each target pref with value. SetValue false adds to what is
        // stored, so 3 plus a value of 2 becomes 5.
        if (SetValue)
        {
            for (int i = 0; i < preffName.Length; i++)
            {
                Debug.Log("Value is set from " + PlayerPrefs.GetInt(preffName[i]));
                PlayerPrefs.SetInt(preffName[i], value);
                Debug.Log("To " + PlayerPrefs.GetInt(preffName[i]));
            }
        }
        else
        {
            for (int i = 0; i < preffName.Length; i++)
            {
                Debug.Log("Value is set from " + PlayerPrefs.GetInt(preffName[i]));
                PlayerPrefs.SetInt(preffName[i], PlayerPrefs.GetInt(preffName[i]) + value);
                Debug.Log("Added " + value);
                Debug.Log("Result is " + PlayerPrefs.GetInt(preffName[i]));

            }

        }


        if (anim != null)
        {
            anim.Play("granted");
        }
        if (prtcl != null)
        {
            prtcl.Play();
        }
    }
}
