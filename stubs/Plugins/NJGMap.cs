// Stand-in for the NJG map plug-in's NJGMap, not the plug-in: draws nothing; its world map only
// keeps whether it is shown.
using UnityEngine;

public class NJGMap : MonoBehaviour
{
    public WorldMap worldMap = new WorldMap();

    public class WorldMap
    {
        public bool isShown;

        public void Show()
        {
            isShown = true;
        }

        public void Hide()
        {
            isShown = false;
        }
    }
}
