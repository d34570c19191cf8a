// Stand-in for the maker's RRPlugin layer (billing, sign-in, social), so that the game's plug-in calls
// run on this machine. The billing stand-in answers unpaid; nothing here reaches a store or a network. Starting
// a part logs it.
using System;
using RRMediation;

namespace RRPlugin
{
	/// <summary>The plug-in layer's entry point (a singleton) and its parts.</summary>
	public class RRPlugins
	{
		private static RRPlugins s_instance;

		private RRIAP m_iap = new RRIAP();
		private RRMediationController m_mediation = new RRMediationController();
		private RRTwitter m_twitter = new RRTwitter();
		private RRGameNetwork m_gameNetwork = new RRGameNetwork();
		private RRFacebook m_facebook = new RRFacebook();

		private RRPlugins()
		{
		}

		public static RRPlugins GetInstance()
		{
			if (s_instance == null)
			{
				s_instance = new RRPlugins();
			}
			return s_instance;
		}

		public RRIAP IAP
		{
			get { return m_iap; }
		}

		public RRMediationController MediationController
		{
			get { return m_mediation; }
		}

		public RRTwitter Twitter
		{
			get { return m_twitter; }
		}

		public RRGameNetwork GameNetwork
		{
			get { return m_gameNetwork; }
		}

		public RRFacebook Facebook
		{
			get { return m_facebook; }
		}
	}

	/// <summary>
	/// Billing. The stand-in store has no product list and never sells anything by itself: purchase and restore
	/// events are raised only by the test-side TestRaise* calls.
	/// </summary>
	public class RRIAP
	{
		public static event Action<string, int> OnProductPurchasedEvent;

		public static event Action OnProductRestoredEvent;

		public static event Action OnProductRestoreFailedEvent;

		private bool m_initialized;

		/// <summary>How many times SendProductListRequest was called (none is answered).</summary>
		public int ProductListRequests;

		public void Initialize()
		{
			m_initialized = true;
			UnityEngine.Debug.Log("RRIAP: billing initialised (no product list, nothing paid)");
		}

		public bool HasInitialized()
		{
			return m_initialized;
		}

		public bool HasProductList
		{
			get { return false; }
		}

		public void SendProductListRequest()
		{
			ProductListRequests++;
		}

		/// <summary>Test-only: raises OnProductPurchasedEvent as if the store had sold the product.</summary>
		public static void TestRaisePurchase(string productId, int quantity)
		{
			Action<string, int> handler = OnProductPurchasedEvent;
			if (handler != null)
			{
				handler(productId, quantity);
			}
		}

		/// <summary>Test-only: raises OnProductRestoredEvent as if the store had restored the purchases.</summary>
		public static void TestRaiseRestored()
		{
			Action handler = OnProductRestoredEvent;
			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>Test-only: raises OnProductRestoreFailedEvent as if restoring the purchases had failed.</summary>
		public static void TestRaiseRestoreFailed()
		{
			Action handler = OnProductRestoreFailedEvent;
			if (handler != null)
			{
				handler();
			}
		}
	}

	/// <summary>Sign-in to the platform's game network: Login is recorded and nothing is raised.</summary>
	public class RRGameNetwork
	{
		public static event Action OnLoggedInEvent;

		/// <summary>How many times Login was called.</summary>
		public int LoginCount;

		public void Login()
		{
			LoginCount++;
			UnityEngine.Debug.Log("RRGameNetwork: login requested");
		}
	}

	/// <summary>Twitter sharing: Init is recorded.</summary>
	public class RRTwitter
	{
		public bool Initialized;

		public void Init(string consumerKey, string consumerSecret)
		{
			Initialized = true;
			UnityEngine.Debug.Log("RRTwitter: initialised");
		}
	}

	/// <summary>Facebook: Initialize is recorded.</summary>
	public class RRFacebook
	{
		public bool Initialized;

		public void Initialize()
		{
			Initialized = true;
			UnityEngine.Debug.Log("RRFacebook: initialised");
		}
	}
}
