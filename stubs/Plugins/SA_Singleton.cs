// Stand-in for the mobile plug-in's SA_Singleton, not the plug-in: gives the one component of type
// T, made on first use on a new GameObject named after T and kept across scene loads. If that
// object has been destroyed, the next use makes a new one.
using UnityEngine;

public abstract class SA_Singleton<T> where T : MonoBehaviour
{
    private static T stored;

    protected SA_Singleton()
    {
    }

    public static T instance
    {
        get
        {
            // The engine's == treats a destroyed object as null.
            if (stored == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(go);
                stored = go.AddComponent<T>();
            }

            return stored;
        }
    }
}
