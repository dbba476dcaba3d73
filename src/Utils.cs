using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
///     Collection of utilities.
/// </summary>
public class Utils : MonoBehaviour
{
    /// <summary>
    ///     Load scene with the name name with fixed delay.
    /// </summary>
    public void LoadScene(string name)
    {
        // Started by method name, so renaming LoadSceneWithDelay breaks this without a compile
        // error.
        StartCoroutine("LoadSceneWithDelay", name);
    }

    /// <summary>
    ///     Open url in browser.
    /// </summary>
    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    ///     Create analytics events custom in Unity Analytics service.
    /// </summary>
    public void Analytics(string name)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name);
    }

    /// <summary>
    ///     Close the game.
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    ///     Implemented Mute the volume of Audio Listener before new scene loading.
    /// </summary>
    private System.Collections.IEnumerator LoadSceneWithDelay(string name)
    {
        // The volume from before the wait is restored just before loading; changes made during the
        // 5 seconds are overwritten.
        var vol = AudioListener.volume;
        AudioListener.volume = 0f;
        // Scaled time: with timeScale at 0 the wait does not end until time resumes.
        yield return new WaitForSeconds(5f);
        AudioListener.volume = vol;
        SceneManager.LoadScene(name);
    }

    /// <summary>
    ///     Show rewarded ads.
    /// </summary>
    public void ShowAdsReward(int type)
    {
        if (AdsManager.Instance) AdsManager.Instance.ShowAdsReward(type);
    }

    public void ShowAds()
    {
        if (AdsManager.Instance) AdsManager.Instance.ShowAds();
    }


    public void RewardPlayer()
    {
    }

    // Used for game pause.
    public void SetTimeScale(float scale)
    {
        // 0 stops scaled time, 1 is normal speed.
        Time.timeScale = scale;
    }
}
