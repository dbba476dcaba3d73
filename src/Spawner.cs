using UnityEngine;

/// <summary>
///     A simple enemy spawner script.
/// </summary>
public class Spawner : MonoBehaviour
{
    /// <summary>
    ///     Enemy prefab that will be instantiated.
    /// </summary>
    public GameObject prefab;

    /// <summary>
    ///     Run speed assigns to instantiated npc.
    /// </summary>
    public float runSpeed;

    /// <summary>
    ///     Walk speed assigns to instantiated npc.
    /// </summary>
    public float walkSpeed;

    /// <summary>
    ///     Hitpoints assigns to instantiated npc.
    /// </summary>
    public float hitPoints;

    /// <summary>
    ///     Damage assigns to instantiated npc.
    /// </summary>
    public float damage;

    /// <summary>
    ///     npc is a reference for the spawned enemy.
    /// </summary>
    public GameObject npc;

    /// <summary>
    ///     Use at awake.
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    ///     Enemy spawner.
    /// </summary>
    public void Spawn()
    {
        // The prefab must carry AI, CharacterDamage and NPCAttack; each call replaces npc, so only
        // the latest enemy is referenced.
        npc = Instantiate(prefab, transform.position, transform.rotation);
        // Awake on the new instance has already run inside Instantiate, so it sees the prefab's
        // values, not these.
        npc.GetComponent<AI>().runSpeed = runSpeed;
        npc.GetComponent<AI>().walkSpeed = walkSpeed;
        npc.GetComponent<CharacterDamage>().hitPoints = hitPoints;
        npc.GetComponent<NPCAttack>().damage = damage;
    }
}
