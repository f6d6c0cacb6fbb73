/*
 * Eases the camera toward a point behind, or in front of, the selected target and turns it toward
 * that target, pausing once the GameManager reports game over. Trigger contacts set an obstacle
 * flag that lowers the camera, and CameraChange cycles through the targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class cameraFollow : MonoBehaviour {

    public List<Transform> targets;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
	public bool followBehind = true;
    public float rotationDamping = 10.0f;

    public int selectedCamera;
    public float obstacleY = 3.0f;
    public bool obstacle = false;

    private GameManager gameManager;

    public void Start ()
    {
        // Requires an object tagged Manager that carries a GameManager.
        gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }
    
    private void Update ()
    {
        if (targets.Count > 0 && !gameManager.gameOver)
        {
            Vector3 wantedPosition;

            // The obstacle drop is skipped for target index 2; otherwise the height becomes height
            // minus obstacleY, which is 0 with the defaults.
            if (obstacle == true && selectedCamera != 2)
            {
                wantedPosition = targets[selectedCamera].TransformPoint(0, height - obstacleY, -distance);
            }
            else if (followBehind == true) {
				wantedPosition = targets[selectedCamera].TransformPoint (0, height, -distance);
			} else {
				wantedPosition = targets[selectedCamera].TransformPoint (0, height, distance);
			}
            // Moves a fraction of the remaining gap each frame: with damping 5 at 60 frames per
            // second, about 8 percent.
            transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

            if (smoothRotation)
            {
                Quaternion wantedRotation = Quaternion.LookRotation(targets[selectedCamera].position - transform.position, targets[selectedCamera].up);
                transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
            }
            else transform.LookAt(targets[selectedCamera], targets[selectedCamera].up);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
		// Contacts with objects tagged ArrivalPlace or Yon do not count as obstacles.
		if (other.tag != "ArrivalPlace" && other.tag != "Yon")
            obstacle = true;
    }

    public void OnTriggerStay(Collider other)
    {
		if (other.tag != "ArrivalPlace" && other.tag != "Yon")
            obstacle = true;
    }

    public void OnTriggerExit(Collider other)
    {
		if (other.tag != "ArrivalPlace" && other.tag != "Yon")
            obstacle = false;
    }

    public void CameraChange()
    {
        selectedCamera++;
        // Wraps to 0: with three targets, index 2 advances to 3, which exceeds 2.
        if (selectedCamera > targets.Count - 1)
            selectedCamera = 0;
    }
}
