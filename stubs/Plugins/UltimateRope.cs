// Stand-in for the rope plug-in's UltimateRope, not the plug-in: builds no rope; it keeps its start
// object and counts how often it was regenerated.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
    public GameObject RopeStart;
    public int timesRegenerated;

    // The caller passes false; the flag changes nothing here, as no rope is simulated.
    public void Regenerate(bool flag)
    {
        timesRegenerated++;
    }
}
