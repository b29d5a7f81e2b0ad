using UnityEngine;

/// <summary>
/// Plays an animation while the player is inside the collider.
/// </summary>
public class ProximityAnimator : MonoBehaviour
{
    [SerializeField] Spawn spwn;
    public PlayerLook player;
    public General general;

    public Animator anim;
    public string toPlay;

    public Collider colider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The reference is taken from the spawner one frame before checks start, since the spawner
        // fills it in its own Start.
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
            
            // Plays again every frame while inside, so the animation restarts each frame.
            if (colider.bounds.Contains(player.transform.position))
            {
                anim.Play(toPlay);
            }
        }
    }
}
