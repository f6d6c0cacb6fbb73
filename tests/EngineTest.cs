using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a machine that has just started: no objects, no saved keys, the game's
// statics back at their start, and the example's scene builders registered.
public abstract class EngineTest
{
    protected EngineTest()
    {
        EngineHost.Reset();
        EngineHost.systemLanguage = SystemLanguage.English;
        Scenes.EditorTest = false;
        Scenes.Register();
        GuiManager.marketindex = 0;
        GameManager.usingTool5 = false;
        UM_InAppPurchaseManager.paysPurchases = false;
        UnityEngine.Advertisements.Advertisement.initialised = false;
        UnityEngine.Advertisements.Advertisement.adsShown = 0;
        UnityEngine.Advertisements.Advertisement.noFill = false;
        UnityEngine.Advertisements.Advertisement.answer = UnityEngine.Advertisements.ShowResult.Finished;
        iCloudManager.store.Clear();
    }

    protected static void Load(string scene)
    {
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    protected static T Manager<T>()
    {
        return GameObject.FindGameObjectWithTag("Manager").GetComponent<T>();
    }

    protected static Player SavedPlayer()
    {
        return Manager<PrefManager>().GetPlayer();
    }
}
