using UnityEngine;

/// <summary>
/// Works on this object's own light.
/// </summary>
public class LightFlickering : MonoBehaviour {

	public float smooth;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (light.enabled) {
						// Eases toward a new random level between 0.2 and 1 each frame, and smooth
						// sets how fast.
						light.intensity = Mathf.Lerp (light.intensity, Random.Range (0.2f, 1f), Time.deltaTime * smooth);
		} else {
			return;
		}
	}
}
