/*
 * Starts the icon movement, hides the banner and loads the next scene in the background. Each
 * frame, the load progress is written to the text as a whole percentage.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    public RandomIconsHandling random_icon;
    public Text progress;
    AsyncOperation async;

    IEnumerator Start()
    {
        random_icon.StartUpdateIcon();
        UHMobileNative.instance.hideBanner();
        async = Application.LoadLevelAsync(Application.loadedLevel + 1);
        yield return async;
        
    }

    
    void Update()
    {
        int _progress = (int)(async.progress * 100);
        Debug.Log(_progress);
        progress.text = string.Empty + _progress;      
    }
}
