/*
 * Shows a full-screen ad whenever scene index 0 loads, unless the stored "CoolKid" flag is set.
 * Start prepares Chartboost and Unity Ads. OnEnable hooks a handler so a new Chartboost
 * interstitial is cached after each one is displayed.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class AdController : MonoBehaviour 
{
    string androidGameId = "YOUR_UNITY_ADS_GAME_ID"; 

    // Initialize with GameID
    void Start()
    {
        CacheChartboost(CBLocation.Default);

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(androidGameId);
        }
     }

	void OnLevelWasLoaded(int level)
	{
		// Every other level load returns at once without an ad.
		if (level != 0)
            return;

		if (SecPlayerPrefs.SecurePlayerPrefs.GetBool("CoolKid"))
			return;

		// Integer Random.Range excludes its upper bound, so this yields 0 or 1 and each ad network
		// gets about half of the loads.
		if (Random.Range(0, 2) == 1)
		{
			ShowChartboost(CBLocation.Default);
		}
		else
		{
			Advertisement.Show();
		}
	}

    void CacheChartboost(CBLocation loc)
    {
        if (!HasInternet())
            return;
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    void ShowChartboost(CBLocation loc)
    {
        if (SecPlayerPrefs.SecurePlayerPrefs.GetBool("CoolKid"))
            return;

        // Both caching and showing check reachability first.
        if (!HasInternet()) //Won't show ad without internet.
            return;

        Chartboost.showInterstitial(loc);
    }

    bool HasInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        return true;
    }

    void OnEnable()
    {
        Chartboost.didDisplayInterstitial += CacheChartboost; //Cache new ad once the current one is over
    }
    void OnDisable()
    {
        Chartboost.didDisplayInterstitial -= CacheChartboost; 
    }
}
