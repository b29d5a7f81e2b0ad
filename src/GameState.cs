/*
 * Holds the game state number that other components read and set, picks a frame-rate cap from the
 * fps preference at start, and hides the start button while the state is Running.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameState : MonoBehaviour
{
    public int State;
    public ShowObject StartButton;

    private void Start()
    {
        // An fps value of 0, which is also what an unset key returns, caps the game at 60; any
        // other value requests 999.
        if(PlayerPrefs.GetInt("fps") == 0)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 999;
        }    
    }

    public void setState(int i)
    {
        State = i;
    }

    private void Update()
    {
        if(State == global::State.Running)
        {
            if(StartButton != null)
            {
                StartButton.Hide();
            }
            
        }
    }
}
