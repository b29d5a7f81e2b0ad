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

        /// <summary>
        /// Spawns the player prefab as the client's local player.
        /// </summary>
        public virtual void OnClientConnect()
        {
            localPlayer = Instantiate(playerPrefab);
            foreach (Component c in localPlayer.components)
            {
                if (c is NetworkBehaviour nb)
                {
                    nb.isLocalPlayer = true;
                }
            }
        }

        /// <summary>
        /// Stops the client: its local player goes.
        /// </summary>
        public virtual void OnClientDisconnect()
        {
            Destroy(localPlayer);
        }

        /// <summary>
        /// Starts the server and connects the local client.
        /// </summary>
        public void StartHost()
        {
            OnStartServer();
            OnClientConnect();
        }

        /// <summary>
        /// The transport's event for a client connection that was lost or closed by the server.
        /// </summary>
        public void ClientConnectionLost()
        {
            OnClientDisconnect();
        }

        public void StopHost()
        {
            OnClientDisconnect();
            OnStopServer();
            Destroy(localPlayer);
        }
    }
}
