// Replacements for the Prime31 Android plug-ins (Etcetera, Twitter, Facebook, in-app billing), written from the
// game's calls. They are plain stand-ins for device dialogs and sign-in services: what they would show is
// written to the log; the host answers an alert. Billing never charges anyone: a purchase answers failed
// (unpaid); only a test's own call (internal, reached from the tests) makes it answer paid.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>The host's answer to the next alert: true the positive button, false the negative, null none.</summary>
	public static bool? AlertChoice;

	public static void hideProgressDialog() { Debug.Log("[Etcetera] hide progress dialog"); }
	public static void showProgressDialog(string title, string message) { Debug.Log("[Etcetera] progress dialog: " + title + " " + message); }
	public static void showWebView(string title, string url) { Debug.Log("[Etcetera] web view: " + title + " " + url); }
	public static void resetAskForReview() { Debug.Log("[Etcetera] reset ask for review"); }
	public static void askForReviewNow(string title, string message, string bundleId) { Debug.Log("[Etcetera] ask for review: " + title + " (" + bundleId + ")"); }
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Debug.Log("[Etcetera] e-mail to " + toAddress + ": " + subject); }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("[Etcetera] alert: " + title + " - " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		if (AlertChoice == null) return;
		string button = AlertChoice.Value ? positiveButton : negativeButton;
		AlertChoice = null;
		if (EtceteraAndroidManager.alertButtonClickedEvent != null) EtceteraAndroidManager.alertButtonClickedEvent(button);
	}
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
}

public static class TwitterAndroid
{
	static bool s_LoggedIn;

	public static bool isLoggedIn() { return s_LoggedIn; }
	/// <summary>The sign-in dialog: the player signs in.</summary>
	public static void showLoginDialog() { Debug.Log("[Twitter] login dialog"); s_LoggedIn = true; }
	public static void postUpdate(string update)
	{
		if (!s_LoggedIn) { Debug.Log("[Twitter] not logged in: " + update); return; }
		Debug.Log("[Twitter] posted: " + update);
		if (TwitterAndroidManager.requestSucceededEvent != null) TwitterAndroidManager.requestSucceededEvent(update);
	}
}

public static class TwitterAndroidManager
{
	public static Action<object> requestSucceededEvent;
}

public static class FacebookAndroid
{
	/// <summary>The feed dialog: the player signs in within it and posts.</summary>
	public static void showPostMessageDialogWithOptions(string link, string name, string picture, string caption)
	{
		Debug.Log("[Facebook] posted: " + name + " " + caption + " " + link);
		if (FacebookAndroidManager.dialogDidSucceedEvent != null) FacebookAndroidManager.dialogDidSucceedEvent();
	}
}

public static class FacebookAndroidManager
{
	public static Action dialogDidSucceedEvent;
}

/// <summary>In-app billing. A purchase is answered on the next frame: failed, as nobody pays here.</summary>
public static class IABAndroid
{
	internal static bool s_AnswerPaid;

	/// <summary>Tests only: makes billing answer paid (or unpaid again).</summary>
	internal static void AnswerPaidForTest(bool paid) { s_AnswerPaid = paid; }

	public static void purchaseProduct(string productId)
	{
		Debug.Log("[Billing] purchase " + productId);
		GameObject go = new GameObject("IABAndroid");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<IABAndroidAnswer>().productId = productId;
	}
}

public class IABAndroidAnswer : MonoBehaviour
{
	public string productId;
	void Update()
	{
		Destroy(gameObject);
		enabled = false;
		if (IABAndroid.s_AnswerPaid)
		{
			Debug.Log("[Billing] paid " + productId);
			if (IABAndroidManager.purchaseSucceededEvent != null) IABAndroidManager.purchaseSucceededEvent(productId);
		}
		else
		{
			Debug.Log("[Billing] not paid " + productId);
			if (IABAndroidManager.purchaseFailedEvent != null) IABAndroidManager.purchaseFailedEvent(productId);
		}
	}
}

public static class IABAndroidManager
{
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string> purchaseCancelledEvent;
}
