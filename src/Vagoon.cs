/*
 * Shows a wagon's cargo count on the top panel every frame, and reacts to trigger zones. Reaching
 * an "ArrivalPlace" starts the level-complete animation, and "Yon" markers show a direction icon
 * on entry and hide it on exit. Cargo adds to and removes from the cargos list and updates
 * cargoCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class Vagoon : MonoBehaviour
{

    public int totalCargoCount;
    public int cargoCount;
    public List<GameObject> cargos = new List<GameObject>();
    GuiManager gui;
    GameManager gameManager;
    public Transform playerSeatPosition;
    public List<GameObject> horseJointPoints;
    public List<UltimateRope> ropes;
    // Use this for initialization
    void Start () {
        gui = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Shows the total first, then the current count. Example: 5 total with 3 aboard reads "5 /
        // 3".
        gui._PanelUst.txtCargoCount.text = totalCargoCount + " / " + cargoCount;
        gui._PanelUst.SliderCargoCount.maxValue = totalCargoCount;
        gui._PanelUst.SliderCargoCount.value = cargoCount;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag== "ArrivalPlace")
        {
            // The coroutine runs on this component, so disabling the wagon stops the animation.
            StartCoroutine(gameManager.LevelCompleteAnimation());
        }

        if (other.gameObject.tag=="Yon")
        {
            other.GetComponent<Yon>().Open();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Yon")
        {
            StartCoroutine(other.GetComponent<Yon>().Close());
        }
    }
}
