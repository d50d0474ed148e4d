// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service, not rebuilt here.
// No ads are fetched; a loaded interstitial "shows" by writing a line to the console.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Debug.Log("interstitial ad shown");
		}
	}
}
