// Stand-ins for the phone plugins the game calls (ads, offer walls, billing, sharing, dialogs): not this game's
// and not to be had here. Each prints one line of what it was asked; the billing one answers unpaid.
using System;
using UnityEngine;

// AppC ad and billing SDK
public class AppC {
	public static AppC ins = new AppC ();
	public void Init () { Engine.Print ("[AppC] init"); }
	public void Purchase (int item) { Engine.Print ("[AppC] purchase item " + item + ": not paid"); }
}

// iAd interstitials
public class iAD {
	public static iAD instance = new iAD ();
	public void interstitial () { Engine.Print ("[iAD] interstitial"); }
}

// CAReward offer wall
public static class CAReward {
	public static void OpenWall () { Engine.Print ("[CAReward] offer wall"); }
}

// Appli promotion wall
public static class APUnityPlugin {
	public static void ShowAppliPromotionWall (string orientation, bool a, bool b) { Engine.Print ("[APUnityPlugin] promotion wall " + orientation); }
}

// the phone's share sheet
public static class Intent {
	public static void Share (string message, string url) { Engine.Print ("[Intent] share \"" + message + "\" " + url); }
}

// native notifications
public class UnityPlugin {
	public static UnityPlugin ins = new UnityPlugin ();
	public void NotifyPid (string a, string b) { Engine.Print ("[UnityPlugin] notify " + a + " " + b); }
}

// Tapjoy video offers, reached by SendMessage
public class TapjoyPlugin : MonoBehaviour {
	void GetShowOffers () { Engine.Print ("[Tapjoy] show offers"); }
}

// native dialogs: shows the message and labels and keeps the callback until the host presses a label
public class DialogManager {
	public static DialogManager Instance = new DialogManager ();
	string[] labels = { "yes", "no", "close" };
	Action<bool> callback;
	bool submit;

	public void SetLabel (string decide, string cancel, string close) { labels = new string[] { decide, cancel, close }; }

	public void ShowSelectDialog (string message, Action<bool> del) { Show (message, del, false, "[" + labels[0] + "] [" + labels[1] + "]"); }

	public void ShowSubmitDialog (string message, Action<bool> del) { Show (message, del, true, "[" + labels[2] + "]"); }

	void Show (string message, Action<bool> del, bool isSubmit, string buttons) {
		callback = del;
		submit = isSubmit;
		Engine.Print ("dialog: " + message.Replace ("\n", " / ") + " " + buttons);
	}

	// the host presses a label: true for the first label, false for the second; a submit dialog's label gives true
	public void Press (string label) {
		Action<bool> del = callback;
		bool first = label == labels[submit ? 2 : 0];
		if (del == null || !first && (submit || label != labels[1])) {
			Engine.Print ("dialog: no label " + label);
			return;
		}
		callback = null;
		del (first);
	}
}
