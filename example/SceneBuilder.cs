/*
 * Assembles in code the object tree, inspector values and prefab templates that the game's scripts
 * look up, and keeps references to the components the console host drives. The canvas and the
 * prefab holder are made inactive before anything goes under them, so adding a script there runs
 * no Awake while its fields are still unset. Activating the canvas at the end wakes every script
 * under it in one depth-first pass. The prefab holder is never activated, so templates stay asleep
 * and only their clones wake, in Instantiate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the engine loads it: the objects the scripts look up, their
/// components and inspector values, and the prefabs they instantiate. Each build starts from an
/// empty scene; scripts wake when the scene is complete.
/// </summary>
public class SceneBuilder
{
    /// <summary>
    /// Order matters: the first two always play, turn order follows it, each per-colour art array
    /// below is indexed the same way, and a colour's index numbers its treasures.
    /// </summary>
    public static readonly string[] Colours = { "blue", "red", "green", "yellow" };

    public GameObject canvas;
    public LevelGeneration level;
    public GameLogic logic;
    public SoundPanel soundPanel;
    public TextPopup textPopup;
    public LoadingPopup loadingPopup;
    public RecordFinishPopup recordPopup;
    public StarFinishPopup starPopup;
    private GameObject prefabs;

    /// <summary>
    /// Blue and red always play; green and yellow when named.
    /// </summary>
    public SceneBuilder(IEnumerable<string> named)
    {
        // Clears the roots and pending invokes, so a second build cannot find the previous scene's
        // objects through GameObject.Find.
        Engine.NewScene();
        // Where keeps Colours order whatever the argument order, so "yellow green" still gives
        // blue_player, red_player, green_player, yellow_player. This object is an active root, so
        // PlayersList's Awake sets Instance at once.
        Make("PlayersList", null, typeof(PlayersList)).GetComponent<PlayersList>().playersList
            .AddRange(Colours.Where((c, i) => i < 2 || named.Contains(c)).Select(c => c + "_player"));
        prefabs = Make("prefabs", null);
        // Never reactivated: the objects under it are templates only.
        prefabs.SetActive(false);
        canvas = Make("MainCanvas", null);
        // Stays inactive until everything below is wired, so no script here runs Awake early.
        canvas.SetActive(false);
        level = canvas.AddComponent<LevelGeneration>();
        logic = canvas.AddComponent<GameLogic>();
        canvas.AddComponent<MatrixGenerate>();
        Make("tiles", canvas.transform, typeof(MoveMazes)).GetComponent<RectTransform>().sizeDelta = new Vector2(800, 800);
        // Twelve places, three per side, each tagged "place" so FindGameObjectsWithTag returns
        // them, and each with an "arrow" child that Program reads.
        foreach (string side in new[] { "up", "down", "left", "right" })
        {
            for (int i = 1; i <= 3; i++)
            {
                GameObject place = Make("place_" + side + "_" + i, canvas.transform, typeof(Image));
                place.tag = "place";
                Make("arrow", place.transform, typeof(Image));
            }
        }
        for (int c = 0; c < Colours.Length; c++)
        {
            GameObject panel = Make(Colours[c] + "_card", canvas.transform);
            GameObject cards = Make("playerCards", panel.transform, typeof(MixCards));
            for (int i = 1; i <= 6; i++)
            {
                // Colour index c and card i give treasure c*6+i. Red (c=1), card 1, is treasure_7,
                // and yellow, card 6, is treasure_24.
                GameObject card = Make("treasure_" + (c * 6 + i), cards.transform, typeof(Image));
                card.GetComponent<Image>().sprite = Art(card.name);
                // All 24 cards are listed, including those of colours not playing.
                level.allPlayerCards.Add(card);
                // Each panel gets progress_1..progress_6, each holding a progress_on child.
                Make("progress_on", Make("progress_" + i, panel.transform).transform);
            }
        }

        level.cell = Make("cell", prefabs.transform);
        // The number is baseArr, the 1-based index of the mask that MazeController.InstLocalArr
        // picks (it reads masks[baseArr - 1]). All four portals share mask 6.
        level.tiles = new[] { Tile("straight", 1), Tile("corner", 2), Tile("fork", 3) };
        level.portals = Colours.Select(c => Tile(c + "_portal", 6)).ToArray();
        level.images = Colours.Select(c => Art(c + "_player")).ToArray();
        level.place = Colours.Select(c => Art(c + "_place")).ToArray();
        level.arrow = Colours.Select(c => Art(c + "_arrow")).ToArray();
        level.player = Make("player", prefabs.transform, typeof(Image), typeof(Button), typeof(PlayerController));
        // The template shows the first colour's token. This leaves clones blue unless a script
        // sets another sprite.
        level.player.GetComponent<Image>().sprite = level.images[0];
        canvas.AddComponent<InstCards>().pref = Make("treasure", prefabs.transform, typeof(Image));

        logic.nextPLayer = Make("nextPLayer", canvas.transform, typeof(Button)).GetComponent<Button>();
        // This listener is what Program's "next" command triggers by invoking onClick.
        logic.nextPLayer.onClick.AddListener(logic.ToNextPlayer);
        // RequireComponent makes AddComponent add an AudioSource first. The object's name is what
        // NTSound.GetSound("TakeBonus") finds.
        Make("TakeBonus", canvas.transform, typeof(NTSound)).GetComponent<NTSound>().clip = new AudioClip { name = "TakeBonus" };

        soundPanel = Make("SoundPanel", canvas.transform, typeof(SoundPanel)).GetComponent<SoundPanel>();
        soundPanel.soundToggle = Switch("soundToggle", soundPanel.transform);
        soundPanel.soundSlider = Bar("soundSlider", soundPanel.transform);
        soundPanel.musicToggle = Switch("musicToggle", soundPanel.transform);
        soundPanel.musicSlider = Bar("musicSlider", soundPanel.transform);
        soundPanel.toggleMode = SoundPanel.ToggleMode.SpriteSwap;
        soundPanel.soundOn = Art("sound_on");
        soundPanel.soundOff = Art("sound_off");
        soundPanel.musicOn = Art("music_on");
        soundPanel.musicOff = Art("music_off");

        textPopup = Make("TextPopup", canvas.transform, typeof(TextPopup)).GetComponent<TextPopup>();
        textPopup.textLabel = Label("textLabel", textPopup.transform);
        textPopup.text = "Collect your treasures before the others do.";

        loadingPopup = Make("LoadingPopup", canvas.transform, typeof(LoadingPopup)).GetComponent<LoadingPopup>();
        loadingPopup.progressBar = Bar("progressBar", loadingPopup.transform);
        loadingPopup.progressLabel = Label("progressLabel", loadingPopup.transform);

        recordPopup = Make("RecordFinishPopup", canvas.transform, typeof(RecordFinishPopup)).GetComponent<RecordFinishPopup>();
        recordPopup.titleLabel = Label("title", recordPopup.transform);
        recordPopup.currentScoreText = Label("currentScore", recordPopup.transform);
        recordPopup.highScoreText = Label("highScore", recordPopup.transform);

        // Game.finishPopup takes this as a FinishPopup, so it inherits
        // RequireComponent(PopupPanel) and gets a panel. BonusList is added to the same object so
        // GetComponent finds it.
        starPopup = Make("StarFinishPopup", canvas.transform, typeof(StarFinishPopup), typeof(BonusList)).GetComponent<StarFinishPopup>();
        starPopup.titleLabel = Label("title", starPopup.transform);
        starPopup.starBoard = Make("starBoard", starPopup.transform, typeof(StarBoard)).GetComponent<StarBoard>();
        BonusList bonusList = starPopup.GetComponent<BonusList>();
        bonusList.bonuses = new[] { "star_a", "star_b", "star_c" }.Select(n => Make(n, starPopup.transform, typeof(Image))).ToArray();
        // OpenPanel(true) raises onOpenPanel, so the bonuses are set up each time the popup opens
        // that way.
        starPopup.GetComponent<PopupPanel>().onOpenPanel.AddListener(bonusList.InitBonuses);
        canvas.AddComponent<Game>().finishPopup = starPopup;

        // Activation happens before the popups are hidden. Their Awake (for example FinishPopup
        // setting panel) therefore runs now, while they are active.
        canvas.SetActive(true);
        foreach (MonoBehaviour popup in new MonoBehaviour[] { soundPanel, textPopup, loadingPopup, recordPopup, starPopup })
        {
            // Inactive popups are skipped by Engine.Frame, so they get no Start or Update until
            // opened.
            popup.gameObject.SetActive(false);
        }
    }

    static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        GameObject obj = new GameObject(name);
        // The constructor already put the object among the roots; a non-null parent moves it out
        // of them, and null leaves it there.
        obj.transform.parent = parent;
        foreach (System.Type type in components)
        {
            // Components are added in the given order. On an active object, a script's Awake sees
            // only the components added before it.
            obj.AddComponent(type);
        }
        return obj;
    }

    // The art is missing: each sprite is a blank placeholder named for what it shows.
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    GameObject Tile(string name, int baseArr)
    {
        GameObject tile = Make(name, prefabs.transform, typeof(Image), typeof(BoxCollider2D), typeof(DragNDropObject), typeof(MazeController));
        // Disabled on the template, so every cloned tile starts undraggable.
        tile.GetComponent<DragNDropObject>().enabled = false;
        tile.GetComponent<MazeController>().baseArr = baseArr;
        return tile;
    }

    static Toggle Switch(string name, Transform parent)
    {
        Toggle toggle = Make(name, parent, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        // The toggle starts off, so this raises onValueChanged before any listener exists; sound
        // and music begin on.
        toggle.isOn = true;
        return toggle;
    }

    static Slider Bar(string name, Transform parent)
    {
        Slider slider = Make(name, parent, typeof(Slider)).GetComponent<Slider>();
        // The slider starts at 0, so this sets it to full, again with no listener yet.
        slider.value = 1;
        return slider;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent, typeof(Text)).GetComponent<Text>();
    }
}
