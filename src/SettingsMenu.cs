using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     This class manage all Settings Menu UI such as Button to Mute Game.
/// </summary>
public class SettingsMenu : MonoBehaviour
{
    /// <summary>
    ///     Holds Sensitivity Range slider.
    /// </summary>
    public Slider sensitivitySlider;

    /// <summary>
    ///     A reference for SmoothMouseLook script.
    /// </summary>
    public SmoothMouseLook smoothMouseLook;

    /// <summary>
    ///     Sounds Button to mute/unmute game.
    /// </summary>
    [Space(5)]
    public Button soundsButton;

    /// <summary>
    ///     GameObject that holds sound mute UI on Button.
    /// </summary>
    public GameObject soundsMute;

    /// <summary>
    ///     Use this for initialization.
    /// </summary>
    private void Start()
    {
        // The mute handler toggles soundsMute directly, so the listener is only added when both
        // references exist.
        if (soundsButton && soundsMute)
            soundsButton.onClick.AddListener(() => { OnButtonSoundsMute(); });

        if (smoothMouseLook && sensitivitySlider)
            sensitivitySlider.onValueChanged
                .AddListener(a => { ValueChangeCheck(); });
    }

    /// <summary>
    ///     OnEnable is called when the object becomes enabled and active.
    /// </summary>
    private void OnEnable()
    {
        // Read settings from player prefs.
        if (sensitivitySlider)
        {
            // The slider's current value is the fallback, so with no saved setting the value
            // already set on the slider is kept.
            sensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity", sensitivitySlider.value);
            if (smoothMouseLook) smoothMouseLook.SetSensitivity(sensitivitySlider.value);
        }

        // Mute is stored as 0 for sound on and 1 for muted; a missing key reads as 0, so the game
        // starts unmuted.
        if (soundsMute)
            if (PlayerPrefs.GetInt("Mute") == 0)
                soundsMute.SetActive(false);
            else
                soundsMute.SetActive(true);

        // Volume is applied even without the mute icon, so a saved mute still silences the game.
        if (PlayerPrefs.GetInt("Mute") == 0)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
    }

    /// <summary>
    ///     Check if there is a SmoothMouseLook reference, if changes were occurred.
    /// </summary>
    public void ValueChangeCheck()
    {
        if (smoothMouseLook && sensitivitySlider) smoothMouseLook.SetSensitivity(sensitivitySlider.value);
    }

    /// <summary>
    ///     Methods for activating or deactivating unmute game.
    /// </summary>
    private void OnButtonSoundsMute()
    {
        // The icon's active state is the mute state itself; OnDisable saves it from there.
        soundsMute.SetActive(!soundsMute.activeSelf);
        if (soundsMute.activeSelf)
            AudioListener.volume = 0;
        else
            AudioListener.volume = 1;
    }

    /// <summary>
    ///     OnDisable is called when the behaviour becomes disabled or inactive.
    /// </summary>
    private void OnDisable()
    {
        // Write settings on player prefs.
        if (sensitivitySlider) PlayerPrefs.SetFloat("Sensitivity", sensitivitySlider.value);

        if (soundsMute)
            if (soundsMute.activeSelf) PlayerPrefs.SetInt("Mute", 1);
            else PlayerPrefs.SetInt("Mute", 0);
    }
}
