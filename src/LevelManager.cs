/*
 * Colours the level buttons by whether their number is in the saved player's CompletedLevels, and
 * starts a level only when that check passes. A button's number comes from its name with "Btn"
 * removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    public List<Button> Levels;
    public Sprite levelIcon;
    public Sprite levelLocked;
    private GuiManager guiManager;
    private GameManager gameManager;
    private PrefManager prefManager;
    private Player player;

    void Start () {
        guiManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
        prefManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PrefManager>();
        player = prefManager.GetPlayer();
        // The panel is active only during setup. GetComponentsInChildren without includeInactive
        // skips inactive objects, so the Text children would otherwise not be found.
        guiManager.panelBolumler.SetActive(true);

        int index = 1;
        foreach (Button btn in Levels)
        {
            // For example, "Btn7" becomes 7. A name that leaves any non-digit text makes
            // Convert.ToInt32 throw FormatException.
            if (player.CompletedLevels.Contains(System.Convert.ToInt32(btn.name.Replace("Btn", string.Empty))))
            {
                btn.GetComponent<Image>().sprite = levelIcon;
                foreach (Text txt in btn.GetComponentsInChildren<Text>())
                {
                    // The caption is the button's 1-based position in Levels, not the number
                    // parsed from its name.
                    txt.text = index.ToString();
                }
            }
            else
            {
                btn.GetComponent<Image>().sprite = levelLocked;
                foreach (Text txt in btn.GetComponentsInChildren<Text>())
                {
                    txt.enabled = false;
                }
            }
            index++;
        }

        guiManager.panelBolumler.SetActive(false);
	}
    public void PlayLevel(string levelName)
    {
        player = prefManager.GetPlayer();
        // A level not in CompletedLevels is ignored. Otherwise LevelPlaying is saved before horse
        // selection opens.
        if(player.CompletedLevels.Contains(System.Convert.ToInt32(levelName)))
        {
            player.LevelPlaying = System.Convert.ToInt32(levelName);
            prefManager.SetPlayer(player);
            guiManager.SelectHorse();
        }
    }
}
