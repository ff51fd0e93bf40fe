/*
 * A lobby variant that hides the main menu manager's VR more-games menu when OnStacked is called
 * and shows it again on OnUnstacked. It replaces the tutorial update with an empty override, so no
 * base tutorial step runs.
 */
using DerbyBase.UI.Menus.Multiplayer.Lobby;
using AlvoLor.Core;

namespace Derby.UI.Menus.VR
{
	public class VrDerbyLobbyMenu : DerbyLobbyMenu
	{
		public override void OnStacked()
		{
			base.OnStacked();

			VrMoreGamesMenu moreGamesMenu = Manager<MainMenuManager>.Instance.MoreGamesMenu;
			moreGamesMenu.gameObject.SetActive(false);
		}

		public override void OnUnstacked()
		{
			base.OnUnstacked();

			VrMoreGamesMenu moreGamesMenu = Manager<MainMenuManager>.Instance.MoreGamesMenu;
			moreGamesMenu.gameObject.SetActive(true);
		}

		protected override void UpdateTutorial()
		{
		}
	}
}
