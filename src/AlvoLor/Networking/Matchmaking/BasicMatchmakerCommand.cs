/*
 * Base for one-shot matchmaking requests sharing one lazily created NetworkMatch that persists
 * across scene loads. Start marks the command running and calls Execute; Finish, called when the
 * response arrives, clears the flag and reports whether it was still running, so a response
 * arriving after Stop is dropped.
 */
using UnityEngine;
using UnityEngine.Networking.Match;

namespace AlvoLor.Networking.Matchmaking
{
    public abstract class BasicMatchmakerCommand
    {
        private static NetworkMatch matchmaker;

        public bool IsRunning { get; private set; }

        protected static NetworkMatch Matchmaker
        {
            get
            {
                if (matchmaker == null)
                {
                    GameObject matchmakerObject = new GameObject("Matchmaker");
                    Object.DontDestroyOnLoad(matchmakerObject);
                    matchmaker = matchmakerObject.AddComponent<NetworkMatch>();
                }
                return matchmaker;
            }
        }

        public void Start()
        {
            IsRunning = true;
            Execute();
        }

        public void Stop()
        {
            IsRunning = false;
        }

        protected abstract void Execute();

        protected bool Finish()
        {
            bool wasRunning = IsRunning;
            IsRunning = false;
            return wasRunning;
        }
    }
}
