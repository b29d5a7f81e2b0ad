/*
 * Lets the local player press T to send the inspector price and reward to the server through a
 * Mirror command. The server then writes both numbers into its copy's text fields.
 */
using Mirror;
using UnityEngine.UI;
using UnityEngine;

public class Trade : NetworkBehaviour
{
    public Text priceTXT;
    public Text rewardTXT;

    public int prc;
    public int rwrd;

    private void Update()
    {
        if (isLocalPlayer == true && Input.GetKeyDown("t") == true)
        {
            Debug.Log("isLoclaPlayerInUpdate");
            SetTrade(prc, rwrd);
        }
    }

    /// <summary>
    /// As a Mirror Command, this call runs on the server, so the texts it sets change on the server
    /// instance.
    /// </summary>
    [Command]
    void SetTrade(int price, int reward)
    {
        ReciveTrade(price, reward);
        Debug.Log("SetTrade");
    }

    void ReciveTrade(int price, int reward)
    {
        priceTXT.text = price.ToString();
        rewardTXT.text = reward.ToString();
    }
}
