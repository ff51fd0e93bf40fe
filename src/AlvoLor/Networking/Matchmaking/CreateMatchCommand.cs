/*
 * Creates a match from the given settings through the shared matchmaker. A response after Stop is
 * ignored; on failure OnMatchCreationFailed gets the info text, and on success the match info is
 * stored in the settings before OnMatchCreationSuccessful receives them.
 */
using System;

namespace AlvoLor.Networking.Matchmaking
{
    public class CreateMatchCommand : BasicMatchmakerCommand
    {
        private readonly ServerSettings settings;

        public event Action<ServerSettings> OnMatchCreationSuccessful;
        public event Action<string> OnMatchCreationFailed;

        public CreateMatchCommand(ServerSettings settings)
        {
            this.settings = settings;
        }

        protected override void Execute()
        {
            Matchmaker.CreateMatch(settings.Name, settings.MaxPlayers, settings.Password, (success, info, matchInfo) =>
            {
                if (!Finish())
                {
                    return;
                }
                if (!success)
                {
                    OnMatchCreationFailed(info);
                    return;
                }
                settings.MatchInfo = matchInfo;
                OnMatchCreationSuccessful(settings);
            });
        }
    }
}
