// Stand-in for the game engine's UI package (not the package): the widgets keep the values that
// the scripts set; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour { }

    public class Slider : UIBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        float current;

        // As in the engine, the value stays between minValue and maxValue.
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
