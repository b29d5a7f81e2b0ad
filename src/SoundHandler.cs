using UnityEngine;

/// <summary>
/// Plays the sound once when play is set, and then clears the flag.
/// </summary>
public class SoundHandler : MonoBehaviour
{
    public bool play;
    public AudioSource sound;

    // Update is called once per frame
    void Update()
    {
        if(play == true)
        {
            sound.Play();
            play = false;
        }
    }
}
