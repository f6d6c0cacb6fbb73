/*
 * After a two-second wait, resets the saved "Scene" preference to 0 and has the LoadingScreen on
 * the object tagged "uiroot" load the next scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{
    public string NextSceneName;

    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);

        PlayerPrefs.SetInt("Scene", 0);
        GameObject.FindGameObjectWithTag("uiroot").GetComponent<LoadingScreen>().LoadScene(NextSceneName);
    }
}
