// Stand-in for the mobile plug-in's UM_AdManager, not the plug-in: shows no ads, only counts the
// interstitials it was asked for.
using UnityEngine;

public class UM_AdManager : MonoBehaviour
{
    public int interstitialsRequested;

    public void Init()
    {
        // Nothing to set up: no ad network is contacted.
    }

    public void StartInterstitialAd()
    {
        interstitialsRequested++;
    }
}
