/*
 * Pause state is set by Stop, Continue and Set, or toggled with Escape. Update applies it: pausing
 * pauses the music once the game has started, shows the panel, plays appear, and freezes time
 * after half a second. Resuming reverses each of these steps.
 */
using UnityEngine;

/// <summary>
/// Pauses and resumes the game, with the flags pauseApplied and resumeApplied making sure each
/// transition runs only once.
/// </summary>
public class Pause : MonoBehaviour
{
    public PlayerLook player;
    public ShowObject onOnPause;
    public AudioSource music;
    /// <summary>
    /// 1 means paused and 0 means running.
    /// </summary>
    public int pause;

    /// <summary>
    /// Both flags start true, so the first unpaused frame does not play the disappear animation.
    /// </summary>
    private bool pauseApplied = true;
    private bool resumeApplied = true;
    /// <summary>
    /// Seconds since pausing; the time scale drops to 0 only after this passes 0.5, so the first
    /// half second of pause still runs at normal speed.
    /// </summary>
    private float timeScaleCooldown;
    // Update is called once per frame
    void Update()
    {
        // In the crashed state the pause input and the pause handling are both skipped.
        if (player.gs.State == State.Crashed)
        {
            
        }
        else
        {
            if (pause == 1)
            {
                // Marks a resume as pending so the next unpaused frame restores everything.
                resumeApplied = false;
                if (pauseApplied == false)
                {
                    if (player.gameStarted == true)
                    {
                        music.Pause();
                    }
                    onOnPause.Show();
                    onOnPause.transform.parent.GetComponent<Animator>().Play("appear");
                    pauseApplied = true;
                }
                // Once the time scale is 0, deltaTime is 0 and the counter stops growing; only a
                // resume resets it.
                if(timeScaleCooldown > 0.5f)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    timeScaleCooldown += Time.deltaTime;
                }
                
                
            }
            else
            {
                pauseApplied = false;
                if (resumeApplied == false)
                {
                    if (player.gameStarted == true)
                    {
                        music.Play();
                    }
                    onOnPause.Hide();
                    onOnPause.transform.parent.GetComponent<Animator>().Play("disapear");
                    Time.timeScale = 1;
                    timeScaleCooldown = 0;

                    resumeApplied = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Set();
            }
        }
    }

    public void Continue()
    {
        pause = 0;
    }

    public void Stop()
    {
        pause = 1;
    }
    public void Set()
    {
        // Toggles the value: 0 becomes 1, and 1 goes to 2 and wraps to 0.
        pause = pause + 1;
        if (pause > 1)
        {
            pause = 0;
        }
    }
}
