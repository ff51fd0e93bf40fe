/*
 * The screen shown before VR starts; it sets ClearMenuStack. Closing it, through the proceed
 * button or any other Close call, turns VR mode on after the base close.
 */
using AlvoLor.UI.Menus;
using UnityEngine.UI;

namespace Derby.UI.Menus.VR
{
	public class VrGogglesMenu : Menu
	{
		public Button ProceedButton;

		protected override void Awake()
		{
			base.Awake();

			ProceedButton.onClick.AddListener(OnProceedButtonClicked);
			ClearMenuStack = true;
		}

		private void OnProceedButtonClicked()
		{
			Close();
		}

		public override void Close()
		{
			base.Close();

			MainMenuManager.SetVrModeEnabled(true);
		}
	}
}
