/*
 * Derby game mode whose Start override skips the base Start. AddTutorialBot creates a player state
 * named Bot on a new GameObject and calls StartRound, and each call adds another bot.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Player;
using UnityEngine;

namespace DerbyBase.Gameplay.GameModes.Tutorial
{
    public class TutorialGameMode : DerbyGameMode
    {
        public new static TutorialGameMode Instance
        {
            get { return DerbyGameMode.Instance as TutorialGameMode; }
        }

        protected override void Start()
        {
            // The round starts once the tutorial adds its bot.
        }

        public void AddTutorialBot()
        {
            DerbyPlayerState bot = new GameObject("TutorialBot").AddComponent<DerbyPlayerState>();
            bot.Name = "Bot";
            StartRound();
        }
    }
}
