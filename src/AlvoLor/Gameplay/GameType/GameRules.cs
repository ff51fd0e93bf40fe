/*
 * Declares an empty GameRules class with no fields or methods.
 */
namespace AlvoLor.Gameplay.GameType
{
    public class GameRules
    {
    }
}
