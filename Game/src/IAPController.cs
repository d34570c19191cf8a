/*
 * Receives purchase and restore callbacks from the RRIAP plugin and turns them into game effects
 * and static events. A purchased product id is compared, ignoring case and in order, with nine
 * product keys from PluginDatabase. The first eight keys credit a fixed cash amount, the ninth
 * switches the app to the full version, and the first match ends the search. Restore success or
 * failure only re-raises restorationDoneEvent or restorationFailedEvent; nothing is credited on
 * that path here.
 */
using UnityEngine;
using RRPlugin;
using RRMediation;

public class IAPController : MonoBehaviour 
{
    public static IAPController INSTANCE;

    // Fired when restoration is done
    public static event System.Action restorationDoneEvent;
    // Fired when restoration fails
    public static event System.Action restorationFailedEvent;
    // Fired when purchase done
    public static event System.Action<string> purchaseItemDoneEvent;

    /// <summary>
    /// Cash credited per bundle; purchaseSuccessful pairs BUNDLE1_CASH with ProductIAPKey1 through
    /// BUNDLE8_CASH with ProductIAPKey8.
    /// </summary>
    private static int BUNDLE1_CASH = 10000;
    private static int BUNDLE2_CASH = 21000;
    private static int BUNDLE3_CASH = 33000;
    private static int BUNDLE4_CASH = 46000;
    private static int BUNDLE5_CASH = 65000;
    private static int BUNDLE6_CASH = 150000;
    private static int BUNDLE7_CASH = 450000;
    private static int BUNDLE8_CASH = 1000000;
    void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// Handlers are attached in Start, so callbacks the plugin raises before this component starts
    /// do not reach them.
    /// </summary>
    void Start()
    {

        // IAP
        RRIAP.OnProductPurchasedEvent +=  purchaseSuccessful;
        RRIAP.OnProductRestoredEvent += queryInventorySucceededEvent;
        RRIAP.OnProductRestoreFailedEvent += queryInventoryFailedEvent;
    }

    private void HandleIAPHouseAd(string sku)
    {
        purchaseSuccessful(sku, 1);
    }
    
    private void ShowPurchasedPopup(int amount)
    {
        UISoundController.GetInstance().PlaySoundById(UISound.POPUP_APPEAR);

        // N0 groups thousands with the current culture's separator and shows no decimals, so 21000
        // shows as $21,000 under an English culture.
        string amountString = "$" + amount.ToString("N0");

        PopUpController.INSTANCE.ShowInfoPopup(
            Language.Get("text_purchased"), string.Format(Language.Get("text_amount_added"),amountString), null, null, false, false);
    }

    /// <summary>
    /// Applies the purchase and returns true only when the ids match ignoring case.
    /// purchaseItemDoneEvent receives the id as the plugin sent it, and the popup appears only when
    /// PluginsController.Activepopup is set.
    /// </summary>
    private bool TryAddCash(string productIdentifier,string bundleName, int bundleCash)
    {
        if (productIdentifier.ToLower() == bundleName.ToLower())
        {
            GameManager.Instance.Player.Money += bundleCash;
            
            if (PluginsController.Activepopup)
            {
                ShowPurchasedPopup(bundleCash);
            }
            if (purchaseItemDoneEvent != null)
            {
                purchaseItemDoneEvent(productIdentifier);
            }
            return true;
        }
        return false;
    }
    private bool TryUpgrade(string productIdentifier, string bundleName)
    {
        if (productIdentifier.ToLower() == bundleName.ToLower())
        {
            // Both values are set: CONST.APP_TYPE takes effect in this session, and
            // GameManager.Initialize copies GAME_SETTINGS.AppType into CONST.APP_TYPE when a later
            // start begins as lite.
            GAME_SETTINGS.AppType = eAppType.full;
            CONST.APP_TYPE = eAppType.full;
            // The mediation controller is touched only when it is implemented; then the
            // full-version flag is set and the banner ad is closed.
            if (RRPlugins.GetInstance().MediationController.IsImplemented())
            {
                RRMediationController.IsFullVersion = true;
                RRPlugins.GetInstance().MediationController.CloseBannerAd();
            }
            if (PluginsController.Activepopup)
            {
                PopUpController.INSTANCE.ShowUpgradePopup();
            }

            if (purchaseItemDoneEvent != null)
            {
                purchaseItemDoneEvent(productIdentifier);
            }

            return true;
        }
        return false;
    }

    // Notification for successful purchase
    public void purchaseSuccessful(string productIdentifier, int quantity)
    {
        // Example: an id equal to ProductIAPKey3's key, in any case, fails the first two checks,
        // adds 33000 to Money and returns. An id matching none of the nine keys only produces this
        // log line.
        Debug.Log("purchased product: " + productIdentifier);

        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey1).ProductKey, BUNDLE1_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey2).ProductKey, BUNDLE2_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey3).ProductKey, BUNDLE3_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey4).ProductKey, BUNDLE4_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey5).ProductKey, BUNDLE5_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey6).ProductKey, BUNDLE6_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey7).ProductKey, BUNDLE7_CASH))
            return;
        if (TryAddCash(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey8).ProductKey, BUNDLE8_CASH))
            return;
        if (TryUpgrade(productIdentifier, PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ProductIAPKey9).ProductKey))
            return;
    }

    // Notification for query inventory succeeded
    private void queryInventorySucceededEvent()
    {
        if (restorationDoneEvent != null)
        {
            restorationDoneEvent();
        }
    }

    // Notification for query inventory failed
    private void queryInventoryFailedEvent()
    {
        if (restorationFailedEvent != null)
        {
            restorationFailedEvent();
        }
    }

}
