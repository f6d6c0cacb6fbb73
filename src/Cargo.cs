/*
 * Keeps each wagon's cargo list in step with the cargo objects inside its trigger, and ends the
 * game when a wagon stays empty. Entering adds this object once, leaving removes it, and both
 * refresh the wagon's cargoCount from the list.
 */
using UnityEngine;
using System.Collections;

public class Cargo : MonoBehaviour {
    public CargoType cargoType;

    GameManager gameManager;
	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag=="Vagoon")
        {
            Vagoon v = other.gameObject.GetComponent<Vagoon>();
            // The Contains check stops repeated enter events from adding the same cargo twice.
            if (!v.cargos.Contains(this.gameObject))
            {
                v.cargos.Add(this.gameObject);
            }

            v.cargoCount = v.cargos.Count;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Vagoon")
        {
            Vagoon v = other.gameObject.GetComponent<Vagoon>();
            v.cargos.Remove(this.gameObject);
            v.cargoCount = v.cargos.Count;
            StartCoroutine(CargoControl(v));
            

        }
    }

    /// <summary>
    /// After a two-second wait, gameOver is set only if the wagon is still empty. Example: the last
    /// cargo slips out and falls back in after one second, the count is 1 again, and the game goes
    /// on.
    /// </summary>
    IEnumerator CargoControl(Vagoon vagon)
    {
        yield return new WaitForSeconds(2f);
        if (vagon.cargos.Count <= 0)
        {
            gameManager.gameOver = true;
        }
    }

    
}
