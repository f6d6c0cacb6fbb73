using UnityEngine;

/// <summary>
/// Turns the sun through a day and sets newIntensity from its height: 0 at night, 1 at noon.
/// </summary>
public class DayNight : MonoBehaviour
{
    // Length of a whole day in seconds.
    public float dayLength = 120;
    // Time of day from 0 to 1: 0 is midnight, 0.25 sunrise, 0.5 noon, 0.75 sunset.
    public float timeOfDay = 0.5f;
    [HideInInspector]
    public float newIntensity;

    private Light sunLight;

    void Start()
    {
        sunLight = GetComponent<Light>();
        UpdateSun();
    }

    void Update()
    {
        if (dayLength > 0)
        {
            timeOfDay = Mathf.Repeat(timeOfDay + Time.deltaTime / dayLength, 1);
        }
        UpdateSun();
    }

    void UpdateSun()
    {
        // Angle 0 at sunrise points the light along the horizon, 90 at noon straight down.
        float angle = 360 * timeOfDay - 90;
        transform.rotation = Quaternion.Euler(angle, 0, 0);

        newIntensity = Mathf.Clamp01(-transform.forward.y);
        if (sunLight != null)
        {
            sunLight.intensity = newIntensity;
        }
    }
}
