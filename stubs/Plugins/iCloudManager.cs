// Stand-in for the mobile plug-in's iCloudManager, not the plug-in: a small key-value store kept in
// memory. The store is static, so it outlives the singleton object as the cloud would. init and
// requestDataForKey answer through the events on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Result
{
    private readonly bool succeeded;

    public ISN_Result(bool succeeded)
    {
        this.succeeded = succeeded;
    }

    public bool IsSucceeded
    {
        get { return succeeded; }
    }
}

public class iCloudData
{
    public readonly string key;
    public readonly string value;

    public iCloudData(string key, string value)
    {
        this.key = key;
        this.value = value;
    }

    // True when nothing is stored under the key.
    public bool IsEmpty
    {
        get { return value == null; }
    }
}

public class iCloudManager : MonoBehaviour
{
    internal static readonly Dictionary<string, string> store = new Dictionary<string, string>();

    public event Action<ISN_Result> OnCloundInitAction;
    public event Action<iCloudData> OnCloudDataReceivedAction;

    public void init()
    {
        StartCoroutine(AnswerInit());
    }

    public void setString(string key, string value)
    {
        store[key] = value;
    }

    public void requestDataForKey(string key)
    {
        StartCoroutine(AnswerData(key));
    }

    private IEnumerator AnswerInit()
    {
        yield return null;

        Action<ISN_Result> handlers = OnCloundInitAction;
        if (handlers != null)
        {
            handlers(new ISN_Result(true));
        }
    }

    private IEnumerator AnswerData(string key)
    {
        yield return null;

        string value;
        if (!store.TryGetValue(key, out value))
        {
            value = null;
        }

        Action<iCloudData> handlers = OnCloudDataReceivedAction;
        if (handlers != null)
        {
            handlers(new iCloudData(key, value));
        }
    }
}
