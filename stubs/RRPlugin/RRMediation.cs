// Stand-in for the maker's RRMediation ad layer (banner and interstitial mediation), so that the game's
// ad calls run on this machine. No ad is fetched or shown; the banner is a flag. Starting mediation logs it.
using System.Collections;
using System.Collections.Generic;

namespace RRMediation
{
	public enum eMediator
	{
		ADMOB,
		FYBER,
		MOPUB,
		AMAZON
	}

	public class RRMediationController
	{
		// A named field (not an auto-property) so a host that restores the statics between runs resets it.
		private static bool s_isFullVersion;

		/// <summary>Set when the player owns the full version: no ads then.</summary>
		public static bool IsFullVersion
		{
			get { return s_isFullVersion; }
			set { s_isFullVersion = value; }
		}

		/// <summary>The mediators added, in order, with their settings.</summary>
		public List<KeyValuePair<eMediator, Hashtable>> Mediators = new List<KeyValuePair<eMediator, Hashtable>>();

		public bool MediationStarted;

		public string MediationURL;

		/// <summary>Whether a banner is shown now.</summary>
		public bool BannerVisible;

		public void AddMediator(eMediator mediator, Hashtable data)
		{
			Mediators.Add(new KeyValuePair<eMediator, Hashtable>(mediator, data));
		}

		public void StartMediation(string url)
		{
			MediationStarted = true;
			MediationURL = url;
			UnityEngine.Debug.Log("RRMediation: mediation started with " + Mediators.Count + " mediators");
		}

		/// <summary>True once mediation was started with at least one mediator, unless the app is the full version.</summary>
		public bool IsImplemented()
		{
			return MediationStarted && Mediators.Count > 0 && !IsFullVersion;
		}

		/// <summary>Shows the banner when ads are implemented; the two placement flags are ignored.</summary>
		public void ShowBannerAd(bool flagA, bool flagB)
		{
			if (IsImplemented())
			{
				BannerVisible = true;
			}
		}

		public void CloseBannerAd()
		{
			BannerVisible = false;
		}
	}
}
