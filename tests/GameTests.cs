/*
 * Checks the scene that GameScene builds. Each test starts from a reset engine and a fresh scene
 * after one frame, presses buttons through GameScene.Click, moves time with Engine.Frame, and
 * reads results from active states, PlayerPrefs and Debug.log. Scene loads, links, sounds, ads and
 * analytics only write log entries here, so those entries are how these effects are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as the engine does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
///     Each job through the scene that the start builds, on a cleared engine stand-in.
/// </summary>
public class GameTests
{
    private readonly GameScene scene;

    /// <summary>
    /// Reset comes first because objects, prefs and the log live in statics: without it, earlier
    /// tests' objects would still receive frames, and their money and owned weapons would carry
    /// over. The 0.1 s frame then runs each script's Start.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        scene = new GameScene();
        Engine.Frame(0.1f);
    }

    private WeaponManager Shop => scene.shop;

    private static bool Logged(string entry) => Debug.log.Contains(entry);

    /// <summary>
    /// Returns -1 when no weapon is active.
    /// </summary>
    private int Shown() => System.Array.FindIndex(Shop.weapons, w => w.activeSelf);

    /// <summary>
    /// A value changed while the menu is inactive is expected to be undone when the menu returns,
    /// restoring 3 on both the slider and the mouse look.
    /// </summary>
    [Fact]
    public void SensitivitySliderSetsMouseLookAndIsSavedWithTheMenu()
    {
        var slider = scene.settings.sensitivitySlider;
        slider.value = 3;
        Assert.Equal(3, scene.settings.smoothMouseLook.sensitivity);
        scene.settings.gameObject.SetActive(false);
        slider.value = 1;
        scene.settings.gameObject.SetActive(true);
        Assert.Equal(3, slider.value);
        Assert.Equal(3, scene.settings.smoothMouseLook.sensitivity);
    }

    /// <summary>
    /// Two clicks mute and unmute. The third mutes again; the mark and volume are then changed
    /// behind the inactive menu, and re-enabling it is expected to put the muted state back.
    /// </summary>
    [Fact]
    public void SoundsButtonMutesAndTheMuteIsSavedWithTheMenu()
    {
        var sounds = scene.settings.soundsButton.gameObject;
        GameScene.Click(sounds);
        Assert.True(scene.settings.soundsMute.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        GameScene.Click(sounds);
        Assert.False(scene.settings.soundsMute.activeSelf);
        Assert.Equal(1, AudioListener.volume);

        GameScene.Click(sounds);
        scene.settings.gameObject.SetActive(false);
        scene.settings.soundsMute.SetActive(false);
        AudioListener.volume = 1;
        scene.settings.gameObject.SetActive(true);
        Assert.True(scene.settings.soundsMute.activeSelf);
        Assert.Equal(0, AudioListener.volume);
    }

    /// <summary>
    /// The clone carries the spawner's values while the template's AI keeps its 0, so the values go
    /// only to the clone.
    /// </summary>
    [Fact]
    public void SpawnPlacesAnEnemyWithTheSpawnersValues()
    {
        scene.spawner.Spawn();
        var npc = scene.spawner.npc;
        Assert.Equal(new Vector3(10, 0, 20), npc.transform.position);
        Assert.Equal(180, npc.transform.rotation.eulerAngles.y);
        Assert.Equal((6f, 2f), (npc.GetComponent<AI>().runSpeed, npc.GetComponent<AI>().walkSpeed));
        Assert.Equal(100, npc.GetComponent<CharacterDamage>().hitPoints);
        Assert.Equal(15, npc.GetComponent<NPCAttack>().damage);
        Assert.Equal(0, scene.spawner.prefab.GetComponent<AI>().runSpeed);
    }

    /// <summary>
    /// After 4.5 s the volume is still 0 and nothing is loaded; the 0.5 s frame that completes 5 s
    /// brings the load and the earlier 0.5 volume back.
    /// </summary>
    [Fact]
    public void LoadSceneMutesForFiveSecondsThenLoads()
    {
        AudioListener.volume = 0.5f;
        scene.utils.LoadScene("Game");
        Engine.Frame(4.5f);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Logged("SceneManager.LoadScene Game"));
        Engine.Frame(0.5f);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Logged("SceneManager.LoadScene Game"));
    }

    /// <summary>
    /// With timeScale 0, Frame sets deltaTime to 0, so the 10 s frame does not move Time.time and
    /// the wait does not run down.
    /// </summary>
    [Fact]
    public void TimeScaleZeroHoldsAPendingLoadUntilTimeResumes()
    {
        scene.utils.SetTimeScale(0);
        scene.utils.LoadScene("Game");
        Engine.Frame(10);
        Assert.False(Logged("SceneManager.LoadScene Game"));
        scene.utils.SetTimeScale(1);
        Engine.Frame(5);
        Assert.True(Logged("SceneManager.LoadScene Game"));
    }

    /// <summary>
    /// Reading the log by index works because reset and setup leave it empty, so entries 0 to 4 are
    /// these five calls in order.
    /// </summary>
    [Fact]
    public void UtilsHandOnTheirValues()
    {
        scene.utils.OpenUrl("http://localhost/page");
        scene.utils.Analytics("shop_open");
        scene.utils.ShowAds();
        scene.utils.ShowAdsReward(2);
        scene.utils.Quit();
        Assert.Equal(new[] { "Application.OpenURL http://localhost/page", "Analytics.CustomEvent shop_open" }, Debug.log.Take(2));
        Assert.StartsWith("AdsManager.ShowAds:", Debug.log[2]);
        Assert.StartsWith("AdsManager.ShowAdsReward 2:", Debug.log[3]);
        Assert.Equal("Application.Quit", Debug.log[4]);
    }

    /// <summary>
    /// Prev starts greyed, so Click drops its press; of three next clicks the third is dropped too,
    /// since next greys out on weapon 2. Back on weapon 1, 2.5 s of frames bring the camera to that
    /// weapon's height 2, checked to four places.
    /// </summary>
    [Fact]
    public void BrowsingShowsOneWeaponWithinBoundsAndMovesTheCamera()
    {
        Assert.False(Shop.prevBtn.GetComponent<UnityEngine.UI.Button>().interactable);
        GameScene.Click(Shop.prevBtn);
        for (var i = 0; i < 3; i++) GameScene.Click(Shop.nextBtn);
        Assert.Equal(2, Shown());
        Assert.Single(Shop.weapons, w => w.activeSelf);
        Assert.False(Shop.nextBtn.GetComponent<UnityEngine.UI.Button>().interactable);
        GameScene.Click(Shop.prevBtn);
        Assert.Equal(1, Shown());
        for (var i = 0; i < 5; i++) Engine.Frame(0.5f);
        Assert.Equal(2, Shop.cam.position.y, 4);
    }

    /// <summary>
    /// 150 less the price 100 leaves 50; ownership is the pref Weapon1 set to 1, and the bought
    /// weapon is selected at once.
    /// </summary>
    [Fact]
    public void BuyingTakesThePriceAndOwnsAndSelectsTheWeapon()
    {
        scene.money.AddMoney(150);
        GameScene.Click(Shop.weaponsGui[1].buyBtn);
        Assert.Equal("AudioSource.Play purchaseGood", Debug.log.Last());
        Assert.Equal(50, scene.money.GetMoney());
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon1"));
        Assert.True(Shop.weaponsGui[1].selectedTxt.activeSelf);
        Assert.False(Shop.weaponsGui[1].buyBtn.activeSelf);
    }

    /// <summary>
    /// Prices 100 and 200 use up all 300. The second GameScene reads the same prefs, and after its
    /// Start it shows weapon 1 selected and weapon 2 owned but not selected, while the first
    /// scene's objects stay in the engine.
    /// </summary>
    [Fact]
    public void SelectingIsSavedAndShownByANewShop()
    {
        scene.money.AddMoney(300);
        GameScene.Click(Shop.weaponsGui[1].buyBtn);
        GameScene.Click(Shop.weaponsGui[2].buyBtn);
        GameScene.Click(Shop.weaponsGui[1].selectBtn);
        Assert.Equal(new[] { false, true, false }, Shop.weaponsGui.Select(g => g.selectedTxt.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));

        var shop = new GameScene().shop;
        Engine.Frame(0.1f);
        Assert.True(shop.weapons[1].activeSelf);
        Assert.True(shop.weaponsGui[1].selectedTxt.activeSelf);
        Assert.True(shop.weaponsGui[2].selectBtn.activeSelf);
    }

    /// <summary>
    /// 90 degrees a second for 0.5 s gives 45.
    /// </summary>
    [Fact]
    public void RotateObjectTurnsBySpeedTimesSeconds()
    {
        var before = Shop.weapons[0].transform.rotation.eulerAngles.y;
        Engine.Frame(0.5f);
        Assert.Equal(before + 45, Shop.weapons[0].transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void PurchaseNeedsEnoughMoneyAndAPlayer()
    {
        // 99 is one short of the price: the bad sound plays and nothing changes, with weapon 0
        // still selected.
        scene.money.AddMoney(99);
        GameScene.Click(Shop.weaponsGui[1].buyBtn);
        Assert.Equal("AudioSource.Play purchaseBad", Debug.log.Last());
        Assert.Equal(99, scene.money.GetMoney());
        Assert.True(Shop.weaponsGui[1].buyBtn.activeSelf);
        Assert.True(Shop.weaponsGui[0].selectedTxt.activeSelf);

        // Exactly the price is enough and leaves 0.
        scene.money.AddMoney(1);
        GameScene.Click(Shop.weaponsGui[1].buyBtn);
        Assert.Equal(0, scene.money.GetMoney());
        Assert.False(Shop.weaponsGui[1].buyBtn.activeSelf);

        // With the player object inactive, the test expects the purchase to fail even with 1000;
        // AddMoney still works because it only writes prefs.
        scene.money.gameObject.SetActive(false);
        scene.money.AddMoney(1000);
        GameScene.Click(Shop.weaponsGui[2].buyBtn);
        Assert.Equal("AudioSource.Play purchaseBad", Debug.log.Last());
        Assert.True(Shop.weaponsGui[2].buyBtn.activeSelf);
    }
}
