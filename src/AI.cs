using UnityEngine;

/// <summary>
///     Enemy movement speeds, assigned by Spawner.
/// </summary>
public class AI : MonoBehaviour
{
    /// <summary>
    ///     Run speed.
    /// </summary>
    public float runSpeed;

    /// <summary>
    ///     Walk speed.
    /// </summary>
    public float walkSpeed;
}
