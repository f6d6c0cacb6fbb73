/*
 * A trigger marker that shows a direction icon in the controls panel. Its Yons value picks the
 * left, right, straight or park sprite, and Close hides the icon again after one second.
 */
using UnityEngine;
using System.Collections;

public class Yon : MonoBehaviour {

    public Yons yon;
    GuiManager guiManager;

	// Use this for initialization
	void Start () {
        guiManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();

	}

    public void Open()
    {
        guiManager._PanelControls.imgYon.gameObject.SetActive(true);
        // If the value matches none of the four cases, the previous sprite is left in place.
        if (yon == Yons.Left)
        {
            guiManager._PanelControls.imgYon.sprite = guiManager._PanelControls.imgLeft;
        }
        if (yon == Yons.Right)
        {
            guiManager._PanelControls.imgYon.sprite = guiManager._PanelControls.imgRight;
        }
        if (yon == Yons.Straight)
        {
            guiManager._PanelControls.imgYon.sprite = guiManager._PanelControls.imgStraight;
        }
        if (yon == Yons.Park)
        {
            guiManager._PanelControls.imgYon.sprite = guiManager._PanelControls.imgPark;
        }
    }
    public IEnumerator Close()
    {
        // WaitForSeconds uses scaled time, so while the game is paused at time scale 0 the icon
        // stays visible.
        yield return new WaitForSeconds(1);
        guiManager._PanelControls.imgYon.gameObject.SetActive(false);
    }

}
