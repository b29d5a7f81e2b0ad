using UnityEngine;
using TMPro;

/// <summary>
/// Appends a line to an on-screen log by adding a row prefab under the scroll content and growing
/// the content's height.
/// </summary>
public class GameDebug : MonoBehaviour
{
    public GameObject LineDebug;
    public RectTransform scrollContentObject;

    public void Log(string debug)
    {
        GameObject go = Instantiate(LineDebug, scrollContentObject);
        // The height is 100 per child. The new row is already parented, so the fifth line sets the
        // height to 500.
        scrollContentObject.sizeDelta = new Vector2(scrollContentObject.sizeDelta.x, scrollContentObject.transform.childCount*100);
        go.transform.GetChild(0).GetComponent<TMP_Text>().text = debug;
    }
}
