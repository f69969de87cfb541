// Stand-in for the Android native plugin's AdMob ads: each ad loads one frame after it is asked for.
using System;
using UnionAssets.FLE;
using UnityEngine;

public enum GADBannerSize { BANNER }

public static class GoogleMobileAd {
	private static EventDispatcher dispatcher;
	private static bool interstitialLoaded;

	private static EventDispatcher Dispatcher {
		get { return dispatcher ?? (dispatcher = new EventDispatcher()); }
	}

	public static void Init() { }

	public static void addEventListener(string eventName, Action handler) {
		Dispatcher.addEventListener(eventName, handler);
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner();
		GoogleMobileAdBanner.Current = banner;
		NextFrame.Run("GoogleMobileAdBanner", () => banner.dispatch("on_banner_ad_loaded"));
		return banner;
	}

	public static void LoadInterstitialAd() {
		NextFrame.Run("GoogleMobileAdInterstitial", () => {
			interstitialLoaded = true;
			Dispatcher.dispatch("on_interstitial_ad_loaded");
		});
	}

	public static void ShowInterstitialAd() {
		if(interstitialLoaded) {
			Console.Out.WriteLine("[ad] interstitial shown");
			interstitialLoaded = false;
			Dispatcher.dispatch("on_interstitial_ad_opened");
		}
	}
}

public class GoogleMobileAdBanner : EventDispatcher {
	// The last banner created, for the host to reach.
	public static GoogleMobileAdBanner Current;
	public bool IsShown;

	public void Show() {
		IsShown = true;
		Console.Out.WriteLine("[ad] banner shown");
	}

	public void Hide() {
		IsShown = false;
	}

	// The host taps the banner: it opens only while shown.
	public void Tap() {
		if(IsShown) {
			dispatch("on_banner_ad_opened");
		}
	}
}

// Runs one action on the next frame, then removes itself.
internal class NextFrame : MonoBehaviour {
	private Action pending;

	public static void Run(string name, Action action) {
		new GameObject(name).AddComponent<NextFrame>().pending = action;
	}

	private void Update() {
		Action action = pending;
		pending = null;
		if(action != null) {
			action();
		}
		Destroy(gameObject);
	}
}
