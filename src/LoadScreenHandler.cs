/*
 * Plays the load screen's open or close animation, choosing close on Awake when closeOnAwake is
 * set and open otherwise.
 */
using UnityEngine;

public class LoadScreenHandler : MonoBehaviour
{
    public Animator loadScreenAnim;
    public bool closeOnAwake;

    private void Awake()
    {
        if (closeOnAwake == true)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public void Open()
    {
        loadScreenAnim.Play("open");
    }
    public void Close()
    {
        loadScreenAnim.Play("close");
    }
}
