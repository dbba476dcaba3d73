using UnityEngine;

/// <summary>
///     Mouse look whose sensitivity the Settings Menu sets.
/// </summary>
public class SmoothMouseLook : MonoBehaviour
{
    /// <summary>
    ///     Mouse sensitivity.
    /// </summary>
    public float sensitivity;

    /// <summary>
    ///     Set mouse sensitivity.
    /// </summary>
    public void SetSensitivity(float value)
    {
        sensitivity = value;
    }
}
