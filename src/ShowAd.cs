/*
 * Spawns a new instance of the assigned ad prefab each time Show is called.
 */
using UnityEngine;

public class ShowAd : MonoBehaviour
{
    public GameObject adToInstantiate;
    public void Show()
    {
        Instantiate(adToInstantiate);
    }
}
