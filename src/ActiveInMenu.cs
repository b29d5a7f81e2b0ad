/*
 * Shows or hides ToTrigger each frame by checking whether the shared game state equals gameState,
 * or gameState2 when useScnd is set; invert swaps which case shows it.
 */
using UnityEngine;

public class ActiveInMenu : MonoBehaviour
{
    public GameObject ToTrigger;
    [SerializeField]
    private PlayerLook pl;
    private GameState gs;
    public int gameState;

    public bool useScnd;
    public int gameState2;
    public bool invert;

    // Start is called before the first frame update
    void Start()
    {
        if(pl == null)
        {
            // With no PlayerLook assigned, the one on the object named Body is used, and its gs
            // supplies the state read every frame.
            pl = GameObject.Find("Body").GetComponent<PlayerLook>();
        }
        gs = pl.gs;
    }

    // Update is called once per frame
    void Update()
    {
        if (invert == false)
        {
            if (gs.State == gameState || (useScnd == true && gs.State == gameState2))
            {
                ToTrigger.SetActive(true);
            }
            else if (pl.enabled == true)
            {
                // The non-matching case acts only while the PlayerLook component is enabled;
                // otherwise the object keeps its last active state.
                ToTrigger.SetActive(false);
            }
        }
        else
        {
            if (gs.State == gameState || (useScnd == true && gs.State == gameState2))
            {
                ToTrigger.SetActive(false);
            }
            else if (pl.enabled == true)
            {
                ToTrigger.SetActive(true);
            }
        }
    }
}
