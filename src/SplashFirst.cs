/*
 * Shows one ad on the first scene when ads are ready, moving to "_SplashScreen" when it finishes.
 * If ads are unsupported it moves on at once, and once play time passes eight seconds without a
 * shown ad it moves on anyway.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SplashFirst : MonoBehaviour
{
    bool showed;

    void Update()
    {
        if (Advertisement.isReady() && !showed)
        {
            // Set before Show so later frames do not show the ad again.
            showed = true;
            Advertisement.Show(UnityAd.ZONE_FIRST_SCENE, new ShowOptions()
            {
                pause = true,
                resultCallback = result =>
                {
                    Application.LoadLevel("_SplashScreen");                    
                }
            });
        }
        else if (Time.time > 8)
        {
            Application.LoadLevel("_SplashScreen");
        }
    }

    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UnityAd.AD_ID, false);
        }
        else
        {
            Application.LoadLevel("_SplashScreen");
        }
    }
}
