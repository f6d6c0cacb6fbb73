using UnityEngine;

/// <summary>
/// Holds a teleport destination and two cameras to swap; Start and Update do nothing.
/// </summary>
public class DoorControl : MonoBehaviour 
{
	public Transform teleportTo;
	public Camera camToEnable;
	public Camera camToDisable;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
