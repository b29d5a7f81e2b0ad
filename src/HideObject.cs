using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shrinks the listed rects to zero scale when Use is called, and can set the terminal animator.
/// </summary>
public class HideObject : MonoBehaviour
{
    public RectTransform[] obj;
    public bool transition;

    public float transitionSpeed = 0.1f;

    [Header("Optional Terminal")]
    public Animator Terminal;

    public int TerminalInt;

    public void Use()
    {
        if(obj.Length != 0)
        {
            transition = true;
        }
        if(Terminal != null)
        {
            Terminal.SetInteger("Terminal", TerminalInt);
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        if (transition == true)
        {
            for(int i = 0;i < obj.Length; i++)
            {
                // An object below scale 1 shrinks by one step a frame until it reaches zero, and one
                // at scale 1 or more collapses to zero at once.
                if(obj[i].localScale.x < 1)
                {
                    obj[i].localScale = new Vector2(Mathf.Max(0, obj[i].localScale.x - transitionSpeed), Mathf.Max(0, obj[i].localScale.y - transitionSpeed));
                }
                else
                {
                    obj[i].localScale = new Vector2(0, 0);
                }
            }
            
            transition = System.Array.Exists(obj, o => o.localScale.x > 0);
        }
    }
}
