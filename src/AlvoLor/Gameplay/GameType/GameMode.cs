/*
 * Empty MonoBehaviour base for game modes, looked up by GameTypeManager.
 */
using UnityEngine;

namespace AlvoLor.Gameplay.GameType
{
    public class GameMode : MonoBehaviour
    {
    }
}
