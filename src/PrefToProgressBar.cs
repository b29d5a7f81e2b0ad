/*
 * Sets a UI bar's width every frame from an integer PlayerPrefs value measured against maxPreff.
 * It also copies the saved value into preffNow whenever UpdatePreffNow is ticked.
 */
using UnityEngine;
using UnityEngine.UI;
public class PrefToProgressBar : MonoBehaviour
{
    public RectTransform bar;
    public float barLengthMin;
    public float barLengthMax;
    public string preffName;
    public int maxPreff;
    public int preffNow;
    public bool UpdatePreffNow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Runs in the editor while gizmos draw, so ticking UpdatePreffNow refreshes preffNow without
    /// entering play mode.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (UpdatePreffNow)
        {
            preffNow = PlayerPrefs.GetInt(preffName);
            UpdatePreffNow = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt(preffName) < maxPreff)
        {
            if (maxPreff > 0)
            {
                // Example with max 200, min 20 and a value of 5 out of 10: 200*5/10 = 100, times
                // 200/230 gives about 86.96, plus 20 gives about 106.96.
                bar.sizeDelta = new Vector2(((((barLengthMax * (PlayerPrefs.GetInt(preffName)) / maxPreff) * (barLengthMax / (barLengthMax + 1.5f * barLengthMin))) + barLengthMin)), bar.sizeDelta.y);
            }
            else
            {
                bar.sizeDelta = new Vector2(barLengthMax, bar.sizeDelta.y);
            }
        }
        else
        {
            // A value at or above maxPreff snaps straight to full length.
            bar.sizeDelta = new Vector2(barLengthMax, bar.sizeDelta.y);
        }
        
        if (UpdatePreffNow)
        {
            preffNow = PlayerPrefs.GetInt(preffName);
            UpdatePreffNow = false;
        }
    }
}
