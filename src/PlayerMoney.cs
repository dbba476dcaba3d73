using UnityEngine;

/// <summary>
///     Player's money, kept in player prefs under "Money" so it lasts from scene to scene.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
    /// <summary>
    ///     Money the player has, 0 when none was saved.
    /// </summary>
    public int GetMoney()
    {
        return PlayerPrefs.GetInt("Money", 0);
    }

    /// <summary>
    ///     Add amount to the money; a negative amount spends.
    /// </summary>
    public void AddMoney(int amount)
    {
        PlayerPrefs.SetInt("Money", GetMoney() + amount);
    }
}
