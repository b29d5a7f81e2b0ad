/*
 * Switches between the common menu and the pack view. Going to packs hides the common scene,
 * creates the chosen pack, stops the player's first audio source and gives the pack this menu, so
 * its Collect can switch back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Events;

public class LootBoxMenu : MonoBehaviour
{
    public GameObject packScene;
    public GameObject commonScene;

    public LoadScreenHandler loadScreen;
    public PlayerLook pl;

    public GameObject[] Packs;
    private GameObject inst;

    public void GoToPackScene(int packId)
    {
        Debug.Log("going to packs");
        commonScene.SetActive(false);
        packScene.SetActive(true);
        // Only the latest instance is tracked, and going back destroys it.
        inst = Instantiate(Packs[packId], packScene.transform);
        pl.audio[0].Stop();
        inst.GetComponent<Lootbox>().lootboxmenu = this;
    }

    public void GoToCommonScene()
    {
        commonScene.SetActive(true);
        pl.audio[0].Play();
        Destroy(inst);
        packScene.SetActive(false);
    }

}
