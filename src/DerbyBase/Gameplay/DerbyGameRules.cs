/*
 * Extends the base game rules with a bot quota, a random game mode choice, and a level rotation
 * list with its current index.
 */
using System.Collections.Generic;
using AlvoLor.Gameplay.GameType;
using AlvoLor.World;

namespace DerbyBase.Gameplay
{
    public class DerbyGameRules : GameRules
    {
        public int BotQuota { get; set; }
        public bool UseRandomGameMode { get; set; }
        public bool UseLevelRotation { get; set; }
        public List<SceneInfo> LevelRotation { get; set; }
        public int LevelRotationIndex { get; set; }
    }
}
