/*
 * Switches each object named Point light on when the sun's DayNight intensity drops below 0.1 and
 * off above 0.2; between those values nothing is started.
 */
using UnityEngine;
using System.Collections;

public class LightControll : MonoBehaviour {

	public GameObject sun;
	public float currentSunIntensity;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		currentSunIntensity = sun.GetComponent<DayNight> ().newIntensity;
				if (currentSunIntensity < 0.1f) {
						// A new coroutine starts on every frame the condition holds.
						StartCoroutine (turnOnTheLight ());
				}

				if (currentSunIntensity > 0.2f) {
						StartCoroutine (turnOffTheLight ());		
				}
	}

	IEnumerator turnOnTheLight ()
	{
		foreach (GameObject gameObj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
			if(gameObj.name == "Point light"){
				// A random delay of up to one second per lamp staggers the switching.
				yield return new WaitForSeconds(Random.Range(0f,1f));
				gameObj.light.enabled = true;
			}
		}
	}
	
	IEnumerator turnOffTheLight ()
	{
		foreach (GameObject gameObj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
			if(gameObj.name == "Point light"){
				yield return new WaitForSeconds(Random.Range(0f,1f));
				gameObj.light.enabled = false;
			}
		}
	}
}
