using UnityEngine;
using Mirror;
using TMPro;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
