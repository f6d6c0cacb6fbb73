using UnityEngine;

public class Backup : MonoBehaviour {
    LocomotionPlayer player;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<LocomotionPlayer>();
        // Adds each of the player's cameraTargets to the targets list of cameraFollow on the main
        // camera.
        foreach (Transform t in player.cameraTargets)
        {
            Camera.main.GetComponent<cameraFollow>().targets.Add(t);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
