// Stand-in for UNet (UnityEngine.Networking): server and client state, and the matchmaking service kept in memory in this process.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong
    {
    }
}

namespace UnityEngine.Networking.Match
{
    public class MatchInfo
    {
        public NetworkID networkId { get; private set; }

        public MatchInfo(NetworkID networkId)
        {
            this.networkId = networkId;
        }
    }

    public class MatchInfoSnapshot
    {
        public NetworkID networkId { get; set; }
        public int currentSize { get; set; }
        public int maxSize { get; set; }
        public bool isPrivate { get; set; }
    }

    public class NetworkMatch : MonoBehaviour
    {
        public static bool IsServiceAvailable = true;
        private const float Latency = 0.5f;
        private const string Unavailable = "The matchmaking service is unavailable.";
        private static readonly List<MatchInfoSnapshot> matches = new List<MatchInfoSnapshot>();
        private static ulong nextId = 1;

        public void ListMatches(int pageSize, Action<bool, string, List<MatchInfoSnapshot>> callback)
        {
            StartCoroutine(Answer(() =>
            {
                List<MatchInfoSnapshot> page = matches.GetRange(0, Math.Min(pageSize, matches.Count));
                callback(IsServiceAvailable, IsServiceAvailable ? null : Unavailable, page);
            }));
        }

        public void CreateMatch(string matchName, int size, string password, Action<bool, string, MatchInfo> callback)
        {
            StartCoroutine(Answer(() =>
            {
                if (!IsServiceAvailable)
                {
                    callback(false, Unavailable, null);
                    return;
                }
                // Ignores matchName, and the password only marks the match private; JoinMatch
                // never checks it, unlike the real matchmaking service.
                MatchInfoSnapshot match = new MatchInfoSnapshot { networkId = (NetworkID)nextId++, currentSize = 1, maxSize = size, isPrivate = !string.IsNullOrEmpty(password) };
                matches.Add(match);
                callback(true, null, new MatchInfo(match.networkId));
            }));
        }

        public void JoinMatch(NetworkID networkId, string password, Action<bool, string, MatchInfo> callback)
        {
            StartCoroutine(Answer(() =>
            {
                // Joining leaves currentSize unchanged, so a match here never fills up.
                bool found = IsServiceAvailable && matches.Exists(m => m.networkId == networkId);
                callback(found, found ? null : "Match not found.", found ? new MatchInfo(networkId) : null);
            }));
        }

        public static void DestroyMatch(NetworkID networkId)
        {
            matches.RemoveAll(m => m.networkId == networkId);
        }

        private static IEnumerator Answer(Action answer)
        {
            yield return new WaitForSeconds(Latency);
            answer();
        }
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active { get; private set; }

        public static bool Listen(int serverPort)
        {
            // Ignores the port and always succeeds without opening a socket; Unity's Listen binds
            // the port and can fail.
            active = true;
            return true;
        }

        public static void Shutdown()
        {
            active = false;
        }
    }

    public class NetworkClient
    {
        private static readonly List<NetworkClient> clients = new List<NetworkClient>();

        public static bool active
        {
            get { return clients.Count > 0; }
        }

        public bool isConnected { get; private set; }

        public void ConnectLocalServer()
        {
            clients.Add(this);
            isConnected = NetworkServer.active;
        }

        public void Connect(MatchInfo matchInfo)
        {
            // Only a host in this process could answer, and a match's host is never this process's own client.
            clients.Add(this);
            isConnected = false;
        }

        public void Shutdown()
        {
            clients.Remove(this);
            isConnected = false;
        }
    }

    public class NetworkIdentity : Behaviour
    {
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; set; }
    }
}
