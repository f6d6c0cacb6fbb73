/*
 * Runs the main menu. On start it initialises ads where supported, the purchase SDK and the
 * localised strings, then captions the start button. Buttons switch between the level panel and
 * the main buttons, load the next scene through the LoadingScreen on the object tagged "uiroot",
 * start the no-ads purchase, or show an ad whose result is ignored. Escape quits the app.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

using UnityEngine.Advertisements;

public class FirstScene : MonoBehaviour
{
    public GameObject BolumlerObject;
    public GameObject ButtonsObject;
    public Text btnStart;
    public string NextSceneName;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UnityAd.AD_ID, false);
        }
        GeneralSettings.InitSdks();
        
        GeneralSettings.SystemLanguageControl();

        // SystemLanguageControl has to run first, since it rebuilds the languageList this lookup
        // reads.
        btnStart.text = GeneralSettings.languageList["startgame"].ToString().ToUpper();
    }

    public void BtnBolumler()
    {
        BolumlerObject.SetActive(true);
        ButtonsObject.SetActive(false);
    }

    public void BtnBolumlerBack()
    {
        BolumlerObject.SetActive(false);
        ButtonsObject.SetActive(true);
    }

    public void BtnStartGame()
    {
        BolumlerObject.SetActive(false);
        // LoadingScreen shows its progress panel and loads the named scene asynchronously.
        GameObject.FindGameObjectWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(NextSceneName);
    }

    public void BtnNoAds()
    {
        GeneralSettings.BuyItem();
    }


    public void BtnWatchAd()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show(UnityAd.ZONE_OTHER_SCENE, new ShowOptions()
            {
                pause = true,
                resultCallback = result =>
                {
                    
                }
            });
        }
    }
}
