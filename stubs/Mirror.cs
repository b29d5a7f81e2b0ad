// Stand-in for the Mirror networking library, in host mode only: the server and the local client
// are this process, so a [Command] runs at once. No network traffic.
using System;
using UnityEngine;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        GameObject localPlayer;

        public virtual void OnStartServer()
        {
        }

        public virtual void OnStopServer()
        {
        }

        public virtual void OnClientConnect()
        {
        }

        public virtual void OnClientDisconnect()
        {
        }

        /// <summary>
        /// Starts the server, spawns the player prefab as the local player and connects the local
        /// client.
        /// </summary>
        public void StartHost()
        {
            OnStartServer();
            localPlayer = Instantiate(playerPrefab);
            foreach (Component c in localPlayer.components)
            {
                if (c is NetworkBehaviour nb)
                {
                    nb.isLocalPlayer = true;
                }
            }
            OnClientConnect();
        }

        public void StopHost()
        {
            OnClientDisconnect();
            OnStopServer();
            Destroy(localPlayer);
        }
    }
}
