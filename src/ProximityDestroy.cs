using UnityEngine;

/// <summary>
/// Hides an object once the player enters the collider.
/// </summary>
public class ProximityDestroy : MonoBehaviour
{
    public Spawn spwn;
    public PlayerLook player;
    public General general;

    public GameObject ToTurnOff;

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

            // Stays hidden after the player leaves.
            if (colider.bounds.Contains(player.transform.position))
            {
                ToTurnOff.SetActive(false);
            }
        }
    }
}
