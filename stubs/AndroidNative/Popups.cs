// Stand-in for the Android native plugin's pop-ups and share intent: written to Console.Out, answered by the host.
using System;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }

public class AndroidPopUp {
	// The last pop-up opened and not yet answered.
	public static AndroidPopUp Open;

	public event Action<AndroidDialogResult> OnComplete;
	private bool answered;

	protected void Show(string kind, string title, string message) {
		Console.Out.WriteLine("[" + kind + "] " + title + ": " + message);
		Open = this;
	}

	public void Answer(AndroidDialogResult result) {
		if(answered) {
			return;
		}
		answered = true;
		if(Open == this) {
			Open = null;
		}
		if(OnComplete != null) {
			OnComplete(result);
		}
	}
}

public class AndroidDialog : AndroidPopUp {
	public static AndroidDialog Create(string title, string message) {
		AndroidDialog dialog = new AndroidDialog();
		dialog.Show("dialog", title, message);
		return dialog;
	}
}

public class AndroidRateUsPopUp : AndroidPopUp {
	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		AndroidRateUsPopUp popUp = new AndroidRateUsPopUp();
		// The url is ignored here, whereas the plugin's rate pop-up opens it when the user chooses
		// to rate.
		popUp.Show("rate", title, message);
		return popUp;
	}
}

public class AndroidMessage {
	public static AndroidMessage Create(string title, string message) {
		Console.Out.WriteLine("[message] " + title + ": " + message);
		return new AndroidMessage();
	}
}

public static class AndroidSocialGate {
	public static void StartShareIntent(string title, string text, UnityEngine.Texture2D image) {
		Console.Out.WriteLine("[share] " + title + ": " + text);
	}
}
