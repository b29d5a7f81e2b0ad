/*
 * Pops a UI element open or closed by stepping its scale between 0 and 1 by transitionSpeed each
 * frame. Show and Hide only set flags and play sounds, and Update performs the animation. Each
 * flag clears the other, so a later call takes over from an animation in progress.
 */
using UnityEngine;
public class ShowObject : MonoBehaviour
{
    public RectTransform obj;
    public float transitionSpeed = 0.1f;
    [SerializeField] AudioSource openingSound;
    [SerializeField] AudioSource closingSound;
    public bool startAsShown;
    public bool show;
    public bool hide;

    [Header("Optional Terminal")]
    public Animator Terminal;
    public int TerminalInt;
    private void Start()
    {
        // The inspector value is replaced with this object's own RectTransform.
        obj = GetComponent<RectTransform>();
        if (obj == null)
        {
            Debug.LogError("There is no rect transform on this object");
        }
        else
        {
            if (startAsShown)
            {
                 obj.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                Debug.Log("initial hide");
                obj.localScale = new Vector3(0, 0, 1);
            }
        }
    }
    public void Show()
    {
        show = true;
        hide = false;
        if (openingSound != null)
        {
            openingSound.Play();
        }
        if (Terminal != null)
        {
            // Sends TerminalInt to the optional animator's "trm" parameter on each Show. Hide
            // leaves that parameter unchanged.
            Terminal.SetInteger("trm", TerminalInt);
        }
    }
    public void Hide()
    {
        hide = true;
        if (closingSound != null)
        {
            closingSound.Play();
        }
        show = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (show && !hide)
        {
            if (obj.localScale.x < 1)
            {
                // The step is per frame, not per second. At 0.1, growing from 0 takes about ten
                // frames.
                obj.localScale = new Vector3(obj.localScale.x + transitionSpeed, obj.localScale.y + transitionSpeed, 1);

            }
            else
            {
                // Steps can overshoot 1, so the scale is clamped to exactly 1 and show is cleared
                // to stop growing.
                obj.localScale = new Vector3(1, 1, 1);
                show = false;
            }
        }
        if (hide && !show)
        {
            if (obj.localScale.x > 0)
            {
                obj.localScale = new Vector3(obj.localScale.x - transitionSpeed, obj.localScale.y - transitionSpeed, 1);

            }
            else
            {
                // Clamps to exactly 0 and clears hide so the element stays closed.
                obj.localScale = new Vector3(0, 0, 1);
                hide = false;
            }

        }
    }
}
