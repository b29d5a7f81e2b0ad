using UnityEngine;

/// <summary>
/// Only gets its references; nothing uses eventLength or colider.
/// </summary>
public class ProximitySetEvent : MonoBehaviour
{
    public float eventLength = 100;
    public Spawn spwn;
    public PlayerLook player;
    public General general;

    public Collider colider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (general == null)
        {
            general = spwn.general;
        }
        else
        {
            if (player == null)
            {
                player = general.player;
            }
        }
    }
}
