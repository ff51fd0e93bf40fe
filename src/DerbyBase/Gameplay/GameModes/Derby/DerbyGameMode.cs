/*
 * Runs a timed derby round for the local player. Awake adds the game state, spawns the player and
 * has it possess the profile's selected car, and Start begins the first round. Each frame, Update
 * ends the round when time is up and opens the round-end menu. It also starts a respawn delay when
 * the pawn dies and respawns the pawn when that delay runs out. For a match with MatchInfo, it
 * later returns to the lobby, taking the next level from the rotation. All times are absolute
 * NetplayManager.Time values kept on the game state.
 */
using System.Collections.Generic;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.Networking.Lobby.GamePlay;
using AlvoLor.UI.Menus;
using AlvoLor.World;
using AlvoLor.World.Actors.Pawns;
using DerbyBase.Gameplay.GameModes.Derby.Hud;
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Player;
using DerbyBase.Progression;
using DerbyBase.UI.Menus;
using DerbyBase.UI.Menus.RoundEnd;
using UnityEngine;

namespace DerbyBase.Gameplay.GameModes.Derby
{
    public class DerbyGameMode : GameMode
    {
        public DerbyPlayerState PlayerPrefab;
        public ScoreMenu ScoreMenuPrefab;
        public DerbyHudPart HudPartPrefab;
        public float CountdownDuration = 3;
        public float RoundDuration = 120;
        public float RespawnDelay = 5;

        private DerbyGameState gameState;
        private bool isRoundRunning;
        private bool hasRoundEnded;
        private float respawnTime = -1;

        public static DerbyGameMode Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = this;
            gameState = gameObject.AddComponent<DerbyGameState>();
            DerbyPlayerState player = Instantiate(PlayerPrefab);
            player.isLocalPlayer = true;
            player.Name = DerbyPlayerProfile.Instance.PlayerName;
            gameState.LocalPlayerState = player;
            player.Controller.Possess(Instantiate(DerbyPlayerProfile.Instance.SelectedCar, Vector3.zero, Quaternion.identity));
            if (HudPartPrefab != null)
            {
                gameState.DerbyHudPart = Instantiate(HudPartPrefab);
            }
        }

        protected virtual void Start()
        {
            StartRound();
        }

        public void StartRound()
        {
            // Only a round that has ended left a round-end menu behind; the first round has
            // nothing to clear.
            if (hasRoundEnded)
            {
                MenuManager.MainWindow.View.ClearMenuStack();
            }
            hasRoundEnded = false;
            isRoundRunning = true;
            respawnTime = -1;
            // The round starts CountdownDuration seconds from now and ends RoundDuration seconds
            // after that. With the defaults 3 and 120, a round begun at time 10 runs from 13 to
            // 133.
            gameState.RoundStartTime = NetplayManager.Time + CountdownDuration;
            gameState.RoundEndTime = gameState.RoundStartTime + RoundDuration;
            // Only a match with MatchInfo returns to the lobby, 15 seconds after the round ends
            // (148 in the example above); -1 marks no return.
            gameState.ReturnToLobbyTime = Server.Instance.Settings.MatchInfo != null ? gameState.RoundEndTime + 15 : -1;
            gameState.LocalPlayerPawn.Respawn();
            gameState.LocalPlayerState.Controller.InputEnabled = true;
        }

        protected virtual void Update()
        {
            // This is checked before isRoundRunning because the lobby return falls after the round
            // has already ended.
            if (gameState.ReturnToLobbyTime >= 0 && NetplayManager.Time >= gameState.ReturnToLobbyTime)
            {
                ServerSettings settings = Server.Instance.Settings;
                // A null GameRules passes the cast and skips the rotation; rules of another type
                // make the cast throw.
                DerbyGameRules rules = (DerbyGameRules)settings.GameRules;
                if (rules != null && rules.UseLevelRotation)
                {
                    SceneInfo level;
                    GameMode gameMode;
                    AdvanceLevelRotation(rules, settings.GameMode, out level, out gameMode);
                    settings.Scene = level.FileName;
                    settings.GameMode = gameMode;
                }
                LobbyGameMode.ReturnToLobby(settings);
                return;
            }

            if (!isRoundRunning)
            {
                return;
            }

            Pawn pawn = gameState.LocalPlayerPawn;
            // Round end takes priority over death and respawn in the same frame, and input stays
            // off until the next StartRound.
            if (NetplayManager.Time >= gameState.RoundEndTime)
            {
                isRoundRunning = false;
                hasRoundEnded = true;
                gameState.LocalPlayerState.Controller.InputEnabled = false;
                MenuManager.ActivateMenu<RoundEndMenu>();
            }
            else if (respawnTime < 0 && pawn.Health == 0)
            {
                // respawnTime below 0 means no respawn is pending, so a death is handled once.
                // With RespawnDelay 5, a death seen at 40 respawns the pawn at 45.
                respawnTime = NetplayManager.Time + RespawnDelay;
                gameState.LocalPlayerState.Controller.InputEnabled = false;
                OnLocalPlayerDied(respawnTime);
            }
            else if (respawnTime >= 0 && NetplayManager.Time >= respawnTime)
            {
                // Resetting to -1 re-arms the death check. The death cam is closed only if it is
                // still the top menu.
                respawnTime = -1;
                pawn.Respawn();
                gameState.LocalPlayerState.Controller.InputEnabled = true;
                if (MenuManager.MainWindow.ActiveMenu is DeathCamMenu)
                {
                    MenuManager.MainWindow.ActiveMenu.Close();
                }
            }
        }

        protected virtual void OnDestroy()
        {
            // The pawn, and the dashboard on it, go while the game state is still there.
            Destroy(gameState.LocalPlayerPawn.gameObject);
        }

        /// <summary>
        /// This is an overridable hook that by default shows the death cam. respawnTime is the
        /// absolute time of the coming respawn.
        /// </summary>
        protected virtual void OnLocalPlayerDied(float respawnTime)
        {
            MenuManager.ActivateMenu<DeathCamMenu>();
        }

        public static void AdvanceLevelRotation(DerbyGameRules rules, GameMode currentGameMode, out SceneInfo sceneInfo, out GameMode newGameMode)
        {
            // The index wraps around: with 3 levels, index 2 goes to 0. An empty LevelRotation
            // makes the modulo throw DivideByZeroException.
            rules.LevelRotationIndex = (rules.LevelRotationIndex + 1) % rules.LevelRotation.Count;
            sceneInfo = rules.LevelRotation[rules.LevelRotationIndex];
            newGameMode = currentGameMode;
            if (rules.UseRandomGameMode)
            {
                // Candidates are every DerbyGameMode asset under Resources/GameModes except
                // tutorial modes, so the current mode can be drawn again. The integer Random.Range
                // excludes its upper bound, so every drawn index is valid.
                List<GameMode> gameModes = new List<GameMode>(Resources.LoadAll<GameMode>("GameModes")).FindAll(mode => mode is DerbyGameMode && !(mode is TutorialGameMode));
                newGameMode = gameModes[UnityEngine.Random.Range(0, gameModes.Count)];
            }
        }
    }
}
