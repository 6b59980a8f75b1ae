using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts loading the Runner scene as soon as this object wakes.
/// </summary>
public class SceneLoader : MonoBehaviour
{

    private bool loadScene = false;
    
    // Use this for initialization
    void Awake()
    {
        // Started in Awake so loading begins before any Start runs.
        StartCoroutine(LoadNewScene());
    }

    // The coroutine runs on its own at the same time as Update()
    IEnumerator LoadNewScene()
    {

        // Start an asynchronous operation to load the Runner scene.
        AsyncOperation async = SceneManager.LoadSceneAsync("Runner");

        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        while (!async.isDone)
        {
            // Yielding null waits one frame per check; the loaded scene replaces the current one
            // on completion.
            yield return null;
        }
    }
}
