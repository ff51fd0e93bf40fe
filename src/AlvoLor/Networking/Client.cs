/*
 * Wraps a NetworkClient as a MonoBehaviour with a static Instance. Start stops the client with
 * Timeout if it is not connected; Stop records the reason, notifies OnStopping listeners, shuts
 * the connection down, destroys the object, clears Instance and tells NetplayManager.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace AlvoLor.Networking
{
    public class Client : MonoBehaviour
    {
        public static Client Instance { get; private set; }

        /// <summary>
        /// Static, so the reason stays readable after the client object is gone.
        /// </summary>
        public static DisconnectReason DisconnectReason { get; set; }

        public event Action<DisconnectReason> OnStopping;

        public bool SkipInitialSceneLoad { get; set; }

        public NetworkClient NetworkClient;

        protected virtual void Awake()
        {
            Instance = this;
        }

        protected virtual void Start()
        {
            if (!NetworkClient.isConnected)
            {
                Stop(DisconnectReason.Timeout);
            }
        }

        public void Stop(DisconnectReason reason)
        {
            DisconnectReason = reason;
            if (OnStopping != null)
            {
                OnStopping(reason);
            }
            NetworkClient.Shutdown();
            Destroy(gameObject);
            Instance = null;
            NetplayManager.OnStopped();
        }
    }
}
