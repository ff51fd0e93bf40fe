/*
 * Holds the local player's state behind a static Instance set in Awake. The most recently awakened
 * GameState becomes Instance, and OnDestroy clears it only if it is still that one.
 */
using AlvoLor.Networking.Lobby.GamePlay;
using AlvoLor.World.Actors.Pawns;
using UnityEngine;

namespace AlvoLor.Gameplay.GameType
{
    public class GameState : MonoBehaviour
    {
        public static GameState Instance { get; private set; }

        public PlayerState LocalPlayerState { get; set; }

        public Pawn LocalPlayerPawn
        {
            // Null when no local player state is set; otherwise the pawn of that state's
            // Controller.
            get { return LocalPlayerState != null ? LocalPlayerState.Controller.Pawn : null; }
        }

        protected virtual void Awake()
        {
            Instance = this;
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
