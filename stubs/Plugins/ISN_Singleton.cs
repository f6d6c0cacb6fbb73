// Stand-in for the mobile plug-in's ISN_Singleton, not the plug-in: the same as SA_Singleton (its
// instance is inherited from there), so both names give the same component for a given T.
using UnityEngine;

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour
{
    protected ISN_Singleton()
    {
    }
}
