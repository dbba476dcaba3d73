using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     Weapon Manager for preview and purchasing weapons in Shop scene.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    /// <summary>
    ///     Weapons holder.
    /// </summary>
    public GameObject[] weapons;

    /// <summary>
    ///     UI holder.
    /// </summary>
    public WeaponGui[] weaponsGui;

    /// <summary>
    ///     Scene's camera.
    /// </summary>
    public Transform cam;

    /// <summary>
    ///     Manage what weapon should be displayed and what should be hided.
    /// </summary>
    private int currentWeaponIndex;

    /// <summary>
    ///     Keeps track witch weapon is selected.
    /// </summary>
    private int selectedWeaponIndex;

    /// <summary>
    ///     Navigation buttons for showing weapon, hiding another.
    /// </summary>
    public GameObject prevBtn;

    /// <summary>
    /// Disabled by ShowWeapon on the last weapon, as prevBtn is on the first.
    /// </summary>
    public GameObject nextBtn;

    /// <summary>
    ///     Move the camera if set to true.
    /// </summary>
    private bool cameraMoved;

    /// <summary>
    ///     Camera move start position.
    /// </summary>
    private Vector3 startMarker;

    /// <summary>
    ///     Camera move end position.
    /// </summary>
    private Vector3 endMarker;

    /// <summary>
    ///     Neede for lerp.
    /// </summary>
    private float startTime;

    /// <summary>
    ///     Camera movement speed.
    /// </summary>
    public float speed = 1f;

    /// <summary>
    ///     Distance between start and end position.
    /// </summary>
    private float journeyLength;

    /// <summary>
    ///     Audio FX for purchasing.
    /// </summary>
    [Space(5)]
    [Header("Audio FX")]
    [Space(5)]
    public AudioSource buzzer;
    public AudioClip purchaseGood;
    public AudioClip purchaseBad;

    /// <summary>
    ///     Use this for initialization.
    /// </summary>
    private void Start()
    {
        // First player weapon is easy assigned, second purchase needed.
        PlayerPrefs.SetInt("Weapon0", 1);

        // Weapon holds the selected index and WeaponN marks weapon N as owned; Weapon0 is set
        // first so the default weapon is always owned.
        selectedWeaponIndex = PlayerPrefs.GetInt("Weapon", 0);
        currentWeaponIndex = selectedWeaponIndex;
        ShowWeapon(currentWeaponIndex);
    }

    /// <summary>
    ///     Display next weapon by pressing right arrow button.
    /// </summary>
    public void NextWeapon()
    {
        currentWeaponIndex++;
        ShowWeapon(currentWeaponIndex);
    }

    /// <summary>
    ///     Display previous weapon by pressing left arrow button.
    /// </summary>
    public void PrevWeapon()
    {
        currentWeaponIndex--;
        ShowWeapon(currentWeaponIndex);
    }

    /// <summary>
    ///     Display weapon with specific index and hide other, refresh UI.
    /// </summary>
    private void ShowWeapon(int index)
    {
        // Hide all weapons.
        foreach (var o in weapons)
            o.SetActive(false);

        // Display weapon with specific index.
        weapons[index].SetActive(true);

        // Move camera closer to display weapon with specific index.
        StartCoroutine(CameraMove(index));

        // Disable prev/next navigation button if it's necessary.
        if (currentWeaponIndex == 0)
            prevBtn.GetComponent<Button>().interactable = false;
        else
            prevBtn.GetComponent<Button>().interactable = true;

        // Disable prev/next navigation button if it's necessary.
        if (currentWeaponIndex == weapons.Length - 1)
            nextBtn.GetComponent<Button>().interactable = false;
        else
            nextBtn.GetComponent<Button>().interactable = true;

        // Refresh UI weapons buttons.
        RefreshWeaponsGui();
    }

    /// <summary>
    ///     Control camera movement between weapons by movement speed.
    /// </summary>
    private void Update()
    {
        if (cameraMoved)
        {
            // Example: journeyLength 2 and speed 1 reach the end after 2 seconds; Lerp clamps the
            // fraction at 1, so the camera stops exactly on endMarker and the check below ends the
            // move.
            var distCovered = (Time.time - startTime) * speed;
            var fracJourney = distCovered / journeyLength;
            cam.position = Vector3.Lerp(startMarker, endMarker, fracJourney);

            if (cam.position == endMarker) cameraMoved = false;
        }
    }

    /// <summary>
    ///     Camera moving coroutine.
    /// </summary>
    private System.Collections.IEnumerator CameraMove(int index)
    {
        // The move starts from wherever the camera is now and startTime resets, so picking another
        // weapon mid-move continues from the current position instead of jumping.
        yield return new WaitForSeconds(0.0f);
        cameraMoved = true;
        startTime = Time.time;

        startMarker = cam.position;
        // Only the height changes; the camera keeps its x and z and lines up with the weapon
        // vertically.
        endMarker = new Vector3(cam.position.x, weapons[index].transform.position.y, cam.position.z);

        journeyLength = Vector3.Distance(startMarker, endMarker);
    }

    /// <summary>
    ///     Handling purchase weapons. Every weapon store flag inside player prefs
    ///     we use them for recognize is weapon is purchased.
    /// </summary>
    public void OnBtnPurchase(int index)
    {
        // With no PlayerMoney in the scene the purchase fails with the bad sound and nothing
        // changes.
        var player = FindObjectOfType<PlayerMoney>();

        if (!player)
        {
            buzzer.clip = purchaseBad;
            buzzer.Play();
            return;
        }

        var gui = weaponsGui[index];

        // A price equal to the money is allowed and leaves zero.
        if (gui.price > player.GetMoney())
        {
            buzzer.clip = purchaseBad;
            buzzer.Play();
            return;
        }

        buzzer.clip = purchaseGood;
        buzzer.Play();

        // Purchasing.
        player.AddMoney(-gui.price);

        // Select weapon.
        OnBtnSelect(index);

        // Update weapon store.
        // Set after OnBtnSelect, whose refresh still sees the weapon as unowned, so the GUI is
        // refreshed again below.
        PlayerPrefs.SetInt("Weapon" + index, 1);

        // Update UI Buttons
        RefreshWeaponsGui();
    }

    /// <summary>
    ///     Select weapon and deselect others.
    /// </summary>
    public void OnBtnSelect(int index)
    {
        // The select button is shown only for owned weapons, so ownership is not checked here.
        selectedWeaponIndex = index;

        PlayerPrefs.SetInt("Weapon", selectedWeaponIndex);

        // Update UI Buttons
        RefreshWeaponsGui();
    }

    /// <summary>
    ///     Refresh UI GameObjects state uppon player input.
    /// </summary>
    private void RefreshWeaponsGui()
    {
        // Buy and select buttons follow ownership for every entry; the selected entry is
        // overridden after the loop.
        for (var i = 0; i < weaponsGui.Length; i++)
            if (PlayerPrefs.GetInt("Weapon" + i, 0) == 0)
            {
                weaponsGui[i].buyBtn.SetActive(true);
                weaponsGui[i].selectBtn.SetActive(false);
            }
            else
            {
                weaponsGui[i].buyBtn.SetActive(false);
                weaponsGui[i].selectBtn.SetActive(true);
            }

        // Deactivate "Selected" GameObject.
        foreach (var gui in weaponsGui)
            gui.selectedTxt.SetActive(false);

        // Activate "Selected" GameObject for selected button.
        weaponsGui[selectedWeaponIndex].selectedTxt.SetActive(true);
        // Must come after the loop, which would otherwise show the select button again for the
        // weapon already selected.
        weaponsGui[selectedWeaponIndex].selectBtn.SetActive(false);
    }

    /// <summary>
    ///     Serializable class holds UI GameObjects and weapon price.
    /// </summary>
    [Serializable]
    public class WeaponGui
    {
        /// <summary>
        ///     UI button for selecting.
        /// </summary>
        [SerializeField] public GameObject selectBtn;

        /// <summary>
        ///     Selected Weapon text UI GameObject.
        /// </summary>
        [SerializeField] public GameObject selectedTxt;

        /// <summary>
        ///     UI button for purchasing.
        /// </summary>
        [SerializeField] public GameObject buyBtn;

        /// <summary>
        ///     Weapon price.
        /// </summary>
        [SerializeField] public int price;
    }
}
