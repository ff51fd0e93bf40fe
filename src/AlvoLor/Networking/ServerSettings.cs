/*
 * Plain bag of options used to start a server.
 */
using AlvoLor.Gameplay.GameType;
using UnityEngine.Networking.Match;

namespace AlvoLor.Networking
{
    public class ServerSettings
    {
        public string Name { get; set; }
        public string Scene { get; set; }
        public GameMode GameMode { get; set; }
        public GameRules GameRules { get; set; }
        public MatchInfo MatchInfo { get; set; }
        public int MaxPlayers { get; set; }
        public string Password { get; set; }

        public static ServerSettings GetDefault()
        {
            // Only the name, player cap and an empty password are set here; Scene, GameMode,
            // GameRules and MatchInfo stay null.
            return new ServerSettings { Name = "Derby", MaxPlayers = 8, Password = string.Empty };
        }
    }
}
