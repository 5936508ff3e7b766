// Does the engine's part on a console: builds the scene from the players named on the command
// line, runs the first frame (the scripts' Start), then passes each typed command on as a
// player's click, drag or tap and prints what the screen now shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// With the invariant culture, float.Parse reads "0.5" and printed floats use a point, whatever the
// machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
SceneBuilder scene = new SceneBuilder(args);
GameLogic logic = scene.logic;
SoundPanel sound = scene.soundPanel;
// Zero delta keeps Time.time at 0, so nothing queued with Invoke is due yet. Every enabled, active
// script runs Start here before the state is first printed.
Engine.Frame(0);
ShowTurn();
Console.WriteLine("can step to: " + string.Join(", ", logic.adjacentPoints));

string line;
while ((line = Console.ReadLine()) != null)
{
    // Repeated spaces give no empty words. An empty line gives no words at all, so FirstOrDefault
    // is null and falls to the help text.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string arg = words.Length > 1 ? words[1] : "";
    switch (words.FirstOrDefault())
    {
        case "next":
            logic.nextPLayer.onClick.Invoke();
            ShowTurn();
            break;
        case "settings":
            sound.panel.OpenPanel(true);
            ShowSound();
            break;
        case "sound":
        case "music":
            Toggle toggle = words[0] == "sound" ? sound.soundToggle : sound.musicToggle;
            Slider slider = words[0] == "sound" ? sound.soundSlider : sound.musicSlider;
            // Any argument other than on/off is parsed as a number. A missing or non-numeric one
            // throws and ends the loop. The slider clamps, so "music 1.5" gives 1.
            if (arg == "on" || arg == "off")
                toggle.isOn = arg == "on";
            else
                slider.value = float.Parse(arg);
            ShowSound();
            break;
        case "message":
            // Keeps inner spacing: "message  hi  there" yields "hi  there".
            scene.textPopup.ShowMessage(line.Trim().Substring(words[0].Length).Trim());
            Console.WriteLine("message popup: " + scene.textPopup.textLabel.text);
            break;
        case "loading":
            scene.loadingPopup.SetProgress(float.Parse(arg));
            Console.WriteLine("loading popup: " + scene.loadingPopup.progressLabel.text + ", bar " + scene.loadingPopup.progressBar.value);
            break;
        case "record":
            // Needs two numbers, or words[2] throws. A tie counts as a record: "record 50 50"
            // passes true.
            int score = int.Parse(arg), best = int.Parse(words[2]);
            scene.recordPopup.Configure(score >= best, score, best);
            scene.recordPopup.panel.OpenPanel(true);
            Console.WriteLine("record popup: " + scene.recordPopup.titleLabel.text + ", score " + scene.recordPopup.currentScoreText.text + ", best " + scene.recordPopup.highScoreText.text);
            break;
        case "stars":
            int stars = int.Parse(arg);
            // Any positive count is success; 0 or a negative count is failure.
            scene.starPopup.Configure(stars > 0, stars);
            scene.starPopup.panel.OpenPanel(true);
            // The bonus sprites shown here were set by InitBonuses, which OpenPanel(true) raised
            // through onOpenPanel.
            Console.WriteLine("star popup: " + scene.starPopup.titleLabel.text + ", bonuses " + string.Join(", ", scene.starPopup.GetComponent<BonusList>().bonuses.Select(b => b.GetComponent<Image>().sprite.name)));
            break;
        default:
            Console.WriteLine("commands: next, settings, sound|music <0..1>, sound|music on|off, message <text>, loading <0..1>, record <score> <best>, stars <n>");
            break;
    }
    // Each command advances one 1/30 s frame. Updates run, such as the tile pulse that reads
    // Time.time, and invokes whose delay has passed fire.
    Engine.Frame(1 / 30f);
}

void ShowTurn()
{
    // A name such as "red_player" gives "red", so the panel looked up is "red_card". The card
    // listed is list[0], the top one.
    string colour = logic.currentPlayer.name.Split('_')[0];
    Console.WriteLine("player: " + logic.currentPlayer.name + " on " + logic.currentCell.name
        + ", top card: " + GameObject.Find(colour + "_card").transform.Find("playerCards").GetComponent<MixCards>().list[0].name);
    // Takes only the first place in scene order as a sample of the places' current look.
    GameObject place = GameObject.FindGameObjectsWithTag("place")[0];
    Console.WriteLine("places: " + place.GetComponent<Image>().sprite.name + ", arrows: " + place.transform.Find("arrow").GetComponent<Image>().sprite.name);
    // The parent's name shows which place holds the spare tile.
    Console.WriteLine("spare tile in " + logic.freeMazeObj.transform.parent.gameObject.name + ": draggable " + logic.freeMaze.enabled
        + ", pulsing " + logic.freeMazeObj.GetComponent<MazeController>().pingPong);
}

void ShowSound()
{
    Console.WriteLine("sound: toggle " + sound.soundToggle.isOn + " (" + sound.soundToggle.GetComponent<Image>().sprite.name + "), slider "
        + sound.soundSlider.value + ", volume " + NTSound.volume);
    Console.WriteLine("music: toggle " + sound.musicToggle.isOn + " (" + sound.musicToggle.GetComponent<Image>().sprite.name + "), slider "
        + sound.musicSlider.value + ", volume " + NTMusic.volume);
}
