// Stand-in for NGUI's UILabel, not the plug-in: a component that only keeps the text it is given.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
