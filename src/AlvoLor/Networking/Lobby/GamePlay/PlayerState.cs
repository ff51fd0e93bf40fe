/*
 * Network-synced player state whose Controller is the Controller component on the same object.
 */
using AlvoLor.World.Controlling;
using UnityEngine.Networking;

namespace AlvoLor.Networking.Lobby.GamePlay
{
    public class PlayerState : NetworkBehaviour
    {
        public Controller Controller
        {
            get { return GetComponent<Controller>(); }
        }
    }
}
