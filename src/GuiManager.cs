/*
 * Drives the game's UI panels: on start it prepares the ad plugins, picks an opening panel from a
 * saved PlayerPrefs value and fills every label with text from GeneralSettings.languageList. Most
 * Panel* methods first call PanelCloseAll and then activate one panel, so only that panel is left
 * visible. PanelUst, PanelInfo and the sub-panel toggles skip that step and only switch their own
 * objects. Horse browsing reads the owned horses from PrefManager.GetPlayer and swaps the preview
 * model that GameManager holds. The market remembers its last tab in a static index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GuiManager : MonoBehaviour
{
    /// <summary>
    /// Root panel objects are switched by SetActive; PanelCloseAll must list each of them for the
    /// one-visible-panel rule to hold.
    /// </summary>
    public GameObject panelUst;
    public GameObject panelControls;
    public GameObject panelPause;
    public GameObject panelGameOver;

    public GameObject panelGiris;
    public GameObject panelBolumler;
    public GameObject panelMiniMap;
    public GameObject panelInfo;
    public GameObject panelHorseSelect;
    public GameObject panelLevelCompleted;
    public GameObject panelHorseWait;
    public GameObject panelMarket;
    public GameObject panelCoin;
    public GameObject panelUyariYetersizAltin;
    public GameObject panelUyariAtArabasiYok;
    /// <summary>
    /// Component handles on those panels, used to reach their labels, sliders, buttons and
    /// sub-panels.
    /// </summary>
    public PanelControls _PanelControls;
    public PanelUst _PanelUst;
    public PanelPause _PanelPause;
    public PanelLoading _PanelLoading;
    public PanelGameOver _PanelGameOver;
    public PanelGiris _PanelGiris;
    public PanelBolumler _PanelBolumler;
    public PanelInfo _PanelInfo;
    public PanelHorseSelect _PanelHorseSelect;
    public PanelLevelCompleted _PanelLevelCompleted;
    public PanelHorseWait _PanelHorseWait;
    public PanelMarket _PanelMarket;
    public PanelCoin _PanelCoin;
    public PanelUyariYetersizAltin _PanelUyariYetersizAltin;
    public PanelUyariAtArabasiYok _PanelUyariAtArabasiYok;



    private GameManager gameManager;
    private PrefManager prefManager;
    private Player player;
    /// <summary>
    /// Static, so the last market tab (0 horses, 1 carts, 2 tools) survives a scene reload and
    /// PanelMarket reopens on it.
    /// </summary>
    static public int marketindex = 0;

    /// <summary>
    /// The managers are looked up before the panel choice because PanelBolumler and PanelMarket
    /// read the player through prefManager.
    /// </summary>
    void Start()
    {
        // initialize pluging
        if (Advertisement.isSupported)
        {
            // The Unity Ads SDK is initialized only on platforms that report support; the second
            // argument turns test mode off.
            Advertisement.Initialize(UnityAd.AD_ID, false);
        }
        SA_Singleton<UM_AdManager>.instance.Init();
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
        prefManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PrefManager>();
        // GetInt returns 0 for a missing key, so without a saved value, or with any value other
        // than 1 or 4, the opening panel is panelGiris.
        if (PlayerPrefs.GetInt("Scene") == 1)
        {
            PanelBolumler();
        }
        else if (PlayerPrefs.GetInt("Scene") == 4)
        {
            PanelMarket();
        }
        else
        {
            PanelGiris();
        }
        // SystemLanguageControl runs first, and only then does LabelLanguages read
        // GeneralSettings.languageList.
        GeneralSettings.SystemLanguageControl();
        LabelLanguages();

    }
    /// <summary>
    /// Returns without effect when no ad is ready. There is no fallback.
    /// </summary>
    public void PlayVungleVideo()
    {
        if (Advertisement.isReady())
        {
            ShowOptions options = new ShowOptions();
            // With pause set to true, the game is paused while the video plays.
            options.pause = true;
            // Tool 3 is granted only for a video watched to the end.
            options.resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                    gameManager.UseTool(3);
            };

            Advertisement.Show(UnityAd.ZONE_OTHER_SCENE, options);
        }
    }
    /// <summary>
    /// Copies localized strings into every label. Each key is a fixed string, or a prefix plus the
    /// label's position in its list.
    /// </summary>
    private void LabelLanguages()
    {
        int index = 0;
        // Keys follow list order, for example the third horse name label reads "HorseTitle2", so
        // reordering the Text list changes which title each slot shows.
        foreach (Text obj in _PanelMarket.HorseNames)
        {
            obj.text = GeneralSettings.languageList[("HorseTitle" + index)].ToString();
            index++;
        }
        index = 0;
        foreach (Text obj in _PanelMarket.CartNames)
        {
            obj.text = GeneralSettings.languageList[("CartTitle" + index)].ToString();
            index++;
        }
        index = 0;
        foreach (Text obj in _PanelMarket.ToolNames)
        {
            obj.text = GeneralSettings.languageList[("ToolTitle" + index)].ToString();
            index++;
        }
        index = 0;
        // The wait panel's tool labels reuse the same "ToolTitle" keys as the market, indexed the
        // same way.
        foreach (Text obj in _PanelHorseWait.ToolNames)
        {
            obj.text = GeneralSettings.languageList[("ToolTitle" + index)].ToString();
            index++;
        }
        _PanelControls.lblHizli.text = GeneralSettings.languageList["PanelControls.Hizli"].ToString();
        _PanelControls.lblYavas.text = GeneralSettings.languageList["PanelControls.Yavas"].ToString();

        //PanelUst
        _PanelUst.lblYorgunluk.text = GeneralSettings.languageList["PanelUst.Yorgunluk"].ToString();

        //Panelpause
        _PanelPause.lblPauseHeader.text = GeneralSettings.languageList["PanelPause.Baslik"].ToString();
        _PanelPause.lblDevamEt.text = GeneralSettings.languageList["PanelPause.DevamEt"].ToString();
        _PanelPause.lblTekrar.text = GeneralSettings.languageList["PanelPause.Tekrar"].ToString();
        _PanelPause.lblMarket.text = GeneralSettings.languageList["PanelPause.Market"].ToString();
        _PanelPause.lblAnaMenu.text = GeneralSettings.languageList["PanelPause.Menu"].ToString();

        //PanelGameOver
        _PanelGameOver.lblKaybettinHeader.text = GeneralSettings.languageList["PanelGameOver.HeaderKaybetin"].ToString();
        _PanelGameOver.lblBolumler.text = GeneralSettings.languageList["PanelGameOver.Bolumler"].ToString();
        _PanelGameOver.lblMarket.text = GeneralSettings.languageList["PanelGameOver.Market"].ToString();
        _PanelGameOver.lblAnaMenu.text = GeneralSettings.languageList["PanelGameOver.Menu"].ToString();
        _PanelGameOver.lblTekrar.text = GeneralSettings.languageList["PanelGameOver.Tekrar"].ToString();

        // parnelGiris
        _PanelGiris.lblBasla.text = GeneralSettings.languageList["PanelGiris.Basla"].ToString();
        _PanelGiris.lblKuyumcu.text = GeneralSettings.languageList["PanelGiris.Kuyumcu"].ToString();
        _PanelGiris.lblMarket.text = GeneralSettings.languageList["PanelGiris.Market"].ToString();

        //PanelBolumler
        _PanelBolumler.lblBolumlerHeader.text = GeneralSettings.languageList["PanelBolumler.Baslik"].ToString();
        _PanelBolumler.lblGeri.text = GeneralSettings.languageList["PanelBolumler.Geri"].ToString();


        //PanelInfo
        _PanelInfo.lblBilgi.text = GeneralSettings.languageList["PanelInfo.Bilgi"].ToString();
        _PanelInfo.lblTamam.text = GeneralSettings.languageList["PanelInfo.Tamam"].ToString();

        //PanelAtsec
        _PanelHorseSelect.lblSatinAlinanAtlar.text = GeneralSettings.languageList["PanelAtSec.Baslik"].ToString();
        _PanelHorseSelect.lblGeri.text = GeneralSettings.languageList["PanelAtSec.Geri"].ToString();
        _PanelHorseSelect.lblBasla.text = GeneralSettings.languageList["PanelAtSec.Basla"].ToString();
        _PanelHorseSelect.lblIleri.text = GeneralSettings.languageList["PanelAtSec.Ileri"].ToString();

        //PanelBolumBitti
        _PanelLevelCompleted.lblCargoPoint.text = GeneralSettings.languageList["PanelBolumBitti.KargoPuan"].ToString();
        _PanelLevelCompleted.lblTime.text = GeneralSettings.languageList["PanelBolumBitti.ZamanPuan"].ToString();
        _PanelLevelCompleted.lblLostCargoPoint.text = GeneralSettings.languageList["PanelBolumBitti.KargoPuanKaybedilen"].ToString();
        _PanelLevelCompleted.lblTotalPoint.text = GeneralSettings.languageList["PanelBolumBitti.ToplamPuan"].ToString();
        _PanelLevelCompleted.lblMarket.text = GeneralSettings.languageList["PanelBolumBitti.Market"].ToString();
        _PanelLevelCompleted.lblBolumSec.text = GeneralSettings.languageList["PanelBolumBitti.BolumSec"].ToString();
        _PanelLevelCompleted.lblTekrar.text = GeneralSettings.languageList["PanelBolumBitti.Tekrar"].ToString();
        _PanelLevelCompleted.txtHeader.text = GeneralSettings.languageList["PanelBolumBitti.Baslik"].ToString();

        //PanelBekle
        _PanelHorseWait.lblVideoIzle.text = GeneralSettings.languageList["PanelBekle.VideoIzle"].ToString();
        _PanelHorseWait.lblvideoIzleInfo.text = GeneralSettings.languageList["PanelBekle.VideoIzleBilgi"].ToString();
        _PanelHorseWait.lblBeklemekIstemiyorum.text = GeneralSettings.languageList["PanelBekle.BeklemekIstemiyorum"].ToString();
        _PanelHorseWait.lblAtiniYoruldu.text = GeneralSettings.languageList["PanelBekle.AtinizYoruldu"].ToString();
        _PanelHorseWait.lbldakikaBekleyin.text = GeneralSettings.languageList["PanelBekle.DakikaBekleyin"].ToString();
        _PanelHorseWait.lblAnaMenu.text = GeneralSettings.languageList["PanelBekle.AnaMenu"].ToString();

        //PanelMarket
        _PanelMarket.lblHorses.text = GeneralSettings.languageList["PanelMarket.Atlar"].ToString();
        _PanelMarket.lblCarts.text = GeneralSettings.languageList["PanelMarket.Arabalar"].ToString();
        _PanelMarket.lblTools.text = GeneralSettings.languageList["PanelMarket.Araclar"].ToString();
        _PanelMarket.lblKraliyetMarketi.text = GeneralSettings.languageList["PanelMarket.Header"].ToString();
        _PanelMarket.lblRestore.text = GeneralSettings.languageList["PanelMarket.GeriDonustur"].ToString();
        _PanelMarket.lblSatinAl.text = GeneralSettings.languageList["PanelMarket.SatinAl"].ToString();

        //PanelKuyumcu
        _PanelCoin.lblKuyumcu.text = GeneralSettings.languageList["PanelKuyumcu.Baslik"].ToString();
        _PanelCoin.lblInfo.text = GeneralSettings.languageList["PanelKuyumcu.Bilgi"].ToString();

        //PanelUyariYetersiz
        _PanelUyariYetersizAltin.lblHeader.text = GeneralSettings.languageList["PanelYetersiz.Baslik"].ToString();
        _PanelUyariYetersizAltin.lblContent.text = GeneralSettings.languageList["PanelYetersiz.Icerik"].ToString();
        _PanelUyariYetersizAltin.lblKuyumcuyaGit.text = GeneralSettings.languageList["PanelYetersiz.Buton"].ToString();

        //Panel Uyari At Arabası Yok
        _PanelUyariAtArabasiYok.lblHeader.text = GeneralSettings.languageList["PanelUyari.Baslik"].ToString();
        _PanelUyariAtArabasiYok.lblContent.text = GeneralSettings.languageList["PanelUyari.Icerik"].ToString();
        _PanelUyariAtArabasiYok.lblMarketeGit.text = GeneralSettings.languageList["PanelUyari.Buton"].ToString();


    }

    /// <summary>
    /// Steps the preview one index forward. The step is kept only if that index is inside
    /// horsePrebs and the player owns it; otherwise the index is restored and the model stays.
    /// </summary>
    public void BtnNextHorse()
    {
        player = prefManager.GetPlayer();
        gameManager.selectedHorseInt += 1;

        // The check covers only the next index, so an unowned horse blocks the step. For example,
        // with owned {0,1,3} and the index at 1, moving to 2 fails and the preview stays on 1.
        if (gameManager.selectedHorseInt > gameManager.horsePrebs.Length - 1 || !player.PlayerHorses.Contains(gameManager.selectedHorseInt))
        {
            gameManager.selectedHorseInt -= 1;
        }
        else
        {
            // The old preview is destroyed before the new one is spawned at horseSelectPoint, so
            // only one model stands there.
            Destroy(gameManager.selectedHorse);
            gameManager.selectedHorse = (GameObject)Instantiate(gameManager.horsePrebs[gameManager.selectedHorseInt].HorsePrefab, gameManager.horseSelectPoint.position, gameManager.horseSelectPoint.rotation);
        }


    }
    /// <summary>
    /// Mirror of BtnNextHorse. Index 0 is the lower bound, and an unowned previous index cancels
    /// the step.
    /// </summary>
    public void BtnPreviousHorse()
    {
        player = prefManager.GetPlayer();
        gameManager.selectedHorseInt -= 1;

        if (gameManager.selectedHorseInt < 0 || !player.PlayerHorses.Contains(gameManager.selectedHorseInt))
        {
            gameManager.selectedHorseInt += 1;
        }
        else
        {
            Destroy(gameManager.selectedHorse);
            gameManager.selectedHorse = (GameObject)Instantiate(gameManager.horsePrebs[gameManager.selectedHorseInt].HorsePrefab, gameManager.horseSelectPoint.position, gameManager.horseSelectPoint.rotation);
        }
    }
    /// <summary>
    /// Opens the horse-select panel and moves the main camera to horseSelectCameraPoint. It then
    /// spawns the model at the current selectedHorseInt, or shows the no-horse/cart warning.
    /// </summary>
    public void SelectHorse()
    {
        PanelHorseSelect(true);
        Camera.main.transform.position = gameManager.horseSelectCameraPoint.transform.position;
        Camera.main.transform.rotation = gameManager.horseSelectCameraPoint.transform.rotation;
        player = prefManager.GetPlayer();

        // A preview appears only when the player owns at least one horse and at least one cart.
        if (player.PlayerHorses.Count > 0 && player.PlayerCarts.Count > 0)
        {
            gameManager.selectedHorse = (GameObject)Instantiate(gameManager.horsePrebs[gameManager.selectedHorseInt].HorsePrefab, gameManager.horseSelectPoint.position, gameManager.horseSelectPoint.rotation);
        }
        else
        {
            // The warning panel's own PanelCloseAll hides the horse-select panel opened above,
            // while the camera stays at the select point.
            PanelUyariAtArabasiYok();
        }
    }
    /// <summary>
    /// Coroutine that waits two seconds of scaled time, then shows the NJGMap world map together
    /// with the info panel.
    /// </summary>
    public IEnumerator ShowMap()
    {
        yield return new WaitForSeconds(2);

        panelMiniMap.GetComponent<NJGMap>().worldMap.Show();
        PanelInfo(true);
    }
    public void CloseMap()
    {
        panelMiniMap.GetComponent<NJGMap>().worldMap.Hide();
    }

    /// <summary>
    /// Hides every root panel and disables the NJGMap component. Callers that need the minimap must
    /// re-enable both afterwards, as PanelGameStart does.
    /// </summary>
    public void PanelCloseAll()
    {
        panelMiniMap.GetComponent<NJGMap>().enabled = false;
        panelMiniMap.SetActive(false);
        panelUst.SetActive(false);
        panelControls.SetActive(false);
        panelPause.SetActive(false);
        panelGameOver.SetActive(false);
        panelGiris.SetActive(false);
        panelBolumler.SetActive(false);
        panelInfo.SetActive(false);
        panelHorseSelect.SetActive(false);
        panelLevelCompleted.SetActive(false);
        panelHorseWait.SetActive(false);
        panelMarket.SetActive(false);
        panelCoin.SetActive(false);
        panelUyariYetersizAltin.SetActive(false);
        panelUyariAtArabasiYok.SetActive(false);
    }
    /// <summary>
    /// Overlay toggle: other panels are left as they are.
    /// </summary>
    public void PanelUst(bool durum)
    {
        panelUst.SetActive(durum);
    }
    public void PanelControls()
    {
        PanelCloseAll();
        panelControls.SetActive(true);
    }
    public void PanelPause()
    {
        PanelCloseAll();
        panelPause.SetActive(true);
    }
    public void PanelGameOver()
    {
        PanelCloseAll();
        panelGameOver.SetActive(true);
    }
    public void PanelGiris()
    {
        PanelCloseAll();
        panelGiris.SetActive(true);
    }
    /// <summary>
    /// A resuming player skips level selection and the game starts directly. Otherwise the level
    /// panel opens and an interstitial ad is started.
    /// </summary>
    public void PanelBolumler()
    {
        player = prefManager.GetPlayer();
        if (!player.GameResuming)
        {
            PanelCloseAll();
            panelBolumler.SetActive(true);
            SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        }
        else
        {
            gameManager.GameStart();
        }
    }
    /// <summary>
    /// Hiding the info panel also hides the world map that ShowMap opened with it.
    /// </summary>
    public void PanelInfo(bool durum)
    {
        panelInfo.SetActive(durum);
        if (!durum)
        {
            CloseMap();
        }
    }
    public void PanelHorseSelect(bool durum)
    {
        PanelCloseAll();
        panelHorseSelect.SetActive(durum);
    }
    /// <summary>
    /// PanelControls closes everything again and shows the controls. The minimap object and its
    /// NJGMap component are then re-enabled after that close, which would otherwise switch them
    /// off.
    /// </summary>
    public void PanelGameStart()
    {
        PanelCloseAll();
        PanelControls();
        panelMiniMap.SetActive(true);
        panelMiniMap.GetComponent<NJGMap>().enabled = true;
    }
    public void PanelLevelCompleted()
    {
        PanelCloseAll();
        panelLevelCompleted.SetActive(true);

    }
    /// <summary>
    /// The tiredness slider is reset to zero, and the usage sub-panel is hidden, so the wait panel
    /// opens in its plain state.
    /// </summary>
    public void PanelHorseWait()
    {
        _PanelUst.SliderYorgunluk.value = 0.0f;
        _PanelHorseWait.panelKullan.SetActive(false);
        PanelCloseAll();
        panelHorseWait.SetActive(true);
    }
    public void PanelHorseWaitKullan(bool openKullan)
    {
        if (openKullan)
            _PanelHorseWait.panelKullan.SetActive(true);
        else
            _PanelHorseWait.panelKullan.SetActive(false);
    }
    /// <summary>
    /// Opens the market on its listing view rather than the purchase view, restores the tab stored
    /// in marketindex, and shows the coin count from the saved player. A marketindex outside 0 to 2
    /// leaves every tab hidden.
    /// </summary>
    public void PanelMarket()
    {
        PanelCloseAll();
        panelMarket.SetActive(true);
        _PanelMarket.panelSatinAl.SetActive(false);
        _PanelMarket.panelMarket.SetActive(true);
        if (marketindex == 0)
        {
            PanelMarketHorses();
        }
        if (marketindex == 1)
        {
            PanelMarketCarts();
        }
        if (marketindex == 2)
        {
            PanelMarketTools();
        }
        _PanelMarket.txtCoin.text = prefManager.GetPlayer().EarnedCoin.ToString();
        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
    }

    /// <summary>
    /// Hides all three tab panels and gives every tab button the passive sprite. Each tab method
    /// calls it before activating its own tab.
    /// </summary>
    private void PanelMarketPassiveButtons()
    {
        _PanelMarket.panelMarketHorses.SetActive(false);
        _PanelMarket.panelMarketCarts.SetActive(false);
        _PanelMarket.panelMarketTools.SetActive(false);
        _PanelMarket.btnHorse.sprite = _PanelMarket.imgPasive;
        _PanelMarket.btnCart.sprite = _PanelMarket.imgPasive;
        _PanelMarket.btnTool.sprite = _PanelMarket.imgPasive;
    }
    public void PanelMarketHorses()
    {
        // Stored before the switch, so later visits to the market reopen this tab.
        marketindex = 0;
        PanelMarketPassiveButtons();
        _PanelMarket.btnHorse.sprite = _PanelMarket.imgActive;
        _PanelMarket.panelMarketHorses.SetActive(true);
    }
    public void PanelMarketCarts()
    {
        marketindex = 1;
        PanelMarketPassiveButtons();
        _PanelMarket.btnCart.sprite = _PanelMarket.imgActive;
        _PanelMarket.panelMarketCarts.SetActive(true);
    }
    public void PanelMarketTools()
    {
        marketindex = 2;
        PanelMarketPassiveButtons();
        _PanelMarket.btnTool.sprite = _PanelMarket.imgActive;
        _PanelMarket.panelMarketTools.SetActive(true);
    }
    /// <summary>
    /// Exactly one of the listing and purchase sub-panels is active after each call.
    /// </summary>
    public void PanelMarketSatinAl(bool openSatinAL)
    {
        if (openSatinAL)
        {
            _PanelMarket.panelMarket.SetActive(false);
            _PanelMarket.panelSatinAl.SetActive(true);
        }
        else
        {
            _PanelMarket.panelMarket.SetActive(true);
            _PanelMarket.panelSatinAl.SetActive(false);
        }
    }
    /// <summary>
    /// Refreshes the coin text from the saved player each time the panel opens, then starts an
    /// interstitial ad.
    /// </summary>
    public void PanelCoin()
    {
        PanelCloseAll();
        panelCoin.SetActive(true);
        _PanelCoin.txtCoin.text = prefManager.GetPlayer().EarnedCoin.ToString();
        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();

    }
    public void PanelUyariYetersizAltin()
    {
        PanelCloseAll();
        panelUyariYetersizAltin.SetActive(true);
    }
    /// <summary>
    /// Like every full panel switch, this hides whatever was open before.
    /// </summary>
    public void PanelUyariAtArabasiYok()
    {
        PanelCloseAll();
        panelUyariAtArabasiYok.SetActive(true);
    }

}
