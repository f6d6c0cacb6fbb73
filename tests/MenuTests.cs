/*
 * These tests drive Unity scenes through an engine host and check their menus, loading screens,
 * level list, horse selection, pause buttons, market and coin shop. Each test sets up the
 * environment on the host before its first Load: platform, system language, ad fill and whether
 * the store pays. It then calls the UI handlers directly and advances time with Frame (one frame)
 * or Run (simulated seconds). Finally it checks active panels, scene names, PlayerPrefs and the
 * saved player. State carries across calls inside a test: the "Scene" pref chooses what opens
 * next, and the saved player holds coins and owned items that a reload reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public abstract class MenuTest : EngineTest
{
    // The game scene as a player who has changed as given comes back to it.
    protected static void LoadGameWith(Action<Player> change)
    {
        // The first Load creates the managers that SavedPlayer and PrefManager need. The second
        // Load starts the scene again, so its components start up against the changed player
        // rather than the default one.
        Load("Game");
        Player player = SavedPlayer();
        change(player);
        Manager<PrefManager>().SetPlayer(player);
        Load("Game");
    }

    protected static void OwnHorsesAndCart(Player player)
    {
        // Horses 0, 1 and 3 are owned but horse 2 is not. Stepping forward from horse 1 therefore
        // reaches an unowned horse, which the stepping test relies on. Cart 0 lets horse selection
        // pass its horse-and-cart check.
        player.PlayerHorses.AddRange(new[] { 0, 1, 3 });
        player.PlayerCarts.Add(0);
    }
}

public class StartUpTests : MenuTest
{
    // Job 1: Start-up ad splash
    [Fact]
    public void StartUpAdSplash()
    {
        Load("Start");
        // On the default platform an ad is ready as soon as Start loads, and the splash scene
        // follows without waiting.
        Assert.True(Advertisement.isReady());
        Assert.Equal("_SplashScreen", EngineHost.CurrentScene);
        Assert.Empty(EngineHost.Errors);
    }

    // Mended: the 8 s fallback waited for an ad that was shown, so with none ever ready the
    // game stayed on the first scene.
    [Fact]
    public void WithNoAdReadyTheSplashLoadsAfterEightSeconds()
    {
        // With no fill, no ad becomes ready, so the scene stays at Start until the 8 second
        // fallback. Running 8.1 s gives a small margin past that point.
        Advertisement.noFill = true;
        Load("Start");
        Assert.Equal("Start", EngineHost.CurrentScene);
        EngineHost.Run(8.1f);
        Assert.Equal("_SplashScreen", EngineHost.CurrentScene);
    }

    [Fact]
    public void WithoutAdsTheSplashLoadsAtOnce()
    {
        // On LinuxPlayer no ad is ever ready, yet the splash is already current right after Load,
        // with no wait at all.
        EngineHost.platform = RuntimePlatform.LinuxPlayer;
        Load("Start");
        Assert.False(Advertisement.isReady());
        Assert.Equal("_SplashScreen", EngineHost.CurrentScene);
    }

    // Job 2: Splash screen
    [Fact]
    public void SplashScreen()
    {
        // The pref is set to 4 first to show that the splash leaves it unchanged for 1.9 s and
        // then resets it to 0. The loop is capped at ten frames, so a splash that never resets
        // fails the next assert instead of hanging.
        PlayerPrefs.SetInt("Scene", 4);
        Load("_SplashScreen");
        LoadingScreen loading = GameObject.FindGameObjectWithTag("uiroot").GetComponent<LoadingScreen>();
        EngineHost.Run(1.9f);
        Assert.Equal(4, PlayerPrefs.GetInt("Scene"));
        Assert.False(loading.loadingScreen.activeSelf);
        for (int i = 0; i < 10 && PlayerPrefs.GetInt("Scene") != 0; i++)
            EngineHost.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Scene"));
        Assert.True(loading.loadingScreen.activeSelf);
        EngineHost.Run(0.1f);
        Assert.Equal("Menu", EngineHost.CurrentScene);
    }

    // Job 3: Loading screen
    [Fact]
    public void LoadingScreen()
    {
        Load("Menu");
        LoadingScreen loading = GameObject.FindGameObjectWithTag("uiroot").GetComponent<LoadingScreen>();
        // After two frames the loading screen shows 30 both as text and as a slider value of 0.3,
        // compared to three decimals. 0.06 s later Farm has replaced Menu: Menu's root object is
        // gone and the Farm house exists.
        loading.LoadScene("Farm");
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(loading.loadingScreen.activeSelf);
        Assert.Equal("30", loading.sliderValueText.text);
        Assert.Equal(0.3f, loading.loadingSlider.value, 3);
        EngineHost.Run(0.06f);
        Assert.Equal("Farm", EngineHost.CurrentScene);
        Assert.Null(GameObject.Find("Menu"));
        Assert.NotNull(GameObject.Find("Farm house"));
    }

    [Fact]
    public void LoadingScreenLoadsASceneByBuildIndex()
    {
        Load("Menu");
        // The index overload loads by build order, and index 6 resolves to Mill in the scene list
        // the host uses.
        GameObject.FindGameObjectWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(6);
        EngineHost.Run(0.1f);
        Assert.Equal("Mill", EngineHost.CurrentScene);
        Assert.Null(GameObject.Find("Menu"));
    }

    // Job 4: Additive loader
    [Fact]
    public void AdditiveLoader()
    {
        // The loader loads Farm and then Mill additively. Its label names each scene while it
        // loads, and the Loader object itself survives. At the end Farm, Mill and Loader all
        // coexist and the loading screen is hidden.
        Load("Loader");
        LoadingScreen2 loader = GameObject.Find("Loader").GetComponent<LoadingScreen2>();
        Assert.Equal("Loading Farm", loader.loadingText.text);
        Assert.True(loader.loadingScreen.activeSelf);
        EngineHost.Run(0.1f);
        Assert.NotNull(GameObject.Find("Farm house"));
        Assert.Null(GameObject.Find("Mill"));
        Assert.Equal("Loading Mill", loader.loadingText.text);
        EngineHost.Run(0.2f);
        Assert.NotNull(GameObject.Find("Mill"));
        Assert.NotNull(GameObject.Find("Farm house"));
        Assert.NotNull(GameObject.Find("Loader"));
        Assert.False(loader.loadingScreen.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}

public class MainMenuTests : MenuTest
{
    static FirstScene Menu()
    {
        return GameObject.Find("Menu").GetComponent<FirstScene>();
    }

    // Job 5: Main menu
    [Fact]
    public void MainMenu()
    {
        Load("Menu");
        FirstScene menu = Menu();
        Assert.Equal("START GAME", menu.btnStart.text);
        // These buttons swap between the two panels: one is shown while the other is hidden, and
        // back again.
        menu.BtnBolumler();
        Assert.True(menu.BolumlerObject.activeSelf);
        Assert.False(menu.ButtonsObject.activeSelf);
        menu.BtnBolumlerBack();
        Assert.False(menu.BolumlerObject.activeSelf);
        Assert.True(menu.ButtonsObject.activeSelf);
        // A plain frame must not request quit; only the Escape press followed by a frame does.
        EngineHost.Frame();
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Press(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(EngineHost.QuitRequested);
        // The host only records the quit request as a flag, so the same test can still start the
        // game afterwards.
        menu.BtnStartGame();
        EngineHost.Run(0.1f);
        Assert.Equal("Game", EngineHost.CurrentScene);
        Assert.Empty(EngineHost.Errors);
    }

    // Job 6: No-ads purchase (mended: the store was not asked)
    [Fact]
    public void NoAdsPurchaseAsksTheStoreForNoAds()
    {
        Load("Menu");
        // The listener is added before the click and removed in finally, so a throwing click
        // cannot leave it on the static event for later tests. If the event never fires, answer
        // stays null and the next line throws.
        UM_PurchaseResult answer = null;
        Action<UM_PurchaseResult> listen = result => answer = result;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += listen;
        try
        {
            Menu().BtnNoAds();
            EngineHost.Frame();
        }
        finally
        {
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= listen;
        }
        // Without paysPurchases set, the host's store fails the purchase. The test therefore
        // checks only which product was asked for.
        Assert.Equal("noads", answer.product.id);
        Assert.False(answer.isSuccess);
    }

    // Job 7: Watch an ad from the menu
    [Fact]
    public void WatchAnAdFromTheMenu()
    {
        Load("Menu");
        // adsShown counts the ads the host has displayed, so it rises by exactly one for the one
        // click.
        Assert.True(Advertisement.isReady());
        Menu().BtnWatchAd();
        EngineHost.Frame();
        Assert.Equal(1, Advertisement.adsShown);
        Assert.Empty(EngineHost.Errors);
    }

    // Job 8: Language
    [Theory]
    [InlineData(SystemLanguage.Turkish, "OYUNA BAŞLA", "Devam Et", "Kahverengi At", "Markete Git")]
    [InlineData(SystemLanguage.German, "START GAME", "Resume", "Brown Horse", "Go to Market")]
    public void Language(SystemLanguage language, string start, string resume, string horse, string lastLabel)
    {
        // The Turkish row gets Turkish labels, while the German row gets the English ones. The
        // German case thus shows a language without its own texts falling back to English.
        EngineHost.systemLanguage = language;
        Load("Menu");
        Assert.Equal(start, Menu().btnStart.text);
        Load("Game");
        Assert.Equal(resume, GameObject.Find("btnResume").GetComponentInChildren<UILabel>().text);
        GuiManager gui = Manager<GuiManager>();
        Assert.Equal(horse, gui._PanelMarket.HorseNames[0].text);
        Assert.Equal(lastLabel, gui._PanelUyariAtArabasiYok.lblMarketeGit.text);
        Assert.Empty(EngineHost.Errors);
    }
}

public class LevelAndHorseTests : MenuTest
{
    // Job 9: Opening panel of the game scene
    [Theory]
    [InlineData(1, "PanelBolumler")]
    [InlineData(4, "PanelMarket")]
    [InlineData(7, "PanelGiris")]
    public void OpeningPanelOfTheGameScene(int scene, string panel)
    {
        // The "Scene" pref chooses the opening panel: 1 opens the level list, 4 the market and 7
        // the entry panel.
        PlayerPrefs.SetInt("Scene", scene);
        Load("Game");
        GuiManager gui = Manager<GuiManager>();
        GameObject[] panels = { gui.panelBolumler, gui.panelMarket, gui.panelGiris };
        // Comparing against a one-item array checks both which panel is active and that it is the
        // only active one of the three.
        Assert.Equal(new[] { panel }, panels.Where(p => p.activeSelf).Select(p => p.name));
    }

    // Job 10: Level list
    [Fact]
    public void LevelList()
    {
        // With level 2 in CompletedLevels, entry 1 (labelled "2") shows the level icon and its
        // number. Entry 2 shows the lock sprite with its label disabled. Playing level 2 saves
        // LevelPlaying as 2 and, since a horse and a cart are owned, opens horse selection.
        LoadGameWith(p => { OwnHorsesAndCart(p); p.CompletedLevels.Add(2); });
        LevelManager levels = Manager<LevelManager>();
        Assert.Same(levels.levelIcon, levels.Levels[1].GetComponent<Image>().sprite);
        Assert.Equal("2", levels.Levels[1].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Same(levels.levelLocked, levels.Levels[2].GetComponent<Image>().sprite);
        Assert.False(levels.Levels[2].transform.GetChild(0).GetComponent<Text>().enabled);
        levels.PlayLevel("2");
        EngineHost.Frame();
        Assert.Equal(2, SavedPlayer().LevelPlaying);
        Assert.True(Manager<GuiManager>().panelHorseSelect.activeSelf);
    }

    [Fact]
    public void ALockedLevelDoesNothing()
    {
        // The default player has not got level 3. PlayLevel("3") therefore leaves LevelPlaying at
        // its default 0 and keeps the level list open.
        PlayerPrefs.SetInt("Scene", 1);
        Load("Game");
        Manager<LevelManager>().PlayLevel("3");
        EngineHost.Frame();
        Assert.Equal(0, SavedPlayer().LevelPlaying);
        Assert.True(Manager<GuiManager>().panelBolumler.activeSelf);
    }

    // Job 11: Horse selection
    [Fact]
    public void HorseSelection()
    {
        LoadGameWith(OwnHorsesAndCart);
        GuiManager gui = Manager<GuiManager>();
        GameManager game = Manager<GameManager>();
        // The camera moves to the select point at once, before any frame. The horse clone appears
        // only after the following frame.
        gui.SelectHorse();
        Assert.Equal(game.horseSelectCameraPoint.position, Camera.main.transform.position);
        EngineHost.Frame();
        Assert.True(gui.panelHorseSelect.activeSelf);
        Assert.Equal("Horse0(Clone)", game.selectedHorse.name);
        Assert.Equal(game.horseSelectPoint.position, game.selectedHorse.transform.position);
        gui.BtnNextHorse();
        EngineHost.Frame();
        Assert.Equal("Horse1(Clone)", game.selectedHorse.name);
        // Single proves the previous horse's clone is destroyed when the next one spawns, so
        // clones never pile up.
        Assert.Single(EngineHost.Objects, o => o.name.StartsWith("Horse") && o.name.EndsWith("(Clone)"));
        gui.BtnPreviousHorse();
        EngineHost.Frame();
        Assert.Equal("Horse0(Clone)", game.selectedHorse.name);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HorseSteppingStopsAtTheFirstAndAtAnUnownedHorse()
    {
        LoadGameWith(OwnHorsesAndCart);
        GuiManager gui = Manager<GuiManager>();
        GameManager game = Manager<GameManager>();
        gui.SelectHorse();
        GameObject first = game.selectedHorse;
        // Stepping back from index 0 stays at 0 and keeps the same object, so nothing is
        // respawned. Of the two forward steps, the first reaches horse 1. The second would reach
        // horse 2, which is not owned, so the selection stays at 1.
        gui.BtnPreviousHorse();
        Assert.Equal(0, game.selectedHorseInt);
        Assert.Same(first, game.selectedHorse);
        gui.BtnNextHorse();
        gui.BtnNextHorse();
        Assert.Equal(1, game.selectedHorseInt);
        Assert.Equal("Horse1(Clone)", game.selectedHorse.name);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void HorseSelectionWithoutAHorseOrACartOpensTheWarning(bool horse, bool cart)
    {
        // Each row owns exactly one of horse 0 and cart 0. Missing either one opens the warning
        // and spawns no horse.
        LoadGameWith(p =>
        {
            if (horse)
                p.PlayerHorses.Add(0);
            if (cart)
                p.PlayerCarts.Add(0);
        });
        GuiManager gui = Manager<GuiManager>();
        gui.SelectHorse();
        EngineHost.Frame();
        Assert.True(gui.panelUyariAtArabasiYok.activeSelf);
        Assert.False(gui.panelHorseSelect.activeSelf);
        Assert.Null(Manager<GameManager>().selectedHorse);
    }
}

public class PauseAndMarketTests : MenuTest
{
    // Job 22: Pause menu and navigation
    [Fact]
    public void PauseMenuAndNavigation()
    {
        Load("Game");
        ButtonScripts buttons = Manager<ButtonScripts>();
        GuiManager gui = Manager<GuiManager>();
        // Pausing sets timeScale to 0 and the pause flag. Resuming restores timeScale 1 and swaps
        // the pause panel for the controls panel.
        buttons.GamePause();
        EngineHost.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager<GameManager>().gamePause);
        Assert.True(gui.panelPause.activeSelf);
        buttons.GameResume();
        EngineHost.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Manager<GameManager>().gamePause);
        Assert.True(gui.panelControls.activeSelf);
        Assert.False(gui.panelPause.activeSelf);
        buttons.GameExit();
        Assert.True(EngineHost.QuitRequested);
    }

    /// <summary>
    /// Each button is called by its method name through reflection. scene is the pref expected
    /// after the reload, and ads is how many extra interstitials it requests; only Levels requests
    /// one. Pausing first shows that the reload puts timeScale back to 1.
    /// </summary>
    [Theory]
    [InlineData("LevelRetry", 1, 0)]
    [InlineData("MainMenu", 0, 0)]
    [InlineData("Market", 4, 0)]
    [InlineData("Levels", 1, 1)]
    public void NavigationButtonsReloadWithTheirScenePref(string button, int scene, int ads)
    {
        Load("Game");
        GameObject oldManager = GameObject.FindGameObjectWithTag("Manager");
        ButtonScripts buttons = Manager<ButtonScripts>();
        buttons.GamePause();
        int asked = SA_Singleton<UM_AdManager>.instance.interstitialsRequested;
        typeof(ButtonScripts).GetMethod(button).Invoke(buttons, null);
        Assert.Equal(asked + ads, SA_Singleton<UM_AdManager>.instance.interstitialsRequested);
        EngineHost.Run(0.1f);
        Assert.Equal(scene, PlayerPrefs.GetInt("Scene"));
        Assert.Equal(1, Time.timeScale);
        // Unity's overloaded == reports a destroyed object as null, while Assert.Null would see
        // the live reference. The comparison is therefore what proves the old manager was
        // destroyed by the reload.
        Assert.True(oldManager == null);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Manager"));
    }

    // Job 23: Market
    [Fact]
    public void Market()
    {
        // Price strings, as these tests bear out, hold the item index followed by its price.
        // "2500" is horse 2 for 500, so the 1000 starting coins leave 500. Horse 2 is then owned,
        // and its button is hidden.
        Load("Game");
        GuiManager gui = Manager<GuiManager>();
        MarketManager market = Manager<MarketManager>();
        PanelMarket panel = gui._PanelMarket;
        gui.PanelMarket();
        gui.PanelMarketCarts();
        Assert.True(panel.panelMarketCarts.activeSelf);
        Assert.False(panel.panelMarketHorses.activeSelf);
        Assert.Same(panel.imgActive, panel.btnCart.sprite);
        Assert.Same(panel.imgPasive, panel.btnHorse.sprite);
        gui.PanelMarketHorses();
        market.BuyHorse("2500");
        EngineHost.Frame();
        Assert.True(panel.panelSatinAl.activeSelf);
        Assert.Equal("Black Horse", panel.lblSatinAlHeader.text);
        Assert.Equal("A strong black horse.", panel.lblSatinAlContent.text);
        market.Buy();
        EngineHost.Frame();
        Player player = SavedPlayer();
        Assert.Equal(500, player.EarnedCoin);
        Assert.Equal(new List<int> { 2 }, player.PlayerHorses);
        Assert.False(panel.BtnHorses[2].activeSelf);
        Assert.True(panel.panelMarket.activeSelf);
        Assert.Equal("500", panel.txtCoin.text);
        AudioClip coin = Manager<AudioManager>().coinBuy;
        // The coin sound is expected on one of the main camera's audio sources and must be playing
        // after the purchase.
        Assert.Contains(Camera.main.GetComponents<AudioSource>(), a => a.isPlaying && a.clip == coin);
    }

    [Fact]
    public void ABuyWithTooFewCoinsOpensTheWarningAndKeepsTheCoins()
    {
        Load("Game");
        MarketManager market = Manager<MarketManager>();
        // "39000" is item 3 priced 9000, more than the 1000 coins held. Buy therefore opens the
        // shortage warning and changes neither coins nor horses.
        market.BuyHorse("39000");
        market.Buy();
        EngineHost.Frame();
        Assert.True(Manager<GuiManager>().panelUyariYetersizAltin.activeSelf);
        Assert.Equal(1000, SavedPlayer().EarnedCoin);
        Assert.Empty(SavedPlayer().PlayerHorses);
    }

    [Fact]
    public void ABoughtCartIsSelectedAndHidden()
    {
        Load("Game");
        MarketManager market = Manager<MarketManager>();
        // "1400" is cart 1 for 400, so 1000 coins leave 600. Buying a cart also makes it the
        // selected cart.
        market.BuyCart("1400");
        Assert.Equal("Wooden Cart", Manager<GuiManager>()._PanelMarket.lblSatinAlHeader.text);
        market.Buy();
        EngineHost.Frame();
        Player player = SavedPlayer();
        Assert.Equal(600, player.EarnedCoin);
        Assert.Equal(new List<int> { 1 }, player.PlayerCarts);
        Assert.Equal(1, player.SelectedCart);
        Assert.False(Manager<GuiManager>()._PanelMarket.BtnCarts[1].activeSelf);
    }

    [Fact]
    public void AnOwnedHorseIsHiddenAndNotOfferedAgain()
    {
        // Owning horse 2 before the load hides its button, while horse 1 stays visible. Asking to
        // buy horse 2 again does not open the confirm panel.
        LoadGameWith(p => p.PlayerHorses.Add(2));
        PanelMarket panel = Manager<GuiManager>()._PanelMarket;
        Assert.False(panel.BtnHorses[2].activeSelf);
        Assert.True(panel.BtnHorses[1].activeSelf);
        Manager<GuiManager>().PanelMarket();
        Manager<MarketManager>().BuyHorse("2500");
        Assert.False(panel.panelSatinAl.activeSelf);
    }

    [Fact]
    public void ToolsAreSoldOnlyToAPlayerWithAHorseAndACart()
    {
        // The first attempt has no horse or cart, so no confirm opens. After the reload with both,
        // "1200" sells tool 1 for 200, leaving 800, and the count label reads 1.
        Load("Game");
        Manager<GuiManager>().PanelMarket();
        Manager<MarketManager>().BuyTool("1200");
        Assert.False(Manager<GuiManager>()._PanelMarket.panelSatinAl.activeSelf);
        LoadGameWith(OwnHorsesAndCart);
        PanelMarket panel = Manager<GuiManager>()._PanelMarket;
        Manager<MarketManager>().BuyTool("1200");
        Assert.True(panel.panelSatinAl.activeSelf);
        Assert.Equal("Oats", panel.lblSatinAlHeader.text);
        Manager<MarketManager>().Buy();
        EngineHost.Frame();
        Assert.Single(SavedPlayer().PlayerTool2);
        Assert.Equal(800, SavedPlayer().EarnedCoin);
        Assert.Equal("1", panel.textBuyedTools2.text);
    }

    // Job 24: Coin shop
    [Fact]
    public void CoinShop()
    {
        Load("Game");
        GuiManager gui = Manager<GuiManager>();
        // On the default platform the label reads Connected before the coin panel is opened, and
        // the panel shows the starting 1000 coins.
        Assert.Equal("Connected", gui._PanelCoin.lblConnection.text);
        gui.PanelCoin();
        Assert.True(gui.panelCoin.activeSelf);
        Assert.Equal("1000", gui._PanelCoin.txtCoin.text);
        // By default the host's store fails purchases. The label reports the failed 5k product,
        // and the coins stay at 1000.
        Manager<MarketManager>().BuyCoin(5000);
        EngineHost.Frame();
        Assert.Equal("Product 5k purchase Failed", gui._PanelCoin.lblConnection.text);
        Assert.Equal(1000, SavedPlayer().EarnedCoin);
    }

    [Fact]
    public void APaidCoinPackAddsItsCoins()
    {
        // Set before Load so that the store in the loaded scene pays. The 5000 pack is then added
        // to the starting 1000, giving 6000.
        UM_InAppPurchaseManager.paysPurchases = true;
        Load("Game");
        GuiManager gui = Manager<GuiManager>();
        gui.PanelCoin();
        Manager<MarketManager>().BuyCoin(5000);
        EngineHost.Frame();
        Assert.Equal(6000, SavedPlayer().EarnedCoin);
        Assert.Equal("6000", gui._PanelCoin.txtCoin.text);
    }

    // Job 25: Restore purchases (iPhone) (mended: restored items were neither saved nor hidden)
    [Fact]
    public void RestorePurchasesOnIPhone()
    {
        // On iPhone the label, the restore button and the store-supplied price differ from the
        // default platform. The extra frame lets them update.
        EngineHost.platform = RuntimePlatform.IPhonePlayer;
        Load("Game");
        EngineHost.Frame();
        GuiManager gui = Manager<GuiManager>();
        Assert.Equal("iCloud Connect", gui._PanelCoin.lblConnection.text);
        Assert.True(gui._PanelMarket.btnRestoreEt.activeSelf);
        Assert.Equal("$0.99", gui._PanelCoin.lblPrice1.text);
        // These keys seed the cloud store with horse 2 and cart 1. Restore adds both to the saved
        // player and hides their market buttons within 0.06 s.
        ISN_Singleton<iCloudManager>.instance.setString("horse2", "2");
        ISN_Singleton<iCloudManager>.instance.setString("cart1", "1");
        Manager<MarketManager>().IOSRestorePurchases();
        EngineHost.Run(0.06f);
        Assert.Contains(2, SavedPlayer().PlayerHorses);
        Assert.Contains(1, SavedPlayer().PlayerCarts);
        Assert.False(gui._PanelMarket.BtnHorses[2].activeSelf);
        Assert.False(gui._PanelMarket.BtnCarts[1].activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AHorseBoughtOnIPhoneComesBackAfterAReinstall()
    {
        EngineHost.platform = RuntimePlatform.IPhonePlayer;
        Load("Game");
        Manager<MarketManager>().BuyHorse("1300");
        Manager<MarketManager>().Buy();
        // DeleteAll clears the local save, so the reloaded player owns no horses. The iPhone
        // purchase of horse 1 (price 300) survives in the cloud store, and restore brings it back.
        PlayerPrefs.DeleteAll();
        Load("Game");
        Assert.Empty(SavedPlayer().PlayerHorses);
        Manager<MarketManager>().IOSRestorePurchases();
        EngineHost.Run(0.06f);
        Assert.Contains(1, SavedPlayer().PlayerHorses);
    }
}
