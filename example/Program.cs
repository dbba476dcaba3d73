// The start: does the engine's part (builds the scene's objects, runs frames) and turns typed
// lines into clicks. One command a line; see README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// One frame is 1/64 s; each accepted command advances one such frame, and wait turns seconds into
// these frames.
const float frameSeconds = 1f / 64;
var scene = new GameScene();
var shop = scene.shop;
// One frame before the first print lets every active script's Start run.
Engine.Frame(frameSeconds);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Extra spaces give no empty words, and a blank line is skipped without a frame.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "next": GameScene.Click(shop.nextBtn); break;
            case "prev": GameScene.Click(shop.prevBtn); break;
            // A missing number or an index outside 0 to 2 throws IndexOutOfRangeException, and a
            // non-number throws FormatException; both are caught below.
            case "buy": GameScene.Click(shop.weaponsGui[Int(words[1])].buyBtn); break;
            case "select": GameScene.Click(shop.weaponsGui[Int(words[1])].selectBtn); break;
            case "money": scene.money.AddMoney(Int(words[1])); break;
            case "sensitivity": scene.settings.sensitivitySlider.value = Float(words[1]); break;
            case "mute": GameScene.Click(scene.settings.soundsButton.gameObject); break;
            // Any word other than on hides the menu.
            case "settings": scene.settings.gameObject.SetActive(words[1] == "on"); break;
            case "spawn": scene.spawner.Spawn(); break;
            case "load": scene.utils.LoadScene(words[1]); break;
            case "url": scene.utils.OpenUrl(words[1]); break;
            case "event": scene.utils.Analytics(words[1]); break;
            case "ads": scene.utils.ShowAds(); break;
            case "reward": scene.utils.ShowAdsReward(Int(words[1])); break;
            case "timescale": scene.utils.SetTimeScale(Float(words[1])); break;
            // Ends the program at once, with no frame or print after the quit.
            case "quit": scene.utils.Quit(); return;
            case "wait":
                // frames is seconds times 64; the loop runs one fewer than that, rounded up, and
                // the frame after the switch makes up the rest: wait 1 gives 63 + 1 = 64 frames,
                // and wait 0.01 gives 0 + 1.
                var frames = Float(words[1]) / frameSeconds;
                for (var i = 1; i < frames; i++) Engine.Frame(frameSeconds);
                break;
            // Unknown commands skip the frame and the print.
            default: Console.WriteLine("unknown command: " + line); continue;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    Engine.Frame(frameSeconds);
    Print();
}

int Int(string word) => int.Parse(word, CultureInfo.InvariantCulture);
// Invariant culture, so 0.5 parses the same under any locale.
float Float(string word) => float.Parse(word, CultureInfo.InvariantCulture);

// What a player would see, on one line.
void Print()
{
    // Index of the first active weapon, -1 when none is.
    var shown = Array.FindIndex(shop.weapons, w => w.activeSelf);
    // Each weapon reads selected when its selected text is on, else select when its select button
    // is on, else buy with its price.
    var states = shop.weaponsGui.Select((gui, i) => i + (gui.selectedTxt.activeSelf ? " selected"
        : gui.selectBtn.activeSelf ? " select" : " buy " + gui.price));
    // Null until a spawn; Object's bool operator makes a null npc false, which drops the enemy
    // part.
    var npc = scene.spawner.npc;
    // The scene is the second word of the last SceneManager log entry, or none before any load.
    Console.WriteLine($"weapon {shown} prev {Can(shop.prevBtn)} next {Can(shop.nextBtn)} | camera y {shop.cam.position.y:F2}"
        + $" | money {scene.money.GetMoney()} | {string.Join(", ", states)}"
        + $" | sensitivity {scene.settings.sensitivitySlider.value} mute {scene.settings.soundsMute.activeSelf} volume {AudioListener.volume}"
        + $" | rotation {shop.weapons[shown].transform.rotation.eulerAngles}"
        + (npc ? $" | enemy at {npc.transform.position} run {npc.GetComponent<AI>().runSpeed} walk {npc.GetComponent<AI>().walkSpeed}"
            + $" hp {npc.GetComponent<CharacterDamage>().hitPoints} damage {npc.GetComponent<NPCAttack>().damage}" : "")
        + " | scene " + (Debug.log.FindLast(l => l.StartsWith("SceneManager"))?.Split(' ')[1] ?? "none"));
}

// on when the button takes clicks.
string Can(GameObject button) => button.GetComponent<UnityEngine.UI.Button>().interactable ? "on" : "off";
