/*
 * Loads the scenes listed in Bolumler additively, one after another. Start begins with the first
 * entry, and each Update that finds the current load done advances the index and starts the next.
 * After the last one the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingScreen2 : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider loadingSlider;
    public Text sliderValueText;
    public Text loadingText;
    public List<string> Bolumler;

    int i;
    private AsyncOperation async;
    float progress;

    void Start()
    {
        LoadScene(Bolumler[i]);
    }

    void Update()
    {
        if (async != null)
        {
            progress = async.progress;
            sliderValueText.text = ((int)(progress * 100)).ToString();
            loadingSlider.value = progress;
        }

        // Once the last load is done this stays true, so i keeps growing past Count and the panel
        // is hidden again each frame.
        if (async.isDone)
        {
            i++;
            if (i < Bolumler.Count)
            {
                LoadScene(Bolumler[i]);
            }
            else
            {
                loadingScreen.SetActive(false);
            }
        }
    }

    public void LoadScene(string sceneName)
    {
        loadingScreen.SetActive(true);
        loadingText.text = "Loading " + sceneName;
        Debug.Log(loadingText.text);
        // Additive loading keeps the current scene's objects, this one included, alongside the new
        // scene.
        async = Application.LoadLevelAdditiveAsync(sceneName);
    }

    public void LoadScene(int scene)
    {
        loadingScreen.SetActive(true);
        async = Application.LoadLevelAdditiveAsync(scene);
    }
}
