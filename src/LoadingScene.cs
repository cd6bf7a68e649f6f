/*
 * Shows a progress bar while the GamePlay scene loads in the background, then switches to it.
 * LoadScene starts a coroutine that begins the load with activation held back, and Update mirrors
 * the progress on the slider before allowing activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    static AsyncOperation sceneLoadingOperation;
    float menuLoadTime;
    public GameObject missionLoadingProgressBar;
    static GameObject load;

    // Use this for initialization
    void Start()
    {
        // Static fields outlive the scene, so Start clears them, or a previous load's operation
        // and flag would be reused.
        isLoad = false;
        sceneLoadingOperation = null;
        load = null;
        missionLoadingProgressBar.GetComponent<Slider>().value = 0;
        load = missionLoadingProgressBar;

        load.SetActive(false);

    }

    public void LoadScene()
    {
        if (load == null)
        {
            if (missionLoadingProgressBar != null)
            {

                load = missionLoadingProgressBar;
            }
        } else {
            load.SetActive(true);
        }
        StartCoroutine(LoadLevelAsync());

    }

    public IEnumerator LoadLevelAsync()
    {
        yield return new WaitForSeconds(0.4f);
        sceneLoadingOperation = SceneManager.LoadSceneAsync("GamePlay");
        // While activation is held back, Unity stops progress at 0.9, so 0.9 rather than 1 marks a
        // finished load.
        sceneLoadingOperation.allowSceneActivation = false;
        while (!sceneLoadingOperation.isDone && sceneLoadingOperation.progress < 0.9f)
        {
            menuLoadTime += Time.deltaTime;
            yield return 0;
        }
    }

    static bool isLoad;
    // Update is called once per frame
    void Update()
    {
        if (sceneLoadingOperation == null) return;
        if (sceneLoadingOperation.progress >= 0.9f)
        {
            missionLoadingProgressBar.GetComponent<Slider>().value = 1;
            isLoad = true;
        }
        else {
            missionLoadingProgressBar.GetComponent<Slider>().value = sceneLoadingOperation.progress;
        }
        if(isLoad){
            sceneLoadingOperation.allowSceneActivation = true;
        }
        


    }
}
