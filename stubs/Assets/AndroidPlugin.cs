// Stand-in for the Android plugin (dialogs, analytics, ads, billing): each call prints what the
// device would show or send. Billing always answers unpaid: nothing can make it answer paid.
using UnityEngine;

public class AndroidMessage {
	public static void Create (string title, string message) {
		System.Console.WriteLine ("[dialog] " + title + ": " + message);
	}
}

public class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T ();
}

public class AndroidGoogleAnalytics {
	public void StartTracking () {
		System.Console.WriteLine ("[analytics] tracking started");
	}

	public void EnableAdvertisingIdCollection (bool enable) {
		System.Console.WriteLine ("[analytics] advertising id collection " + enable);
	}

	public void SendEvent (string category, string action, string label, long value, string key, string keyValue) {
		System.Console.WriteLine ("[analytics] event " + category + "/" + action + "/" + label + " " + value + " " + key + "=" + keyValue);
	}
}

public class AndroidAdMobBannerInterstitial : MonoBehaviour {
	public void ShowBanner () {
		System.Console.WriteLine ("[banner] interstitial shown");
	}
}

public class AndroidInAppPurchaseManager {
	public void purchase (string sku) {
		System.Console.WriteLine ("[billing] " + sku + ": unpaid");
	}
}

public class GameBillingManagerExample {
	public static void purchase (string sku) {
		System.Console.WriteLine ("[billing] " + sku + ": unpaid");
	}
}

public class GPaymnetManagerExample {
	public static bool isInited;

	/// <summary>Connects to the billing service, which is there and answers unpaid.</summary>
	public static void init () {
		isInited = true;
		System.Console.WriteLine ("[billing] connected");
	}
}
