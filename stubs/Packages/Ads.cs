// Stand-in for the Heyzap ads SDK: no ad service is reached; each call is printed and recorded.
using System;
using System.Collections.Generic;

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	/// <summary>Every call made to the ad stand-in, in order.</summary>
	public static readonly List<string> Calls = new List<string>();
	internal static void Record(string call) { Calls.Add(call); Console.Error.WriteLine("ads: " + call); }
	public static void start(string publisher_id, int options) { Record("start " + publisher_id + " " + options); }
}

public class HZInterstitialAd
{
	public static void show(string tag) { HeyzapAds.Record("show interstitial " + tag); }
}
