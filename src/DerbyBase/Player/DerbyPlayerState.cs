/*
 * Player state with the score that drives rankings and a display name.
 */
using AlvoLor.Networking.Lobby.GamePlay;

namespace DerbyBase.Player
{
    public class DerbyPlayerState : PlayerState
    {
        public int Score;

        public string Name { get; set; }
    }
}
