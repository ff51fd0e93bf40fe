/*
 * Starts and stops networked play sessions. StartHost and the public StartClient each build a
 * NetworkClient and pass it to the private StartClient. That method remembers the current scene,
 * resets the disconnect reason and parks the client on a persistent GameObject. OnStopped undoes
 * this: it shuts down any running server, notifies listeners and reloads the remembered scene. The
 * offlineScene field is shared between these methods, so a client must have been started before
 * OnStopped can return to a meaningful scene.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

namespace AlvoLor.Networking
{
    public static class NetplayManager
    {
        /// <summary>
        /// Name of the scene that was active when the last client started; OnStopped loads it back.
        /// </summary>
        private static string offlineScene;

        public static event Action OnClientStarted;
        public static event Action OnClientStopped;

        public static float Time
        {
            get { return UnityEngine.Time.time; }
        }

        public static void StartHost(ServerSettings settings)
        {
            Server server = new Server();
            NetworkClient networkClient = new NetworkClient();
            networkClient.ConnectLocalServer();
            StartClient(networkClient);
            // Settings are applied only after the local client has been wired up.
            server.ChangeSettings(settings);
        }

        public static void StartClient(MatchInfo matchInfo)
        {
            NetworkClient networkClient = new NetworkClient();
            networkClient.Connect(matchInfo);
            StartClient(networkClient);
        }

        private static void StartClient(NetworkClient networkClient)
        {
            offlineScene = World.SceneManager.ActiveScene.name;
            Client.DisconnectReason = DisconnectReason.None;
            GameObject clientObject = new GameObject("Client");
            UnityEngine.Object.DontDestroyOnLoad(clientObject);
            clientObject.AddComponent<Client>().NetworkClient = networkClient;
            if (OnClientStarted != null)
            {
                OnClientStarted();
            }
        }

        public static void Disconnect()
        {
            if (Client.Instance != null)
            {
                Client.Instance.Stop(DisconnectReason.Pause);
            }
        }

        public static void OnStopped()
        {
            if (Server.Instance != null)
            {
                Server.Instance.Shutdown();
            }
            if (OnClientStopped != null)
            {
                OnClientStopped();
            }
            if (World.SceneManager.ActiveScene.name != offlineScene)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(offlineScene);
            }
        }
    }
}
