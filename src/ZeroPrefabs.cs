/*
 * Erases every saved PlayerPrefs key and value when Zero is called.
 */
using UnityEngine;

public class ZeroPrefabs : MonoBehaviour
{
    public void Zero()
    {

        PlayerPrefs.DeleteAll();
    }
}
