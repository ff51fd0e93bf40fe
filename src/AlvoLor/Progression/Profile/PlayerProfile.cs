/*
 * Holds the player's profile; the name lives in PlayerPrefs and is read or written on each
 * property access.
 */
using UnityEngine;

namespace AlvoLor.Progression.Profile
{
    public class PlayerProfile
    {
        public const string DefaultPlayerName = "Player";

        public static PlayerProfile Main { get; protected set; }

        public string PlayerName
        {
            get { return PlayerPrefs.GetString("PlayerName", DefaultPlayerName); }
            set { PlayerPrefs.SetString("PlayerName", value); }
        }
    }
}
