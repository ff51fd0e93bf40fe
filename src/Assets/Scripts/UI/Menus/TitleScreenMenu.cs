/*
 * Runs the title screen. Awake wires the start button and two cross-promo buttons, shows each
 * promo button only if its link setting exists, turns VR mode off and turns the main camera to a
 * yaw of -90 degrees. Start hides the start button behind a two-second "Loading..." text. Clicking
 * it shows the title_screen ad and waits 1.5 seconds. It then asks for a player name if none is
 * set and opens VrGogglesMenu. Escape quits the app.
 */
using Derby.UI.Menus.VR;
using DerbyBase.UI.Menus;
using AlvoLor.Ads;
using AlvoLor.Core.Settings;
using AlvoLor.Progression.Profile;
using AlvoLor.UI;
using AlvoLor.UI.Components;
using AlvoLor.UI.Menus;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.Menus
{
	/// <summary>
	/// Title screen menu.
	/// </summary>
	public class TitleScreenMenu : Menu
	{
		public NpButton StartButton;
		public NpButton DdmButton;
		public NpButton DdcrButton;

		public Text MainText;

		public RectTransform CrossPromoRoot;

		private const string DdmSettingsKey = "gmg_link_ddm";
		private const string DdcrSettingsKey = "gmg_link_ddcr";

		protected override void Awake()
		{
			base.Awake();

			StartButton.onClick.AddListener(OnStartClicked);
			DdmButton.onClick.AddListener(OnDdmButtonClicked);
			DdcrButton.onClick.AddListener(OnDdcrButtonClicked);

			bool supportsCrossPromo = GetSupportsCrossPromo();
			CrossPromoRoot.gameObject.SetActive(supportsCrossPromo);
			if (supportsCrossPromo)
			{
				DdmButton.gameObject.SetActive(HasSetting(DdmSettingsKey));
				DdcrButton.gameObject.SetActive(HasSetting(DdcrSettingsKey));
			}

			// Reset VR mode
			MainMenuManager.SetVrModeEnabled(false);

			Camera camera = Camera.main;
			if (camera != null)
			{
				Transform cameraTransform = camera.transform;
				cameraTransform.rotation = Quaternion.Euler(0, -90, 0);
			}
		}

		protected override void Update()
		{
			base.Update();

			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			UiEffects.Pulsate(StartButton.image, 1.5f, float.PositiveInfinity, Vector3.one * 1.25f);
		}

		protected override void Start()
		{
			base.Start();

			StartButton.gameObject.SetActive(false);
			StartCoroutine(DelayedShowStart());
		}

		private IEnumerator DelayedShowStart()
		{
			SetMainText("Loading...");
			yield return new WaitForSeconds(2);

			SetMainText(string.Empty);
			StartButton.gameObject.SetActive(true);
		}

		private void OnStartClicked()
		{
			StartCoroutine(DelayStartEvent());
		}

		/// <summary>
		/// The button is hidden before the first yield, so a second click cannot start another
		/// sequence. An empty name, or one equal to the default, first opens ChangeNameMenu, and
		/// Proceed runs when that menu closes; otherwise Proceed runs at once.
		/// </summary>
		private IEnumerator DelayStartEvent()
		{
			StartButton.gameObject.SetActive(false);
			SetMainText("Loading...");

			AdManager.ShowAd("title_screen");

			yield return new WaitForSeconds(1.5f);

			string currentPlayerName = PlayerProfile.Main.PlayerName;
			if (string.IsNullOrEmpty(currentPlayerName) || currentPlayerName == PlayerProfile.DefaultPlayerName)
			{
				// Set player name first
				ChangeNameMenu menu = MenuManager.ActivateMenu<ChangeNameMenu>();
				menu.OnClosed += Proceed;
				yield break;
			}

			Proceed();
		}

		private static void Proceed()
		{
			MenuManager.ActivateMenu<VrGogglesMenu>();
		}

		private void OnDdmButtonClicked()
		{
			OpenMoreGames(DdmSettingsKey);
		}

		private void OnDdcrButtonClicked()
		{
			OpenMoreGames(DdcrSettingsKey);
		}

		/// <summary>
		/// Opens the link stored under the given key, or logs a warning when the key is missing.
		/// </summary>
		private static void OpenMoreGames(string linkKey)
		{
			string link;
			if (!SettingsManager.Settings.TryGetSetting(linkKey, out link))
			{
				Debug.LogWarningFormat("More games key \"{0}\" not found in settings.", linkKey);
				return;
			}

			Application.OpenURL(link);
		}

		/// <summary>
		/// Null or empty text hides the label without clearing its previous text.
		/// </summary>
		private void SetMainText(string text)
		{
			bool visible = !string.IsNullOrEmpty(text);

			MainText.gameObject.SetActive(visible);
			if (visible)
			{
				MainText.text = text;
			}
		}

		#region Cross promo

		/// <summary>
		/// Checks only that the key exists; the value of the link is not inspected.
		/// </summary>
		private static bool HasSetting(string linkKey)
		{
			string link;
			return SettingsManager.Settings.TryGetSetting(linkKey, out link);
		}

		private static bool GetSupportsCrossPromo()
		{
			return true;
		}

		#endregion
	}
}
