/*
 * Purchases are raised with RRIAP.TestRaisePurchase, or with a house-ad message, and each effect
 * is checked: the money and its saved copy, the done event, the popup text and sound, and the
 * switch to the full app type that hides banners. Other tests cover starting the plug-ins once,
 * skipping mediation on TV devices, spacing product-list requests, the launch that shows the
 * review prompt, and passing on restore events.
 */
using System.Collections.Generic;
using RRMediation;
using RRPlugin;
using UnityEngine;
using Xunit;

/// <summary>
/// The plug-ins started by the first scene, and purchases raised through the billing stand-in.
/// </summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// Products are named by enum and their store keys are looked up in the plug-in database, so
	/// the tests do not hard-code key strings.
	/// </summary>
	private static string Key(IAPKeys.ProductKeys product)
	{
		return PluginDatabase.Instance.GetProductDefinition(product).ProductKey;
	}

	private static int Money
	{
		get { return GameManager.Instance.Player.Money; }
	}

	[Fact]
	public void BuyingACashBundleRaisesTheSavedMoney()
	{
		StartToMainMenu();
		// Activepopup is set before the purchase; the popup message and the UI sound it plays are
		// asserted afterwards.
		PluginsController.Activepopup = true;
		string done = null;
		IAPController.purchaseItemDoneEvent += id => done = id;
		int before = Money;

		// One unit of the third product raises both the money and the saved KEY_PLAYER_MONEY value
		// by 33000. The popup shows the amount as $33,000 inside the language's added-amount text.
		RRIAP.TestRaisePurchase(Key(IAPKeys.ProductKeys.ProductIAPKey3), 1);

		Assert.Equal(before + 33000, Money);
		// A default of -1 makes a missing saved value fail the check instead of reading as zero.
		Assert.Equal(before + 33000, PlayerPrefsExt.GetInt(CONST.KEY_PLAYER_MONEY, -1));
		Assert.Equal(Key(IAPKeys.ProductKeys.ProductIAPKey3), done);
		Assert.Equal(string.Format(Language.Get("text_amount_added"), "$33,000"), PopUpController.INSTANCE.Message);
		Assert.Equal("ui_popup_appear", UISoundController.GetInstance().audio.clip.name);
	}

	[Fact]
	public void FullVersionProductSwitchesTheAppType()
	{
		// The app starts as lite and shows a banner first, so that the purchase visibly switches
		// the type and hides the banner.
		CONST.APP_TYPE = eAppType.lite;
		StartToMainMenu();
		RRMediationController ads = RRPlugins.GetInstance().MediationController;
		ads.ShowBannerAd(true, false);
		Assert.True(ads.BannerVisible);
		PluginsController.Activepopup = true;

		// The ninth product key sets the full type in both GAME_SETTINGS and CONST, marks
		// mediation as full version and opens the upgrade popup.
		RRIAP.TestRaisePurchase(Key(IAPKeys.ProductKeys.ProductIAPKey9), 1);

		Assert.Equal(eAppType.full, GAME_SETTINGS.AppType);
		Assert.Equal(eAppType.full, CONST.APP_TYPE);
		Assert.True(RRMediationController.IsFullVersion);
		Assert.False(ads.BannerVisible);
		Assert.True(PopUpController.INSTANCE.IsVisible && PopUpController.INSTANCE.IsUpgradePopup);
	}

	[Fact]
	public void InitializeTwiceStartsThePluginsOnce()
	{
		StartToMainMenu();
		// A second Initialize after start-up starts nothing again: there are still four mediators,
		// one game-network login and one mediation-started log line.
		PluginsController.INSTANCE.Initialize();

		RRPlugins plugins = RRPlugins.GetInstance();
		Assert.Equal(4, plugins.MediationController.Mediators.Count);
		Assert.Equal(1, plugins.GameNetwork.LoginCount);
		Assert.True(plugins.IAP.HasInitialized() && plugins.Twitter.Initialized && plugins.Facebook.Initialized);
		Assert.Single(EngineHost.Log, line => line.StartsWith("RRMediation: mediation started"));
	}

	[Theory]
	[InlineData(false, false, true)]
	[InlineData(true, false, false)]
	[InlineData(false, true, false)]
	public void MediationStartsExceptOnGoogleOrAmazonTV(bool googleTV, bool amazonTV, bool started)
	{
		// Either TV flag on its own stops mediation from starting, while billing initialises in
		// every row.
		RREtcetera.GoogleTV = googleTV;
		RREtcetera.AmazonTV = amazonTV;
		StartToMainMenu();

		Assert.Equal(started, RRPlugins.GetInstance().MediationController.MediationStarted);
		Assert.True(RRPlugins.GetInstance().IAP.HasInitialized());
	}

	[Fact]
	public void UnknownProductChangesNothing()
	{
		CONST.APP_TYPE = eAppType.lite;
		StartToMainMenu();
		PluginsController.Activepopup = true;
		bool done = false;
		IAPController.purchaseItemDoneEvent += id => done = true;
		int before = Money;

		// A key that matches no product leaves the money and app type unchanged, fires no done
		// event and opens no popup, even with Activepopup set.
		RRIAP.TestRaisePurchase("cash_bundle_9", 1);

		Assert.Equal(before, Money);
		Assert.Equal(eAppType.lite, GAME_SETTINGS.AppType);
		Assert.Equal(eAppType.lite, CONST.APP_TYPE);
		Assert.False(done);
		Assert.False(PopUpController.INSTANCE.IsVisible);
	}

	[Theory]
	[InlineData("CASH_BUNDLE_8", false, 1000000)]
	// A house ad's purchase, sent by the mediation plug-in to the object by name.
	[InlineData("Cash_Bundle_1", true, 10000)]
	public void ProductKeysMatchInAnyCase(string sku, bool houseAd, int cash)
	{
		// Keys match regardless of case: upper-case bundle 8 adds 1000000, and mixed-case bundle
		// 1, sent by name to HandleIAPHouseAd, adds 10000.
		StartToMainMenu();
		int before = Money;

		if (houseAd)
			GameObject.Find("IAPController").SendMessage("HandleIAPHouseAd", sku);
		else
			RRIAP.TestRaisePurchase(sku, 1);

		Assert.Equal(before + cash, Money);
	}

	[Fact]
	public void ProductListIsAskedAgainAtMostTenTimesMoreThanFiveSecondsApart()
	{
		StartToMainMenu();
		RRIAP iap = RRPlugins.GetInstance().IAP;
		// Unscaled time spaces the requests: a paused game still asks.
		Time.timeScale = 0f;
		// 70 * 30 steps is 70 s of unscaled time at 30 steps a second. That leaves room for more
		// than ten requests 5 s apart, so only the cap of ten can stop them.
		List<float> asked = new List<float>();
		for (int frame = 0; frame < 70 * 30; frame++)
		{
			int before = iap.ProductListRequests;
			Step();
			if (iap.ProductListRequests > before)
				asked.Add(Time.unscaledTime);
		}

		Assert.Equal(10, iap.ProductListRequests);
		Assert.Equal(10, asked.Count);
		// The first request comes about 5 s after start-up. Each later gap is over 5 s but at most
		// one and a half frames more, so a request fires on the first frame after the interval.
		Assert.InRange(asked[0], 5f, 5.3f);
		for (int i = 1; i < asked.Count; i++)
			Assert.InRange(asked[i] - asked[i - 1], 5.001f, 5f + 1.5f * Program.FRAME_TIME);
	}

	[Fact]
	public void ReviewPromptShowsOnTheLaunchCountedShowPopUpAfterOnly()
	{
		// Every relaunch reuses the same data path, so the launch counter goes from 1 to
		// SHOW_POP_UP_AFTER + 1.
		string savedData = Application.persistentDataPath;
		List<int> prompted = new List<int>();
		string title = null;
		for (int launch = 1; launch <= CONST.SHOW_POP_UP_AFTER + 1; launch++)
		{
			Relaunch(savedData);
			StartToMainMenu();
			if (Prime31.EtceteraAndroid.ReviewPromptCount > 0)
			{
				prompted.Add(CONST.APP_RUN_COUNT);
				title = Prime31.EtceteraAndroid.LastReviewTitle;
			}
		}

		// Only the launch whose count equals SHOW_POP_UP_AFTER prompts; the launch after it does
		// not prompt again.
		Assert.Equal(new[] { CONST.SHOW_POP_UP_AFTER }, prompted);
		Assert.Equal(Language.Get("popup_rate_title"), title);
	}

	[Theory]
	[InlineData(true, "done")]
	[InlineData(false, "failed")]
	public void RestoreResultsArePassedOn(bool restored, string expected)
	{
		StartToMainMenu();
		string heard = "";
		// Both handlers append to one string, so the check also proves that the other event did
		// not fire.
		IAPController.restorationDoneEvent += () => heard += "done";
		IAPController.restorationFailedEvent += () => heard += "failed";

		if (restored)
			RRIAP.TestRaiseRestored();
		else
			RRIAP.TestRaiseRestoreFailed();

		Assert.Equal(expected, heard);
	}
}
