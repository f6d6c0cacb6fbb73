/*
 * Drains the horse's Power while it walks or runs, and mirrors the value on the fatigue slider
 * each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Horse : MonoBehaviour
{
    public Vagoon currentVagoon;
    public bool hasCargo;
    public List<GameObject> cargoJointPoints;
    GuiManager gui;
    GameManager gameManager;
    [HideInInspector]
    public HorseControl horseControl;
    public float walkFatigueCoefficient=1;
    public float runFatigueCoefficient = 3;
    public float Power = 100;
	// Use this for initialization
	void Start ()
    {
        horseControl =GetComponent<HorseControl>();
        gui = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // The drain is per second through Time.deltaTime, and when both flags are set both
	    // coefficients are subtracted. Example: running at 3 from 100 reaches zero after about 33
	    // seconds. Once Power is no longer above zero, HorseWait is called every frame.
	    if (Power>0)
	    {

            if (horseControl._walk)
            {
                Power -= walkFatigueCoefficient * Time.deltaTime;
            }

            if (horseControl._run)
            {
                Power -= runFatigueCoefficient * Time.deltaTime;
            }
        	    gui._PanelUst.SliderYorgunluk.value = Power;	        
	    }
	    else
	    {
	        gameManager.HorseWait();
	    }
	}
}
