using UnityEngine;

/// <summary>
///     Enemy attack damage, assigned by Spawner.
/// </summary>
public class NPCAttack : MonoBehaviour
{
    /// <summary>
    ///     Damage.
    /// </summary>
    public float damage;
}
