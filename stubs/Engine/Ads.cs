// Stand-in for the maker's ad services (AdManager and its ads), the start-time and quit-time ads and the review prompt.
// No network: each ad prints one line when it shows, hides, moves or loads a page.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdManager
{
	static readonly AdManager instance = new AdManager();
	readonly Dictionary<string, Ad> ads = new Dictionary<string, Ad>();

	public static AdManager GetInstance() => instance;

	public void Init(int mode)
	{
	}

	// An added ad shows at once.
	public void Add(params AdParamSet[] paramSets)
	{
		foreach (var paramSet in paramSets)
		{
			var ad = paramSet.Create();
			ads[ad.key] = ad;
			ad.Show();
		}
	}

	public Ad Get(string key) => ads.TryGetValue(key, out var ad) ? ad : null;

	// Those named show, all others hide.
	public void ShowSelect(params string[] keys)
	{
		foreach (var ad in ads.Values)
		{
			if (keys.Contains(ad.key)) ad.Show();
			else ad.Hide();
		}
	}

	public void HideAll() { ShowSelect(); }
}

public abstract class AdParamSet
{
	public string key;

	public abstract Ad Create();
}

public class Ad
{
	public string key;
	bool shown;

	public void Show()
	{
		if (!shown) Console.WriteLine("[ad] show " + key);
		shown = true;
	}

	public void Hide()
	{
		if (shown) Console.WriteLine("[ad] hide " + key);
		shown = false;
	}

	public void Move(int x, int y) { Console.WriteLine("[ad] move " + key + " to (" + x + ", " + y + ")"); }
}

public class IMobileAd : Ad
{
	public class ParamSet : AdParamSet
	{
		public int android_mediaId, android_spotId, iOS_mediaId, iOS_spotId;

		public override Ad Create() => new IMobileAd { key = key };
	}
}

public class IMobileIconAd : IMobileAd
{
}

public class IMobileBannerAd : IMobileAd
{
}

// An ad that shows a page of the maker's site.
public class DornetroWebViewAd : Ad
{
	public class ParamSet : AdParamSet
	{
		public string url;
		public int y, width, height;

		public override Ad Create()
		{
			var ad = new DornetroWebViewAd { key = key };
			if (url != null) ad.ReloadURL(url);
			return ad;
		}
	}

	public void ReloadURL(string url) { Console.WriteLine("[ad] " + key + " loads " + url); }
}

public static class AppStartTimeRectangleAd
{
	public static bool waitingFirstLoop;
}

public static class FiveStarReview
{
	public static bool waitingFirstLoop;
}

public static class AppFinishTimeConfirmAd
{
	// The quit confirmation: here it is always answered yes.
	public static void Run()
	{
		Console.WriteLine("[ad] quit confirmation");
		Application.Quit();
	}
}
