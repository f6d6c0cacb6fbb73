/*
 * Handles the UI buttons for retrying, leaving to the menu, market or levels screens, pausing,
 * resuming and quitting. Start finds the game, GUI and pref managers on the object tagged
 * "Manager" and initializes the ad manager. Each scene-changing action first restores
 * Time.timeScale to 1, then stores a "Scene" integer in PlayerPrefs, then loads a scene through
 * the LoadingScreen on the object tagged "uiroot".
 */
using UnityEngine;

public class ButtonScripts : MonoBehaviour
{
    public string GameSceneName;
    public string FirstSceneName;
    GameManager gameManager;
    GuiManager guiManager;
    PrefManager prefManager;

    void Start()
    {

        SA_Singleton<UM_AdManager>.instance.Init();

        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
        guiManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
        prefManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PrefManager>();
    }

    /// <summary>
    /// Replays the level
    /// </summary>
    public void LevelRetry()
    {
        // The time scale is reset because GamePause sets it to 0, and Time.timeScale carries over
        // into the loaded scene.
        Time.timeScale = 1;
        // GetPlayer returns a freshly deserialized copy, so clearing GameResuming only lasts
        // because SetPlayer writes it back.
        Player player = prefManager.GetPlayer();
        player.GameResuming = false;
        prefManager.SetPlayer(player);

        // Scene values used here: 1 for retry and levels, 0 for the main menu, 4 for the market.
        PlayerPrefs.SetInt("Scene", 1);
        GameObject.FindWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(GameSceneName);
    }

    /// <summary>
    /// Opens the main menu
    /// </summary>
    public void MainMenu()
    {
        Time.timeScale = 1;
        guiManager.PanelCloseAll();
        PlayerPrefs.SetInt("Scene", 0);
        gameManager.Pause();
        GameObject.FindWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(FirstSceneName);
    }

    /// <summary>
    /// Opens the market
    /// </summary>
    public void Market()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Scene", 4);
        GameObject.FindWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(FirstSceneName);
    }

    /// <summary>
    /// Opens the levels menu
    /// </summary>
    public void Levels()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Scene", 1);
        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        GameObject.FindWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(FirstSceneName);
    }


    //Pause the game
    public void GamePause()
    {
        // Sets the pause flag, shows the pause panel and then freezes time; GameResume reverses
        // all three steps.
        gameManager.gamePause = true;
        guiManager.PanelPause();
        Time.timeScale = 0;
    }

    //Resume the game
    public void GameResume()
    {
        gameManager.gamePause = false;
        guiManager.PanelControls();
        Time.timeScale = 1;
    }


    //Exit the game
    public void GameExit()
    {
        Application.Quit();
    }

}
