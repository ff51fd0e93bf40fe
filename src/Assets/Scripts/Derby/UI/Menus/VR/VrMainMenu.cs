/*
 * Drives a quick-match menu. The offline button hosts a local game at once. The online button
 * lists public matches, joins a random one if any are found, and otherwise creates a new match and
 * hosts it. Each matchmaking step is a command started through StartCommand, which records it as
 * CurrentMatchmakerCommand so OnDestroy can stop it; the success and failure events of each
 * command pass control to the next step. Matches that refuse a join, or whose client stops after
 * joining, go into ignoredMatches, which is passed to every later listing. A created match first
 * runs a lobby game mode, and the real game settings wait in LobbyGameMode.PendingServerSettings.
 */
using AlvoLor.Diagnostics.Commands;
using AlvoLor.Networking;
using AlvoLor.Networking.Lobby;
using AlvoLor.Networking.Lobby.GamePlay;
using AlvoLor.Networking.Matchmaking;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking.Types;
using AlvoLor.Analytics;
using AlvoLor.UI.Menus;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using Match = UnityEngine.Networking.Match;
using AlvoLor.Core;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Progression.Profile;
using AlvoLor.World;
using Derby.Gameplay.GameModes;

namespace Derby.UI.Menus.VR
{
    public class VrMainMenu : Menu
    {
        public Button QuickMatchOnlineButton;
        public Button QuickMatchOfflineButton;
        public Text StatusText;
        public RectTransform ButtonsRoot;

        /// <summary>
        /// Game settings built in CreateMatch and held until the match is confirmed; then they
        /// receive the match info and are handed to the lobby game mode.
        /// </summary>
        private ServerSettings pendingServerSettings;
        private const string InternetHelpText = "Please make sure you're connected to the internet.";

        public BasicMatchmakerCommand CurrentMatchmakerCommand { get; private set; }

        private Match.MatchInfo lastJoinedMatch;
        /// <summary>
        /// Network ids of matches that failed a join or dropped the client after joining. The set
        /// only grows while this menu lives and is handed to each new listing command.
        /// </summary>
        private readonly HashSet<NetworkID> ignoredMatches = new HashSet<NetworkID>();

        protected override void Awake()
        {
            base.Awake();
            DisableBackButton = true;
            QuickMatchOnlineButton.onClick.AddListener(OnQuickMatchOnlineClicked);
            QuickMatchOfflineButton.onClick.AddListener(OnQuickMatchOfflineClicked);
        }

        protected override void Start()
        {
            base.Start();
            SetStatus(string.Empty);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // While the core is shutting down, no command is stopped and the client handler is
            // left attached.
            if(AlvoLorCore.IsShuttingDown)
                return;

            // Only the most recent command is stopped, because StartCommand overwrites
            // CurrentMatchmakerCommand each time.
            if(CurrentMatchmakerCommand != null)
            {
                Debug.LogFormat("Stopping matchmaking command \"{0}\"...", CurrentMatchmakerCommand.GetType().Name);
                CurrentMatchmakerCommand.Stop();
            }

            Client client = Client.Instance;

            if(client != null)
            {
                // Detaches the handler added in OnJoinSuccessful so that a later client stop does
                // not reach this destroyed menu.
                client.OnStopping -= OnClientStopped;
            }
        }

        private void OnQuickMatchOnlineClicked()
        {
            FindMatches();
        }

        private void OnQuickMatchOfflineClicked()
        {
            ServerSettings serverSettings = CreateServerSettings();
            // Offline play skips matchmaking and the lobby and hosts the randomly chosen level
            // directly.
            NetplayManager.StartHost(serverSettings);
        }

        private void FindMatches()
        {
            SetStatus("Finding matches...");
            // The buttons are hidden so no second search can start while one runs; ShowError
            // brings them back.
            SetInteractionEnabled(false);

            // The ignored set is passed so matches that already failed can be left out of the
            // listing.
            ListMatchesCommand listMatchCommand = new ListMatchesCommand(false,
                                                                         false,
                                                                         false,
                                                                         ignoredMatches);

            // Caps a single listing at 30 matches.
            listMatchCommand.MaxMatchesPerPage = 30;

            listMatchCommand.OnListingReceived += OnReceivedMatches;
            listMatchCommand.OnListingFailed += OnMatchListingFailed;
            StartCommand(listMatchCommand);
        }

        private void OnReceivedMatches(List<Match.MatchInfoSnapshot> matches)
        {
            Debug.LogFormat("Found {0} match(es).", matches.Count);

            // With nothing to join, this client creates and hosts a match itself.
            if(matches.Count == 0)
            {
                CreateMatch();
            }
            else
            {
                JoinMatch(matches);
            }
        }

        private void OnMatchListingFailed()
        {
            ShowError("There was a problem trying to find matches.\nPlease make sure you're connected to the internet.");
        }

        /// <summary>
        /// Picks a random level from the rotation as the starting scene and records its index in
        /// the rules, so the rotation continues from that level; the game mode is the VR
        /// deathmatch. Example: with 4 levels, Random.Range(0, 4) yields 0 to 3, because the
        /// integer overload excludes its upper bound.
        /// </summary>
        private static ServerSettings CreateServerSettings()
        {
            ServerSettings serverSettings = ServerSettings.GetDefault();
            serverSettings.Name = PlayerProfile.Main.PlayerName;
            DerbyBase.Gameplay.DerbyGameTypeManager gameTypeManager = DerbyBase.Gameplay.DerbyGameTypeManager.Instance;
            DerbyBase.Gameplay.LevelRotation levelRotation = gameTypeManager.LevelRotation;
            List<SceneInfo> levels = levelRotation.Levels;
            int levelRotationIndex = Random.Range(0, levels.Count);
            SceneInfo sceneInfo = levels[levelRotationIndex];
            serverSettings.Scene = sceneInfo.FileName;

            GameMode gameMode = GameTypeManager.GetGameMode<VrDeathmatchGameMode>();
            serverSettings.GameMode = gameMode;

            serverSettings.GameRules = new DerbyBase.Gameplay.DerbyGameRules
            {
                BotQuota = -1,
                UseRandomGameMode = true,
                UseLevelRotation = true,
                LevelRotation = levels,
                LevelRotationIndex = levelRotationIndex
            };
            
            return serverSettings;
        }

        private void CreateMatch()
        {
            SetStatus("Creating new match...");

            ServerSettings serverSettings = CreateServerSettings();

            CreateMatch(serverSettings);
        }

        /// <summary>
        /// The match is advertised with the lobby game mode in the currently active scene, taking
        /// player cap, password and rules from the game settings, which are parked in
        /// pendingServerSettings.
        /// </summary>
        private void CreateMatch(ServerSettings serverSettings)
        {
            pendingServerSettings = serverSettings;
            ServerSettings lobbySettings = ServerSettings.GetDefault();
            lobbySettings.GameMode = GameTypeManager.GetGameMode<VrDerbyLobbyGameMode>();
            lobbySettings.MaxPlayers = serverSettings.MaxPlayers;
            lobbySettings.Name = PlayerProfile.Main.PlayerName;
            lobbySettings.Password = serverSettings.Password;
            lobbySettings.Scene = SceneManager.ActiveScene.name;
            lobbySettings.GameRules = serverSettings.GameRules;

            CreateMatchCommand createMatchCommand = new CreateMatchCommand(lobbySettings);
            createMatchCommand.OnMatchCreationSuccessful += OnMatchCreationSuccessful;
            createMatchCommand.OnMatchCreationFailed += OnMatchCreationFailed;
            StartCommand(createMatchCommand);
        }

        private void OnMatchCreationFailed(string reason)
        {
            Debug.LogWarningFormat("Failed to create match: {0}", reason);
            ShowError("Failed to create match.\nPlease make sure you're connected to the internet.");
        }

        private void OnMatchCreationSuccessful(ServerSettings serverSettings)
        {
            Debug.Log("Match created successfully. Starting host...");
            AnalyticsManager.TrackEvent("match:created:public");
            // The lobby settings returned by creation start the host, and their match info is
            // copied into the pending game settings before those are left for LobbyGameMode.
            pendingServerSettings.MatchInfo = serverSettings.MatchInfo;
            LobbyGameMode.PendingServerSettings = pendingServerSettings;
            NetplayManager.StartHost(serverSettings);
        }

        private void JoinMatch(List<Match.MatchInfoSnapshot> matches)
        {
            // One listed match is chosen uniformly at random; the integer Random.Range keeps the
            // index within 0 to Count-1.
            Match.MatchInfoSnapshot matchInfoSnapshot = matches[Random.Range(0, matches.Count)];
            JoinMatch(matchInfoSnapshot);
        }

        private void JoinMatch(Match.MatchInfoSnapshot matchInfoSnapshot)
        {
            SetStatus("Joining match...");
            // Joins with an empty password.
            JoinMatchCommand joinMatchCommand = new JoinMatchCommand(matchInfoSnapshot, string.Empty);
            joinMatchCommand.OnJoinSuccessful += OnJoinSuccessful;
            joinMatchCommand.OnJoinFailed += OnJoinFailed;
            StartCommand(joinMatchCommand);
        }

        private void OnJoinSuccessful(Match.MatchInfo matchInfo)
        {
            AnalyticsManager.TrackEvent("match:joined:public");
            // Remembered so that OnClientStopped knows which match to ignore if the client stops.
            lastJoinedMatch = matchInfo;

            NetplayManager.StartClient(matchInfo);
            
            Client client = Client.Instance;
            // Client.Instance is read right after StartClient, which is expected to have created
            // it.
            client.OnStopping += OnClientStopped;
            client.SkipInitialSceneLoad = true;
        }

        private void OnClientStopped(DisconnectReason reason)
        {
            Debug.LogErrorFormat("Client failed to join server. Reason: {0}", reason);
            // Any stop after a join marks that match as ignored and falls back to creating a new
            // match, not to searching again.
            AddToIgnoredMatches(lastJoinedMatch.networkId);

            // The coroutine runs on MainMenuManager, so it is not bound to this menu's lifetime.
            MainMenuManager.Instance.StartCoroutine(PostClientStopped());
        }

        private IEnumerator PostClientStopped()
        {
            // A one-second pause comes before the new match is created.
            yield return new WaitForSeconds(1.0f);
            CreateMatch();
        }

        private void OnJoinFailed(NetworkID matchNetworkId, string reason)
        {
            Debug.LogWarningFormat("Unable to join server: {0}", reason);
            // A refused join marks that match as ignored and searches again with the enlarged set.
            AddToIgnoredMatches(matchNetworkId);
            FindMatches();
        }

        private void AddToIgnoredMatches(NetworkID matchId)
        {
            // HashSet.Add leaves a single entry when the same id is added twice.
            ignoredMatches.Add(matchId);
        }

        private void ShowError(string errorText)
        {
            // Unlike SetStatus, an error restores the buttons so the player can try again.
            SetInteractionEnabled(true);
            StatusText.text = errorText;
        }

        private void SetStatus(string statusText)
        {
            StatusText.text = statusText;
        }

        private void StartCommand(BasicMatchmakerCommand command)
        {
            // The previous command is not stopped here; only its reference is replaced.
            CurrentMatchmakerCommand = command;
            command.Start();
        }

        private void SetInteractionEnabled(bool isEnabled)
        {
            // Interaction is switched by showing or hiding the whole button container.
            ButtonsRoot.gameObject.SetActive(isEnabled);
        }
    }
}
