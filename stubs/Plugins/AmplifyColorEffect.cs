// Stand-in for the colour-grading plug-in's AmplifyColorEffect, not the plug-in: an empty component
// whose only state is the enabled flag it inherits.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
}
