// Stand-in for the UHMobileNative ad plugin: it shows no ads and opens no store, it prints what it
// would show, and a rewarded video always plays to its end.
using UnityEngine;
using UnityEngine.Events;

public class UHMobileNative
{
    public static UHMobileNative instance = new UHMobileNative();
    public UnityEvent onRewardedVideoCompleted = new UnityEvent();

    public void showRewardedVideo()
    {
        Debug.Log("Ad: rewarded video played to its end");
        onRewardedVideoCompleted.Invoke();
    }
    public void hideBanner() { Debug.Log("Ad: banner hidden"); }
    public void openRateUsPage() { Debug.Log("Ad: rate us page opened"); }
    public void openMoreAppsPage() { Debug.Log("Ad: more apps page opened"); }
}
