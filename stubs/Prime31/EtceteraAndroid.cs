// Stand-in for Prime31's Etcetera plug-in for Android (native alert dialogs and the review prompt), so the game's
// dialog calls run on this machine. An alert stays up until the host or a test presses its button. The review
// prompt is logged.
using System;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>How many times the review prompt was asked for, and its last texts.</summary>
		public static int ReviewPromptCount;
		public static string LastReviewTitle;
		public static string LastReviewMessage;

		/// <summary>The alert shown now (AlertShowing), or the last one shown.</summary>
		public static string AlertTitle;
		public static string AlertMessage;
		public static string AlertButton;
		public static bool AlertShowing;

		/// <summary>Records the request; no prompt is drawn and the third argument is ignored.</summary>
		public static void askForReviewNow(string title, string message, bool option)
		{
			ReviewPromptCount++;
			LastReviewTitle = title;
			LastReviewMessage = message;
			UnityEngine.Debug.Log("Prime31: review prompt \"" + title + "\"");
		}

		/// <summary>Shows a one-button alert (replacing one already showing) until ClickAlertButton.</summary>
		public static void showAlert(string title, string message, string positiveButton)
		{
			AlertTitle = title;
			AlertMessage = message;
			AlertButton = positiveButton;
			AlertShowing = true;
		}

		/// <summary>
		/// Host/test side: presses the button of the alert showing: hides it and raises
		/// EtceteraAndroidManager.alertButtonClickedEvent with the button's text. Does nothing when no alert shows.
		/// </summary>
		public static void ClickAlertButton()
		{
			if (!AlertShowing)
			{
				return;
			}
			AlertShowing = false;
			EtceteraAndroidManager.RaiseAlertButtonClicked(AlertButton);
		}
	}

	/// <summary>The plug-in's events.</summary>
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		internal static void RaiseAlertButtonClicked(string buttonText)
		{
			Action<string> handler = alertButtonClickedEvent;
			if (handler != null)
			{
				handler(buttonText);
			}
		}
	}
}
