using UnityEngine;

/// <summary>
/// Moves the horse from InputManager while canControll is set, and reports walking and running
/// so Horse can drain power.
/// </summary>
public class HorseControl : MonoBehaviour
{
    public bool canControll;
    [HideInInspector]
    public bool _walk;
    [HideInInspector]
    public bool _run;

    public float walkSpeed = 2;
    public float runSpeed = 5;
    // Degrees per second at full horizontal input.
    public float turnSpeed = 60;

    private InputManager input;

    void Start()
    {
        input = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputManager>();
    }

    void Update()
    {
        if (!canControll)
        {
            _walk = false;
            _run = false;
            return;
        }

        // Only one of the two is set, so Horse drains either the walk or the run rate.
        _run = input.run && input.walk;
        _walk = (input.walk || input.backWalk) && !_run;

        if (_run)
        {
            transform.Translate(Vector3.forward * runSpeed * Time.deltaTime);
        }
        else if (input.walk)
        {
            transform.Translate(Vector3.forward * walkSpeed * Time.deltaTime);
        }
        else if (input.backWalk)
        {
            transform.Translate(Vector3.forward * -walkSpeed * Time.deltaTime);
        }

        transform.Rotate(0, input.horizontal * turnSpeed * Time.deltaTime, 0);
    }
}
