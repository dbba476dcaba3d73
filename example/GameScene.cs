/*
 * Builds the shop, player, settings menu, enemy spawner, utils and ads objects the way a scene
 * load would, for the example program and the tests. Each object whose scripts need references is
 * made inactive, filled in, then activated, so that Awake and OnEnable run only once its fields
 * are set. Buttons are wired to shop methods here, and callers press them through Click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     Builds the objects that the game's scenes would hold, as a scene load does: each script's
///     references are set before its object is activated.
/// </summary>
public class GameScene
{
    public readonly WeaponManager shop;
    public readonly PlayerMoney money;
    public readonly SettingsMenu settings;
    public readonly Spawner spawner;
    public readonly Utils utils;

    public GameScene()
    {
        var cam = new GameObject("Camera");

        // Stays inactive until every field below is set, so the WeaponManager's Awake and OnEnable
        // see all their references when it is activated at the end of this block.
        var shopObject = Inactive("Shop");
        shop = shopObject.AddComponent<WeaponManager>();
        shop.cam = cam.transform;
        shop.weapons = new GameObject[3];
        shop.weaponsGui = new WeaponManager.WeaponGui[3];
        for (var i = 0; i < 3; i++)
        {
            // A fresh copy on each pass: the lambdas below capture it, and capturing i would leave
            // every button with the loop's final value 3.
            var index = i;
            shop.weapons[i] = new GameObject("Weapon" + i);
            // Weapon i sits at height 2·i (0, 2, 4), the height the tests expect the camera to
            // reach when that weapon is browsed to.
            shop.weapons[i].transform.position = new Vector3(0, 2 * i, 5);
            // Turns 90 degrees a second about y, so a 0.5 s frame adds 45.
            shop.weapons[i].AddComponent<vRotateObject>().rotationSpeed = new Vector3(0, 90, 0);
            // Prices run 0, 100 and 200, and the index captured above picks the weapon each button
            // acts on.
            shop.weaponsGui[i] = new WeaponManager.WeaponGui
            {
                buyBtn = NewButton("Buy" + i, () => shop.OnBtnPurchase(index)),
                selectBtn = NewButton("Select" + i, () => shop.OnBtnSelect(index)),
                selectedTxt = new GameObject("Selected" + i),
                price = 100 * i
            };
        }
        shop.prevBtn = NewButton("Prev", shop.PrevWeapon);
        shop.nextBtn = NewButton("Next", shop.NextWeapon);
        shop.buzzer = shopObject.AddComponent<AudioSource>();
        shop.purchaseGood = new AudioClip("purchaseGood");
        shop.purchaseBad = new AudioClip("purchaseBad");
        shopObject.SetActive(true);
        money = new GameObject("Player").AddComponent<PlayerMoney>();

        var settingsObject = Inactive("Settings");
        settings = settingsObject.AddComponent<SettingsMenu>();
        settings.sensitivitySlider = new GameObject("Sensitivity").AddComponent<Slider>();
        // Set before the menu is activated, while the slider has no listeners yet, so the value 5
        // reaches only the slider.
        settings.sensitivitySlider.value = 5;
        settings.smoothMouseLook = cam.AddComponent<SmoothMouseLook>();
        // Made with no listener here.
        settings.soundsButton = NewButton("Sounds", null).GetComponent<Button>();
        settings.soundsMute = new GameObject("SoundsMute");
        settingsObject.SetActive(true);

        // The enemy template, with its three value scripts left at zero; the tests expect a spawn
        // to leave these zeros unchanged.
        var enemy = new GameObject("Enemy");
        enemy.AddComponent<AI>();
        enemy.AddComponent<CharacterDamage>();
        enemy.AddComponent<NPCAttack>();
        var spawnerObject = Inactive("Spawner");
        spawnerObject.transform.position = new Vector3(10, 0, 20);
        // Faces 180 degrees about y; the spawned enemy is expected at this position and rotation.
        spawnerObject.transform.rotation = new Quaternion { eulerAngles = new Vector3(0, 180, 0) };
        spawner = spawnerObject.AddComponent<Spawner>();
        spawner.prefab = enemy;
        spawner.runSpeed = 6;
        spawner.walkSpeed = 2;
        spawner.hitPoints = 100;
        spawner.damage = 15;
        spawnerObject.SetActive(true);

        utils = new GameObject("Utils").AddComponent<Utils>();
        new GameObject("Ads").AddComponent<AdsManager>();
    }

    /// <summary>
    ///     Clicks the button on this object; it is reached only while the object is active and
    ///     the button interactable, as on screen.
    /// </summary>
    public static void Click(GameObject buttonObject)
    {
        var button = buttonObject.GetComponent<Button>();
        // A hidden or greyed button ignores the click, which the browse test relies on for the
        // prev and next buttons.
        if (buttonObject.activeSelf && button.interactable) button.onClick.Invoke();
    }

    private static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        // Deactivated before any component is added, so AddComponent does not call Awake or
        // OnEnable yet.
        gameObject.SetActive(false);
        return gameObject;
    }

    private static GameObject NewButton(string name, System.Action onClick)
    {
        var button = new GameObject(name).AddComponent<Button>();
        // A null action leaves the click event empty.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button.gameObject;
    }
}
