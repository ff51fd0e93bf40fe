/*
 * Requests up to MaxMatchesPerPage matches, 10 unless changed, and raises OnListingReceived with
 * those left after filtering, or OnListingFailed on error; a response after Stop is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace AlvoLor.Networking.Matchmaking
{
    public class ListMatchesCommand : BasicMatchmakerCommand
    {
        private readonly bool excludePrivate;
        private readonly bool excludeFull;
        private readonly bool excludeEmpty;
        /// <summary>
        /// Must not be null, as the filter calls Contains on it for each match.
        /// </summary>
        private readonly HashSet<NetworkID> ignoredMatches;

        public int MaxMatchesPerPage { get; set; }

        public event Action<List<MatchInfoSnapshot>> OnListingReceived;
        public event Action OnListingFailed;

        public ListMatchesCommand(bool excludePrivate, bool excludeFull, bool excludeEmpty, HashSet<NetworkID> ignoredMatches)
        {
            this.excludePrivate = excludePrivate;
            this.excludeFull = excludeFull;
            this.excludeEmpty = excludeEmpty;
            this.ignoredMatches = ignoredMatches;
            MaxMatchesPerPage = 10;
        }

        protected override void Execute()
        {
            Matchmaker.ListMatches(MaxMatchesPerPage, (success, info, matches) =>
            {
                if (!Finish())
                {
                    return;
                }
                if (!success)
                {
                    OnListingFailed();
                    return;
                }
                // A match is kept only if its id is not ignored and it passes each enabled
                // exclusion: private, full (current size at or above max) or empty. Example: with
                // excludeFull set, 4 of 4 is dropped and 3 of 4 kept; with excludeEmpty, 0 of 4 is
                // dropped.
                OnListingReceived(matches.FindAll(m => !ignoredMatches.Contains(m.networkId)
                                                       && !(excludePrivate && m.isPrivate)
                                                       && !(excludeFull && m.currentSize >= m.maxSize)
                                                       && !(excludeEmpty && m.currentSize == 0)));
            });
        }
    }
}
