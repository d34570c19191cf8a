/*
 * Sets up the app's plugin layer once, then keeps retrying the in-app purchase product list. Awake
 * publishes the instance through a static field and keeps its object across scene loads.
 * Initialize, guarded by a static flag, registers ad mediators, starts the plugins and sets the
 * retry timer that Update reads.
 */
using System;
using System.Runtime.CompilerServices;
using RRMediation;
using RRPlugin;
using UnityEngine;

public class PluginsController : MonoBehaviour
{
    private const float PRODUCT_LIST_REQUEST_DELTA = 5f;

    private const int PRODUCT_LIST_REQUEST_MAX_COUNT = 10;

    public static bool AndroidFBisActive = false;

    public static bool hasInitialized = false;

    public PluginsController()
    {
    }

    private void Awake()
    {
        // The most recent instance to wake overwrites this static reference.
        PluginsController.INSTANCE = this;
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }

    public static bool Activepopup = false;

    
    private void Start()
    {
        RRGameNetwork.OnLoggedInEvent += new Action(this.playerAuthenticated);
    }

    private void Update()
    {
        // Retries only while under 10 attempts, with purchasing initialized and still no product
        // list. For example, Initialize at 2s gives retries at 7s, 12s and so on. Unscaled time
        // keeps retries running while the game's time scale is zero.
        if (this.m_productListRequestCount < PRODUCT_LIST_REQUEST_MAX_COUNT && RRPlugins.GetInstance().IAP.HasInitialized() && !RRPlugins.GetInstance().IAP.HasProductList && 
            UnityEngine.Time.unscaledTime > m_lastProductListRequestTime + PRODUCT_LIST_REQUEST_DELTA)
        {
            Debug.LogWarning("Still no product list available! SendProductListRequest");
            this.m_productListRequestCount++;
            this.m_lastProductListRequestTime = Time.unscaledTime;
            RRPlugins.GetInstance().IAP.SendProductListRequest();
        }
    }

    public void Initialize()
    {
        if (!hasInitialized)
        {
            Activepopup = false;
            // On these TV platforms only mediation is skipped; the remaining setup still runs.
            if (!RREtcetera.IsGoogleTV() && !RREtcetera.IsAmazonTV())
            {
                RRMediationController mediationController = RRPlugins.GetInstance().MediationController;
                mediationController.AddMediator(eMediator.ADMOB, PluginDatabase.Instance.AdMobDataHashtable);
                mediationController.AddMediator(eMediator.FYBER, PluginDatabase.Instance.FyberDataHashtable);
                mediationController.AddMediator(eMediator.MOPUB, PluginDatabase.Instance.MoPubDataHashtable);
                mediationController.AddMediator(eMediator.AMAZON, PluginDatabase.Instance.AmazonDataHashtable);
                mediationController.StartMediation(PluginDatabase.Instance.MediationURL);
            }
            if (CONST.APP_TYPE == eAppType.full)
            {
                RRMediationController.IsFullVersion = true;
            }
            RRPlugins.GetInstance().Twitter.Init(PluginDatabase.Instance.Twitter.ConsumerKey, PluginDatabase.Instance.Twitter.ConsumerSecret);
            RRPlugins.GetInstance().IAP.Initialize();
            RRPlugins.GetInstance().GameNetwork.Login();
            RRPlugins.GetInstance().Facebook.Initialize();
            // Delays the first retry a full interval after purchasing starts, instead of firing on
            // the next frame.
            m_lastProductListRequestTime = Time.unscaledTime;
            // Equality means the rating prompt appears on that single run count only.
            if (CONST.APP_RUN_COUNT == CONST.SHOW_POP_UP_AFTER)
            {
                Prime31.EtceteraAndroid.askForReviewNow(Language.Get("popup_rate_title"), Language.Get("popup_rate_message"), false);
            }
            // Static flag, so a repeat call cannot re-add mediators or log in again.
            hasInitialized = true;
        }
    }

    private void playerAuthenticated()
    {
    }

    private float m_lastProductListRequestTime;

    private int m_productListRequestCount;

    public static PluginsController INSTANCE;
}
