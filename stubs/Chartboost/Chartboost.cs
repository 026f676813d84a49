// Stand-in for the Chartboost ads plug-in: caching and showing an interstitial print what was
// cached or shown; showing one then reports it as displayed.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayInterstitial;

		public static void cacheInterstitial (CBLocation location)
		{
			Debug.Log("Chartboost: cached an interstitial for " + location);
		}

		public static void showInterstitial (CBLocation location)
		{
			Debug.Log("Chartboost: showed an interstitial for " + location);
			if (didDisplayInterstitial != null)
			{
				didDisplayInterstitial(location);
			}
		}
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}
}
