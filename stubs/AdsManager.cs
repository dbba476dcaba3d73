// Stand-in for the ad service, which is not rebuilt: no ad network is reached here, so no ad is
// shown and no reward is given.
using UnityEngine;

/// <summary>
///     Ads stand-in; Instance is the live AdsManager, set when it wakes.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    ///     The live AdsManager, null in a scene with none.
    /// </summary>
    public static AdsManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowAds()
    {
        Debug.Log("AdsManager.ShowAds: no ad network is reached here, no ad is shown");
    }

    public void ShowAdsReward(int type)
    {
        Debug.Log("AdsManager.ShowAdsReward " + type + ": no ad network is reached here, no reward is given");
    }
}
