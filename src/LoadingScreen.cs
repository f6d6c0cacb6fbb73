/*
 * Shows a loading panel and starts an asynchronous scene load, by name or by build index. While a
 * load exists, Update mirrors its progress on the slider (0 to 1) and as a whole percentage in the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider loadingSlider;
    public Text sliderValueText;
    private AsyncOperation async;
    float progress;

    void Update()
    {
        if (async != null)
        {
            progress = async.progress;
            // Example: progress 0.45 displays "45".
            sliderValueText.text = ((int)(progress * 100)).ToString();
            loadingSlider.value = progress;
            Debug.Log(progress);
        }
    }

    public void LoadScene(string sceneName)
    {
        loadingScreen.SetActive(true);
        async = Application.LoadLevelAsync(sceneName);
    }

    public void LoadScene(int scene)
    {
        loadingScreen.SetActive(true);
        async = Application.LoadLevelAsync(scene);
    }
}
