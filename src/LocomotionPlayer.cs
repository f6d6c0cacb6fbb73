using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rider in the cart. GameManager.GameStart links it to the horse it drives; the camera
/// follows cameraTargets.
/// </summary>
public class LocomotionPlayer : MonoBehaviour
{
    public List<Transform> cameraTargets = new List<Transform>();
    public GameObject currentHorse;
    public HorseControl horseControl;
    public Horse horse;
    public bool ridingHorse;
}
