using UnityEngine;

/// <summary>
/// Spins at 30 degrees per second around the local x axis.
/// </summary>
public class Samoflange : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(new Vector3(30* Time.deltaTime, 0, 0));	
	}
}
