using UnityEngine;

/// <summary>
///     Enemy hitpoints, assigned by Spawner.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    /// <summary>
    ///     Hitpoints.
    /// </summary>
    public float hitPoints;
}
