/*
 * Extends Mirror's NetworkManager to log server start and stop and client connect and disconnect.
 */
using UnityEngine;
using Mirror;

using UnityEngine.UI;

public class TradeNetworkManager : NetworkManager
{
    public Text priceTXT;
    public Text rewardTXT;

    public override void OnStartServer()
    {
        Debug.Log("Server started");
    }
    public override void OnStopServer()
    {
        Debug.Log("Server stoped");
    }
    public override void OnClientConnect()
    {
        Debug.Log("Connected");
        // Calling the base handler keeps NetworkManager's default connection handling after the
        // log.
        base.OnClientConnect();

    }

    public override void OnClientDisconnect()
    {
        Debug.Log("Disconnected");
        base.OnClientDisconnect();
    }
}
