/*
 * Returns the first GameMode loaded from the "GameModes" resources that is a T, subclasses
 * included, or null if none matches.
 */
using UnityEngine;

namespace AlvoLor.Gameplay.GameType
{
    public static class GameTypeManager
    {
        public static T GetGameMode<T>() where T : GameMode
        {
            foreach (GameMode gameMode in Resources.LoadAll<GameMode>("GameModes"))
            {
                if (gameMode is T)
                {
                    return (T)gameMode;
                }
            }
            return null;
        }
    }
}
