/*
 * Drives the main menu. Awake wires each button to a handler, applies remote settings (newsfeed
 * text and the friend-match maintenance flag) and tracks whether ads are removed. Update scrolls
 * the newsfeed and quits the app on Escape. The online entry points (online match, hosting or
 * joining a friend match) first pass through VerifyCanPlayOnline, which blocks them and shows a
 * must-update box when a mandatory update exists. The ad-removal event stays subscribed from Awake
 * to OnDestroy, while purchase results are heard only while the menu is enabled.
 */
using System.Text;
using Derby.Garage;
using Derby.Garage.UI.Menus;
using DerbyBase;
using DerbyBase.Garage;
using DerbyBase.Progression;
using DerbyBase.UI.Components.ExpandableMenu;
using DerbyBase.UI.Menus;
using DerbyBase.UI.Menus.Multiplayer;
using AlvoLor.Ads;
using AlvoLor.Analytics;
using AlvoLor.Billing;
using AlvoLor.Core;
using AlvoLor.Core.Settings;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.Menus
{
	/// <summary>
	/// Derby main menu.
	/// </summary>
	public class MainMenu : DerbyMenu
	{
		public Button OnlineMatchButton;
		public Button FriendMatchButton;
		public Button HostFriendMatchButton;
		public Button JoinFriendMatchButton;
		public Button PracticeButton;
		public Button CareerButton;
		public Button GarageButton;
		public Button PlayerProfileButton;
		public Button MoreGamesButton;
		public Button OptionsButton;
		public Button RemoveAdsButton;
		public Button TestPurchaseButton;
		public Button FacebookButton;
		public Text VersionText;
		public Image FriendMaintenanceImage;
		public Text NewsfeedText;
		public ScrollRect NewsfeedScrollRect;
		/// <summary>
		/// Added to the normalized horizontal position per second; at the default 0.03 a full pass
		/// from 0 to 1 takes about 33 seconds.
		/// </summary>
		public float NewsfeedScrollSpeed = 0.03f;
		private const float ScrollStayTime = 2;
		/// <summary>
		/// Counts down the pause at either end of the newsfeed; zero or below means the text is
		/// scrolling.
		/// </summary>
		private float currentScrollStayTime;

		/// <summary>
		/// Static, so the optional update notice appears at most once per run, even if the menu is
		/// destroyed and created again.
		/// </summary>
		private static bool hasShownUpdateMessage;
		public Sprite UpdateYesButtonSprite;

		public Product RemoveAdsProduct;
		public Product TestProduct;

		public ExpandableMenu FriendButtonsMenu;

		#region View flow

		protected override void Awake()
		{
			base.Awake();

			OnlineMatchButton.onClick.AddListener(OnOnlineButtonClicked);
			FriendMatchButton.onClick.AddListener(OnFriendMatchButtonClicked);
			HostFriendMatchButton.onClick.AddListener(OnHostFriendMatchButtonClicked);
			JoinFriendMatchButton.onClick.AddListener(OnJoinFriendMatchButtonClicked);
			CareerButton.onClick.AddListener(OnCareerButtonClicked);
			GarageButton.onClick.AddListener(OnGarageButtonClicked);
			PlayerProfileButton.onClick.AddListener(OnPlayerProfileButtonClicked);
			PracticeButton.onClick.AddListener(OnPracticeButtonClicked);
			MoreGamesButton.onClick.AddListener(OnMoreGamesButton);
			OptionsButton.onClick.AddListener(OnOptionsClicked);
			RemoveAdsButton.onClick.AddListener(OnRemoveAdsButtonClicked);
			TestPurchaseButton.onClick.AddListener(OnTestPurchase);
			FacebookButton.onClick.AddListener(OnFacebookButtonClicked);

			// Sets the initial button state before subscribing; later changes arrive through
			// OnAreAdsRemovedChanged.
			UpdateRemoveAdsButtonVisibility();
			DerbyAdManager.OnAreAdsRemovedChanged += OnAreAdsRemovedChanged;

			SettingsContainer settings = SettingsManager.Settings;

			string newsfeedText;
			if (settings.TryGetSetting("newsfeed_scroller_text", out newsfeedText))
			{
				NewsfeedText.text = newsfeedText.ToRichText();
			}

			string friendMaintenanceValue;
			int friendMaintenanceType;
			// Only a present, integer-parsable value changes the UI; otherwise the image and
			// button keep their scene state. Any value of 1 or more shows the maintenance image
			// and disables the friend-match button, while "0" leaves the button usable.
			if (settings.TryGetSetting("friend_maintenance", out friendMaintenanceValue) && int.TryParse(friendMaintenanceValue, out friendMaintenanceType))
			{
				bool maintenanceIsAboutToBegin = friendMaintenanceType >= 1;
				FriendMaintenanceImage.enabled = maintenanceIsAboutToBegin;
				FriendMatchButton.interactable = !maintenanceIsAboutToBegin;
			}

			VersionText.text = Application.version;

			DisableBackButton = true;

			// The test purchase button exists only when a TestProduct is assigned.
			TestPurchaseButton.gameObject.SetActive(TestProduct != null);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// While the core is shutting down, the method returns early and leaves the handler
			// attached.
			if (AlvoLorCore.IsShuttingDown)
			{
				return;
			}

			DerbyAdManager.OnAreAdsRemovedChanged -= OnAreAdsRemovedChanged;
		}

		protected override void Start()
		{
			base.Start();

			// Runs only for an available update not yet announced in this run; the flag is set
			// before the box opens.
			if (DerbySettingsManager.IsUpdateAvailable && !hasShownUpdateMessage)
			{
				hasShownUpdateMessage = true;

				ShowUpdateNotification();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			MainMenuManager.ResetCar();

			// OnDisable removes exactly these two handlers, so test purchase messages appear only
			// while this menu is enabled.
			BillingManager.OnPurchaseCompleted += OnPurchaseCompleted;
			BillingManager.OnPurchaseFailed += OnPurchaseFailed;
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			BillingManager.OnPurchaseCompleted -= OnPurchaseCompleted;
			BillingManager.OnPurchaseFailed -= OnPurchaseFailed;
		}

		protected override void Update()
		{
			base.Update();
			UpdateNewsfeedScroller();

			// Escape quits the app unless an interstitial ad is on screen; key-up is used, so the
			// quit happens on release.
			if (Input.GetKeyUp(KeyCode.Escape) && !AdManager.IsShowingInterstitial)
			{
				Application.Quit();
			}
		}

		#endregion

		#region Private methods and properties

		/// <summary>
		/// Trace from position 0: the position grows by deltaTime × speed each frame until it
		/// passes 0.999, and that frame starts a 2-second stay. When the stay runs out, hasStayed
		/// is still true, so the position jumps back to 0 and another 2-second stay begins. After
		/// that stay hasStayed is true but the scroll is not complete, so scrolling resumes.
		/// </summary>
		private void UpdateNewsfeedScroller()
		{
			// Read before the countdown, so the first frame after a pause can still tell that a
			// pause has just ended.
			bool hasStayed = currentScrollStayTime > 0;
			if ((currentScrollStayTime -= Time.deltaTime) > 0)
			{
				return;
			}

			float scrollRatio = NewsfeedScrollRect.horizontalNormalizedPosition;

			bool scrollComplete = scrollRatio > 0.999f;
			if (hasStayed && scrollComplete)
			{
				NewsfeedScrollRect.horizontalNormalizedPosition = 0;
				currentScrollStayTime = ScrollStayTime;

				return;
			}

			if (scrollComplete)
			{
				currentScrollStayTime = ScrollStayTime;
				return;
			}

			// The clamp keeps one long frame from moving the text by more than the full width.
			scrollRatio += Mathf.Clamp(Time.deltaTime * NewsfeedScrollSpeed, 0, 1);

			NewsfeedScrollRect.horizontalNormalizedPosition = scrollRatio;
		}

		/// <summary>
		/// Shows the remove-ads button only while ads are not removed. Any UI coroutines on the
		/// button are stopped first, and the pulse is restarted only when the button is shown.
		/// </summary>
		private void UpdateRemoveAdsButtonVisibility()
		{
			bool shouldShow = !DerbyAdManager.AreAdsRemoved;
			RemoveAdsButton.gameObject.SetActive(shouldShow);

			UiManager.StopUiCoroutines(RemoveAdsButton.gameObject);

			if (shouldShow)
			{
				UiEffects.Pulsate(RemoveAdsButton.image, 1.2f, float.PositiveInfinity, Vector3.one * 1.1f);
			}
		}

		/// <summary>
		/// Builds a rich-text notice from the update version and description and adds the
		/// must-install sentence only for mandatory updates; Yes opens UpdateUrl. The box is then
		/// restyled: the first button gets the update sprite, the message font size becomes 40 and
		/// the maximum height becomes 900.
		/// </summary>
		private void ShowUpdateNotification()
		{
			StringBuilder messageText = new StringBuilder();

			messageText.AppendFormat("<size=60>Update <color=orange>{0}</color> is available!</size>\n", DerbySettingsManager.UpdateVersion);
			messageText.AppendLine("<size=40><color=orange>New features:</color></size>\n");
			messageText.Append("<size=45><i>");
			messageText.Append(DerbySettingsManager.UpdateDescription);
			messageText.Append("</i></size>\n\n<size=50>");

			if (DerbySettingsManager.IsUpdateMandatory)
			{
				messageText.Append("This update <color=orange>must be installed</color> to continue playing online. ");
			}

			messageText.Append("Would you like to go to the store page? </size>");
			MessageBox messageBox = MenuManager.ActivateMessageBox("Update available", messageText.ToString(), MessageBox.MessageBoxOptions.YesNo);
			messageBox.OnYesClicked += () =>
			{
				Application.OpenURL(DerbySettingsManager.UpdateUrl);
			};

			messageBox.Buttons[0].image.sprite = UpdateYesButtonSprite;
			messageBox.MessageText.fontSize = 40;

			Vector2 maxSize = messageBox.MaxSize;
			maxSize.y = 900;
			messageBox.MaxSize = maxSize;
		}

		/// <summary>
		/// A shorter notice shown when an online action is refused; it uses the same Yes handler,
		/// sprite and 900 height but keeps the default font size.
		/// </summary>
		private void ShowUpdateMandatoryNotification()
		{
			StringBuilder messageText = new StringBuilder();

			messageText.AppendFormat("<size=60>Update <color=orange>{0}</color> is available!</size>\n\n", DerbySettingsManager.UpdateVersion);
			messageText.AppendFormat("You <color=orange>must update</color> to continue playing online. Would you like to go to the store page?");
			MessageBox messageBox = MenuManager.ActivateMessageBox("Update available", messageText.ToString(), MessageBox.MessageBoxOptions.YesNo);
			messageBox.OnYesClicked += () =>
			{
				Application.OpenURL(DerbySettingsManager.UpdateUrl);
			};

			messageBox.Buttons[0].image.sprite = UpdateYesButtonSprite;
			Vector2 maxSize = messageBox.MaxSize;
			maxSize.y = 900;
			messageBox.MaxSize = maxSize;
		}

		/// <summary>
		/// Returns false, after showing the must-update box, only when an update is both available
		/// and mandatory; practice, garage and profile never call this check.
		/// </summary>
		private bool VerifyCanPlayOnline()
		{
			if (DerbySettingsManager.IsUpdateAvailable && DerbySettingsManager.IsUpdateMandatory)
			{
				ShowUpdateMandatoryNotification();
				return false;
			}

			return true;
		}
		#endregion

		#region Callbacks

		/// <summary>
		/// Refreshes the button for either value, but shows the thank-you box only when ads become
		/// removed.
		/// </summary>
		private void OnAreAdsRemovedChanged(bool areRemoved)
		{
			UpdateRemoveAdsButtonVisibility();

			if (areRemoved)
			{
				MenuManager.ActivateMessageBox("Purchase completed", "All ads have been <color=orange>removed</color>.\nThanks for your support!", MessageBox.MessageBoxOptions.Ok);
			}
		}

		/// <summary>
		/// Purchases of any other product, including RemoveAdsProduct, show nothing here; the
		/// ad-removal message comes from OnAreAdsRemovedChanged.
		/// </summary>
		private void OnPurchaseCompleted(Product product)
		{
			if (product == TestProduct)
			{
				MenuManager.ActivateMessageBox("IAP successful", "Test purchase successful.", MessageBox.MessageBoxOptions.Ok);
			}
		}

		private void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
		{
			if (product == TestProduct)
			{
				MenuManager.ActivateMessageBox("IAP failed", "Test purchase failed.", MessageBox.MessageBoxOptions.Ok);
			}
		}

		#endregion

		#region UI callbacks

		private void OnOnlineButtonClicked()
		{
			if (!VerifyCanPlayOnline())
			{
				return;
			}

			MenuManager.ActivateMenu<OnlineMatchMenu>();
		}

		private static void OnCareerButtonClicked()
		{
			SettingsContainer settings = SettingsManager.Settings;

			string url;
			// When the singleplayer_link setting is missing, the button does nothing.
			if (!settings.TryGetSetting("singleplayer_link", out url))
			{
				return;
			}

			Application.OpenURL(url);
		}

		private static void OnPracticeButtonClicked()
		{
			// The mode is set on the instance returned after activation; the friend host button
			// opens the same menu with Friends.
			HostMenu menu = MenuManager.ActivateMenu<HostMenu>();
			menu.Mode = HostMenu.HostMode.Practice;
		}

		private void OnFriendMatchButtonClicked()
		{
			// Only toggles the host/join sub-menu; the online check happens on those two buttons.
			FriendButtonsMenu.Toggle();
		}

		private void OnHostFriendMatchButtonClicked()
		{
			if (!VerifyCanPlayOnline())
			{
				return;
			}

			HostMenu menu = MenuManager.ActivateMenu<HostMenu>();
			menu.Mode = HostMenu.HostMode.Friends;
		}

		private void OnJoinFriendMatchButtonClicked()
		{
			if (!VerifyCanPlayOnline())
			{
				return;
			}

			MenuManager.ActivateMenu<JoinFriendMatchMenu>();
		}

		private static void OnGarageButtonClicked()
		{
			MenuManager.ActivateMenu<GarageMenu>();
		}

		private static void OnPlayerProfileButtonClicked()
		{
			MenuManager.ActivateMenu<PlayerProfileMenu>();
		}

		private static void OnMoreGamesButton()
		{
			// The click is tracked even if the more_games placement then fails to show, and a
			// failure is only logged as a warning.
			AnalyticsManager.TrackEvent("misc:clicks:moregames");

			string adFailReason;
			bool showAd = AdManager.ShowAd("more_games", out adFailReason);

			if (!showAd)
			{
				Debug.LogWarningFormat("Could not show more games: {0}", adFailReason);
			}
		}

		private static void OnOptionsClicked()
		{
			MenuManager.ActivateMenu<OptionsMenu>();
		}

		private void OnRemoveAdsButtonClicked()
		{
			BillingManager.InitiatePurchase(RemoveAdsProduct);
		}

		private void OnTestPurchase()
		{
			BillingManager.InitiatePurchase(TestProduct);
		}

		private static void OnFacebookButtonClicked()
		{
			Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
		}

		#endregion
	}
}
