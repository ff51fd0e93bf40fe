/*
 * Lobby menu that runs a tutorial hook after each base update; the hook does nothing unless
 * overridden.
 */
using AlvoLor.UI.Menus;

namespace DerbyBase.UI.Menus.Multiplayer.Lobby
{
    public class DerbyLobbyMenu : Menu
    {
        protected override void Update()
        {
            base.Update();
            UpdateTutorial();
        }

        protected virtual void UpdateTutorial()
        {
        }
    }
}
