/*
 * Shows the application's version, prefixed with "Ver. ", in this object's TMP text once at start.
 */
using UnityEngine;
using TMPro;
public class VerToText : MonoBehaviour
{
    void Start()
    {
        GetComponent<TMP_Text>().text= "Ver. " + Application.version;
    }
}
