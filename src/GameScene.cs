/*
 * Loads the string table for the system language, then writes the pause menu's resume, retry and
 * main-menu captions into the labels under the objects with those names.
 */
using UnityEngine;


public class GameScene : MonoBehaviour
{
    UILabel btnResume;
    UILabel btnRetry;
    UILabel btnMainMenu;

    void Start()
    {
        GeneralSettings.SystemLanguageControl();

        btnResume = GameObject.Find("btnResume").GetComponentInChildren<UILabel>();
        btnRetry = GameObject.Find("btnRetry").GetComponentInChildren<UILabel>();
        btnMainMenu = GameObject.Find("btnMainMenu").GetComponentInChildren<UILabel>();

        btnResume.text = GeneralSettings.languageList["resume"].ToString();
        btnRetry.text = GeneralSettings.languageList["retry"].ToString();
        btnMainMenu.text = GeneralSettings.languageList["mainmenu"].ToString();
    }

    void Update()
    {
    }
}
