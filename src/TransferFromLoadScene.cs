/*
 * Counts timeBeforeTransfer down by frame time and loads SceneName once it drops below zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransferFromLoadScene : MonoBehaviour
{
    public float timeBeforeTransfer;
    public string SceneName;
    

    // Update is called once per frame
    void Update()
    {
        if(timeBeforeTransfer < 0)
        {
            SceneManager.LoadScene(SceneName);
        }
        else
        {
            timeBeforeTransfer -= Time.deltaTime;
        }
    }
}
