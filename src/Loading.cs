using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
    public Text mStart;                                 //define a Ui text

    int count;                                              //define int to count the number of full stops
    WaitForSeconds delay = new WaitForSeconds(0.01f);       //delay after it has created each full stop

    void Start()
    {
        // Any interstitial is shown before loading begins.
        AdsManager.Instance.showInterstitialAdsInCounter();
        mStart.text = string.Empty;     //start with an empty text
        // currentScene is the build index of the scene to load, set before the Loading scene is
        // opened.
        StartCoroutine(LevelCoroutine(GameContants.currentScene));   //start a coroutine called LevelCoroutine which is passed the index of the scene we want to load
    }

    IEnumerator LevelCoroutine(int sceneIndex)
    {

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneIndex); //load the scene by the index passed in
        async.allowSceneActivation = true;  //let the scene activate as soon as it is loaded

        // With allowSceneActivation set to true, the new scene replaces this one as soon as
        // loading finishes, so the loop stops then.
        while (!async.isDone)
        {
            count++;                //count up 1
            // At most two dots appear before the text is cleared: count goes 1, 2, then resets on
            // reaching 3.
            if (count >= 3)         //if count is greater or equal to 3, wait for 0.01 seconds before resetting the count and ui text so that it doesnt get too long
            {
                count = 1;
                mStart.text = string.Empty;
                yield return delay;
            }
            mStart.text = mStart.text + " . ";      //add a full stop on to the ui text
            yield return delay;                     //wait 0.01 seconds before continuing
            // Waits one more frame after the delay, so each step also takes at least one frame.
            yield return null;
        }
    }

}
