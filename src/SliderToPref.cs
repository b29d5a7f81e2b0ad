/*
 * Loads a float pref into the slider at start, then writes the slider's value back to that pref
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderToPref : MonoBehaviour
{
    public string pref;
    void Start()
    {
        GetComponent<Slider>().value = PlayerPrefs.GetFloat(pref);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetFloat(pref, GetComponent<Slider>().value);
    }
}
