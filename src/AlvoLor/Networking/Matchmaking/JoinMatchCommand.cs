/*
 * Joins a listed match by its network id with the given password. When the response arrives after
 * Stop nothing is raised; otherwise OnJoinSuccessful gets the match info, or OnJoinFailed gets the
 * match's network id with the info text.
 */
using System;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace AlvoLor.Networking.Matchmaking
{
    public class JoinMatchCommand : BasicMatchmakerCommand
    {
        private readonly MatchInfoSnapshot match;
        private readonly string password;

        public event Action<MatchInfo> OnJoinSuccessful;
        public event Action<NetworkID, string> OnJoinFailed;

        public JoinMatchCommand(MatchInfoSnapshot match, string password)
        {
            this.match = match;
            this.password = password;
        }

        protected override void Execute()
        {
            // The match's id is read again in the callback, so the failure event names the exact
            // match that was tried.
            Matchmaker.JoinMatch(match.networkId, password, (success, info, matchInfo) =>
            {
                if (!Finish())
                {
                    return;
                }
                if (success)
                {
                    OnJoinSuccessful(matchInfo);
                }
                else
                {
                    OnJoinFailed(match.networkId, info);
                }
            });
        }
    }
}
