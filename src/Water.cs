/*
 * Sets GameManager.gameOver when an object tagged Horse, Vagoon or Player enters this trigger.
 */
using UnityEngine;

public class Water : MonoBehaviour {
    GameManager gameManager;
	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag== "Horse" || other.tag=="Vagoon" ||other.tag=="Player")
        {
            gameManager.gameOver = true;
        }
    }
	
}
