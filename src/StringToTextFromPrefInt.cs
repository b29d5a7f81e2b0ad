using UnityEngine;
using UnityEngine.UI;
public class StringToTextFromPrefInt : MonoBehaviour
{
    public string prefName;
    public string[] text;
    Text txt;
    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // The pref is used as an index and must stay between 0 and text.Length - 1.
        txt.text = text[PlayerPrefs.GetInt(prefName)];
    }
}
