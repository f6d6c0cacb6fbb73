/*
 * Sells horses, carts and tools for in-game coins, and coin packs through real-money in-app
 * purchases. A market button calls BuyHorse, BuyCart or BuyTool with an encoded string; these
 * store the pending type, item and price and open the confirmation panel. Confirming calls Buy,
 * which reloads the player, deducts coins, saves and refreshes the buttons. On iPhone, bought
 * horses and carts are also written to iCloud, and IOSRestorePurchases reads them back into the
 * saved player.
 */
using System;
using System.Linq;
using UnityEngine;

public class MarketManager : MonoBehaviour
{
    /// <summary>
    /// Product ids handed to Purchase by BuyCoin, one for each coin amount it accepts.
    /// </summary>
    public const string product1 = "5k";
    public const string product2 = "10k";
    public const string product3 = "20k";
    public const string product4 = "50k";
    public const string product5 = "80k";

    private GuiManager guiManager;
    private PrefManager prefManager;
    private AudioManager audioManager;
    /// <summary>
    /// Holds the coin amount between BuyCoin and OnPurchaseFlowFinishedAction. Because it is
    /// static, every instance shares it.
    /// </summary>
    private static int coinBuy = 0;

    /// <summary>
    /// The pending selection written by BuyHorse, BuyCart or BuyTool and read by Buy.
    /// </summary>
    private BuyType buyType;
    private int buyItem;
    private int buyCoin;
    private Player player;

    void Awake()
    {
        // The handler is subscribed before Init so the connection result is not missed; the
        // handler unsubscribes itself.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
        SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
    }

    void Start()
    {
        guiManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
        prefManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PrefManager>();
        audioManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioManager>();
        // BuyControls also loads player, so BuyHorse and BuyCart, which read player without
        // reloading it, have a value after Start.
        BuyControls();
        GeneralSettings.SystemLanguageControl();
        guiManager._PanelCoin.lblConnection.text = "Connecting";

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The iCloud handlers are attached before init. The restore button and fixed price
            // labels are set only on this platform.
            ISN_Singleton<iCloudManager>.instance.OnCloundInitAction += OnCloundInitAction;
            ISN_Singleton<iCloudManager>.instance.OnCloudDataReceivedAction += OnCloudDataReceivedAction;

            ISN_Singleton<iCloudManager>.instance.init();
            guiManager._PanelMarket.btnRestoreEt.SetActive(true);

            guiManager._PanelCoin.lblPrice1.text = "$0.99";
            guiManager._PanelCoin.lblPrice2.text = "$1.99";
            guiManager._PanelCoin.lblPrice3.text = "$2.99";
            guiManager._PanelCoin.lblPrice4.text = "$3.99";
            guiManager._PanelCoin.lblPrice5.text = "$4.99";
        }
    }

    public void Buy()
    {
        // The player is reloaded from prefs so the purchase works on the current saved state.
        // Example: EarnedCoin 1000 and buyCoin 800 leave 200 after a horse purchase.
        player = prefManager.GetPlayer();

        if (player.EarnedCoin >= buyCoin)
        {

            //If the purchase is a horse
            if (buyType == BuyType.horse)
            {
                // A horse or cart is charged only if it is not already owned, while a tool is
                // charged on every purchase.
                if (!player.PlayerHorses.Contains(buyItem))
                {
                    player.EarnedCoin -= buyCoin;
                    player.PlayerHorses.Add(buyItem);
                    prefManager.SetPlayer(player);
                    audioManager.playSoundEffect(SoundEffects.CoinBuyEffect, false);
                    guiManager.PanelMarket();

                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {

                        // The key is "horse" plus the index, and IOSRestorePurchases requests the
                        // same keys.
                        ISN_Singleton<iCloudManager>.instance.setString("horse" + buyItem.ToString(), buyItem.ToString());
                    }
                }
            }

            //If the purchase is a cart
            if (buyType == BuyType.cart)
            {
                if (!player.PlayerCarts.Contains(buyItem))
                {
                    // Buying a cart also makes it the selected cart and clears GameResuming.
                    player.GameResuming = false;
                    player.EarnedCoin -= buyCoin;
                    player.PlayerCarts.Add(buyItem);
                    player.SelectedCart = buyItem;

                    prefManager.SetPlayer(player);
                    audioManager.playSoundEffect(SoundEffects.CoinBuyEffect, false);
                    guiManager.PanelMarket();

                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        ISN_Singleton<iCloudManager>.instance.setString("cart" + buyItem.ToString(), buyItem.ToString());
                    }
                }
            }

            //If the purchase is a tool
            if (buyType == BuyType.tool)
            {
                // Tool index 0 to 4 goes to PlayerTool1 to PlayerTool5. Each purchase adds one
                // entry, so a list's Count is the number bought, which BuyControls displays.
                if (buyItem == 0)
                {
                    player.PlayerTool1.Add(buyItem);
                }

                if (buyItem == 1)
                {
                    player.PlayerTool2.Add(buyItem);
                }

                if (buyItem == 2)
                {
                    player.PlayerTool3.Add(buyItem);
                }

                if (buyItem == 3)
                {
                    player.PlayerTool4.Add(buyItem);
                }

                if (buyItem == 4)
                {
                    player.PlayerTool5.Add(buyItem);
                }

                player.EarnedCoin -= buyCoin;
                prefManager.SetPlayer(player);
                audioManager.playSoundEffect(SoundEffects.CoinBuyEffect, false);
                guiManager.PanelMarket();
            }
        }
        else
        {
            // When there are too few coins, the warning panel opens and nothing is saved.
            guiManager.PanelUyariYetersizAltin();
        }
        // Runs on both branches, so the coin label and buttons refresh even after a refused
        // purchase.
        guiManager._PanelMarket.txtCoin.text = player.EarnedCoin.ToString();
        BuyControls();
    }

    //The items that the player has bought are removed from the market
    private void BuyControls()
    {
        // Owned horse and cart numbers index straight into BtnHorses and BtnCarts, so every stored
        // number must be within those lists.
        player = prefManager.GetPlayer();
        foreach (int i in player.PlayerHorses)
        {
            guiManager._PanelMarket.BtnHorses[i].SetActive(false);
        }

        foreach (int i in player.PlayerCarts)
        {
            guiManager._PanelMarket.BtnCarts[i].SetActive(false);
        }

        guiManager._PanelMarket.textBuyedTools1.text = player.PlayerTool1.Count.ToString();
        guiManager._PanelMarket.textBuyedTools2.text = player.PlayerTool2.Count.ToString();
        guiManager._PanelMarket.textBuyedTools3.text = player.PlayerTool3.Count.ToString();
        guiManager._PanelMarket.textBuyedTools4.text = player.PlayerTool4.Count.ToString();
        guiManager._PanelMarket.textBuyedTools5.text = player.PlayerTool5.Count.ToString();
    }

    public void BuyHorse(string itemAndcoin)
    {
        buyType = BuyType.horse;

        //The number of the horse to be purchased and the coin amount are assigned
        string itm = itemAndcoin.Substring(0, 1);
        buyItem = int.Parse(itm);
        itm = itemAndcoin.Substring(1, itemAndcoin.Length - 1);
        buyCoin = int.Parse(itm);

        //If the horse has not been purchased, the purchase panel is opened
        if (!player.PlayerHorses.Contains(buyItem))
        {
            guiManager.PanelMarketSatinAl(true);
            // The text comes from GeneralSettings.languageList using keys such as "HorseTitle3"
            // and "HorseDesc3".
            guiManager._PanelMarket.lblSatinAlHeader.text = GeneralSettings.languageList["HorseTitle" + buyItem].ToString();
            guiManager._PanelMarket.lblSatinAlContent.text = GeneralSettings.languageList["HorseDesc" + buyItem].ToString();
        }
    }

    public void BuyCart(string itemAndcoin)
    {
        buyType = BuyType.cart;

        //The number of the cart to be purchased and the coin amount are assigned
        string itm = itemAndcoin.Substring(0, 1);
        buyItem = int.Parse(itm);
        itm = itemAndcoin.Substring(1, itemAndcoin.Length - 1);
        buyCoin = int.Parse(itm);

        //If the cart has not been purchased, the purchase panel is opened
        if (!player.PlayerCarts.Contains(buyItem))
        {
            guiManager.PanelMarketSatinAl(true);
            guiManager._PanelMarket.lblSatinAlHeader.text = GeneralSettings.languageList["CartTitle" + buyItem].ToString();
            guiManager._PanelMarket.lblSatinAlContent.text = GeneralSettings.languageList["CartDesc" + buyItem].ToString();
        }
    }

    public void BuyTool(string itemAndcoin)
    {
        player = prefManager.GetPlayer();
        // Tools can be opened only when the player owns at least one cart and one horse; otherwise
        // nothing changes and the earlier selection stays pending.
        if (player.PlayerCarts.Count > 0 && player.PlayerHorses.Count > 0)
        {
            buyType = BuyType.tool;

            //The number of the tool to be purchased and the coin amount are assigned
            string itm = itemAndcoin.Substring(0, 1);
            buyItem = int.Parse(itm);
            itm = itemAndcoin.Substring(1, itemAndcoin.Length - 1);
            buyCoin = int.Parse(itm);

            //The purchase panel is opened
            guiManager.PanelMarketSatinAl(true);
            guiManager._PanelMarket.lblSatinAlHeader.text = GeneralSettings.languageList["ToolTitle" + buyItem].ToString();
            guiManager._PanelMarket.lblSatinAlContent.text = GeneralSettings.languageList["ToolDesc" + buyItem].ToString();
        }
    }






    public void BuyCoin(int coin)
    {
        // The amount is kept so the purchase callback knows how much to credit. The five accepted
        // amounts are 5000, 10000, 20000, 50000 and 80000.
        coinBuy = coin;

        string productName = String.Empty;

        if (coin == 5000)
            productName = product1;

        if (coin == 10000)
            productName = product2;

        if (coin == 20000)
            productName = product3;

        if (coin == 50000)
            productName = product4;

        if (coin == 80000)
            productName = product5;


        // The handler is attached on each call and removes itself when it runs, so each purchase
        // flow credits once.
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
        SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(productName);
        guiManager._PanelCoin.lblConnection.text = "Start purchsing " + productName + " product";
    }

    public void IOSRestorePurchases()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Requests the keys horse0 to horse4 and cart0 to cart3. Each reply arrives separately
            // in OnCloudDataReceivedAction.
            for (int i = 0; i < 5; i++)
            {
                ISN_Singleton<iCloudManager>.instance.requestDataForKey("horse" + i.ToString());
            }

            for (int i = 0; i < 4; i++)
            {
                ISN_Singleton<iCloudManager>.instance.requestDataForKey("cart" + i.ToString());
            }
        }
    }


    void OnCloudDataReceivedAction(iCloudData data)
    {

        // An empty record is ignored and nothing is saved.
        if (data.IsEmpty)
        {
            return;
        }
        player = prefManager.GetPlayer();
        if (data.key.Contains("horse"))
        {
            // The prefix is removed and the rest is converted to a number. Example: "cart2" gives
            // 2. Numbers already owned are not added again.
            string horseNumber = data.key.Replace("horse", string.Empty);

            if (!player.PlayerHorses.Contains(Convert.ToInt32(horseNumber)))
            {
                player.PlayerHorses.Add(Convert.ToInt32(horseNumber));
            }
        }

        if (data.key.Contains("cart"))
        {
            string cartNumber = data.key.Replace("cart", string.Empty);

            if (!player.PlayerCarts.Contains(Convert.ToInt32(cartNumber)))
            {
                player.PlayerCarts.Add(Convert.ToInt32(cartNumber));
            }


        }
        // Saves after each record and hides the restored items' buttons.
        prefManager.SetPlayer(player);
        BuyControls();
    }

    void OnCloundInitAction(ISN_Result result)
    {
        if (result.IsSucceeded)
        {

            guiManager._PanelCoin.lblConnection.text = "iCloud Connect";
        }
        else
        {
            guiManager._PanelCoin.lblConnection.text = "iCloud Fail";
        }
    }


    //Completion of the purchases
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        // Unsubscribes first so a later BuyCoin can attach the handler again without a duplicate
        // call.
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;

        if (result.isSuccess)
        {

            Player ppl = prefManager.GetPlayer();
            // Adds the stored pack size to the freshly loaded balance. Example: 1000 + 20000 gives
            // 21000.
            ppl.EarnedCoin = ppl.EarnedCoin + coinBuy;

            prefManager.SetPlayer(ppl);
            audioManager.playSoundEffect(SoundEffects.CoinBuyEffect, false);
            guiManager._PanelCoin.txtCoin.text = ppl.EarnedCoin.ToString();
        }
        else
        {
            guiManager._PanelCoin.lblConnection.text = "Product " + result.product.id + " purchase Failed";
        }

    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // The handler only needs the first connection result, so it detaches itself.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        if (result.isSuccess == true)
        {
            guiManager._PanelCoin.lblConnection.text = "Connected";
        }
        else
        {
            guiManager._PanelCoin.lblConnection.text = "Failed";
        }
    }
}
