/*
 * Builds by hand the Unity object tree the game scripts expect and fills their serialized fields
 * by reflection through Set. Command turns a text line into player input: sliding a tile between
 * slots, calling a public parameterless method on a script found by type name, or flipping a
 * settings toggle. Show runs five seconds of game time and returns each screen text that differs
 * from the one before. Scripts must be added through Script for press to reach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public readonly GameObject canvas = new GameObject("Canvas");
    /// <summary>
    /// Holds scripts in the order Script added them, and press takes the first whose type name
    /// matches. So StarObject reaches WinScreen's Star 1, which is built before the bonus stars,
    /// and Tile reaches the inactive prefab; Instantiate copies are never listed.
    /// </summary>
    private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    private readonly Transform board;
    private readonly Toggle sfxToggle;
    private readonly Toggle musicToggle;

    public Scene()
    {
        AudioSource sfx = canvas.AddComponent<AudioSource>();
        AudioSource music = canvas.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "Music" };
        // AddComponent has already sent Awake before Set runs, so fields set here are null in
        // Awake but in place by Start, which first runs inside Show. The seven clips let PlaySound
        // take indices 0 to 6.
        Set(Script<AudioScript>(canvas), "sfxSource", sfx, "musicSource", music,
            "sounds", Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Sound" + i }).ToArray(),
            "menuForward", new AudioClip { name = "MenuForward" }, "stars", new AudioClip { name = "Stars" }, "endStar", new AudioClip { name = "EndStar" });
        Script<GameSave>(canvas);
        Script<ShareScreenshot>(canvas);
        // Playing ScreenTransmission calls AnimationReume on every script of the canvas half a
        // second later.
        canvas.AddComponent<Animation>().AddClip("ScreenTransmission", 0.5f, "AnimationReume");
        Set(Script<TransitionMananger>(canvas), "anim", canvas.GetComponent<Animation>());

        // Prefabs stays inactive, so its templates get no Start or Update and are skipped by
        // GetComponentsInChildren and therefore by Screen.
        GameObject prefabs = Child(canvas, "Prefabs", false);
        GameObject tile = Child(prefabs, "Tile");
        tile.AddComponent<Image>();
        Set(Script<Tile>(tile), "tileValue", tile.AddComponent<Text>(), "trans", tile.transform);
        GameObject slot = Child(prefabs, "Slot");
        Set(Script<TileBackground>(slot), "backGround", slot.AddComponent<Image>(), "trans", slot.transform,
            "tileBackGround", Child(slot, "TileBack").AddComponent<Image>(), "hintLock", Child(slot, "Lock", false).AddComponent<Image>(),
            "frontPlate", Child(slot, "Front", false).transform);

        GameObject boardObject = Child(canvas, "Board", true, 540, 960);
        board = boardObject.transform;
        ((RectTransform)board).sizeDelta = new Vector2(1000, 250);
        WordGameLevel level = Script<WordGameLevel>(boardObject);

        GameObject tutorial = Child(canvas, "Tutorial", false);
        tutorial.AddComponent<Animation>().AddClip("TutAnim");
        tutorial.GetComponent<Animation>().AddClip("TutAnim2");
        Set(Script<TutorialHandeler>(tutorial), "swipeTut", tutorial.GetComponent<Animation>(),
            "extraWordTut", Child(tutorial, "BonusHint", false).AddComponent<Animation>(), "tutText", tutorial.AddComponent<Text>());

        GameObject rate = Child(canvas, "Rate", false);
        Set(Script<RateScript>(rate), "Data", Child(rate, "Data").AddComponent<Text>(), "Data2", Child(rate, "Data2").AddComponent<Text>(), "trans", rate.transform);

        GameObject win = Child(canvas, "WinScreen", false);
        Animation winAnimation = win.AddComponent<Animation>();
        // Playing WinScreenANi calls AnimationFinished on the win screen's scripts one second
        // later.
        winAnimation.AddClip("WinScreenANi", 1, "AnimationFinished");
        winAnimation.AddClip("WinButtonAni");
        WinScreen winScreen = Script<WinScreen>(win);
        Set(winScreen, "gameTiles", Child(win, "GameTiles", true, 540, 1300).transform, "restartButton", Child(win, "Restart").transform,
            "nextLevelButton", Child(win, "Next").transform, "Stars", new[] { Star(win, "Star 1"), Star(win, "Star 2") },
            "WinAnin", winAnimation, "finalScreen", Child(win, "FinalScreen", false), "rate", rate.GetComponent<RateScript>());

        Set(level, "board", board, "slotPrefab", slot.GetComponent<TileBackground>(), "tilePrefab", tile.GetComponent<Tile>(),
            "stars", new[] { Star(canvas, "Bonus 1"), Star(canvas, "Bonus 2") }, "tutorial", tutorial.GetComponent<TutorialHandeler>(), "winScreen", winScreen);
        Set(Script<WordGameManager>(canvas), "gameLevel", level, "winScreen", winScreen);

        GameObject settings = Child(canvas, "Settings", false);
        sfxToggle = Child(settings, "Sfx").AddComponent<Toggle>();
        musicToggle = Child(settings, "Music").AddComponent<Toggle>();
        Set(Script<SettingsMenu>(settings), "SfxToggle", sfxToggle, "MusicToggle", musicToggle,
            "backGround", Child(settings, "Background"), "versions", Child(settings, "Version").AddComponent<Text>());
    }

    public void Command(string line)
    {
        // Only slide, press and toggle lines act; any other line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 3 && words[0] == "slide")
        {
            // Slots come in the board's child order; a non-number or an index outside them throws.
            TileBackground[] slots = board.GetComponentsInChildren<TileBackground>();
            int from = int.Parse(words[1]);
            int to = int.Parse(words[2]);
            Tile tile = slots[from].CurrentTile;
            tile.OnTileClicked();
            // Steps one slot at a time toward the target, hovering over each: slide 3 1 visits
            // slots 2 then 1, while slide 2 2 only clicks and releases.
            for (int i = from; i != to; )
            {
                i += Math.Sign(to - from);
                Input.mousePosition = slots[i].transform.position;
                tile.OnTileDraged();
                slots[i].OnHoverOver();
            }
            tile.OnTileRelesed();
        }
        else if (words.Length == 2 && words[0] == "press")
        {
            // The argument needs a dot. GetMethod sees only public methods and Invoke passes no
            // arguments, and an unknown type name makes First throw.
            string[] names = words[1].Split('.');
            MonoBehaviour script = scripts.First(s => s.GetType().Name == names[0]);
            script.GetType().GetMethod(names[1]).Invoke(script, null);
        }
        else if (words.Length == 2 && words[0] == "toggle")
        {
            // Any word but Sfx picks the music toggle. The flip happens before the press, so
            // toggle Music calls SettingsMenu.toggleMusicSound with the new isOn value.
            Toggle toggle = words[1] == "Sfx" ? sfxToggle : musicToggle;
            toggle.isOn = !toggle.isOn;
            Command("press SettingsMenu.toggle" + words[1] + "Sound");
        }
    }

    public string Show()
    {
        string shown = string.Empty;
        string last = null;
        // Each step is one second, or 30 frames. A screen is kept only when it changed, so a still
        // scene prints once.
        for (int second = 0; second < 5; second++)
        {
            Time.Run(1);
            string screen = Screen();
            shown += screen == last ? string.Empty : screen;
            last = screen;
        }
        return shown;
    }

    private string Screen()
    {
        // Lists the tile letters in slot order, upper-cased, as in "tiles: C A T"; a slot without
        // a tile throws.
        string screen = "tiles:" + string.Concat(board.GetComponentsInChildren<TileBackground>().Select(s => " " + char.ToUpper(s.CurrentTile.getTileLetter))) + "\n";
        // Walks depth-first and leaves out inactive objects together with everything below them.
        foreach (Transform shown in canvas.transform.GetComponentsInChildren<Transform>())
        {
            string path = shown.gameObject.name;
            for (Transform parent = shown.parent; parent != canvas.transform && parent != null; parent = parent.parent)
            {
                path = parent.gameObject.name + "/" + path;
            }
            Text text = shown.GetComponent<Text>();
            // Leaves out the canvas, the board (shown on the tiles line instead) and any object
            // holding a Tile, wherever it sits.
            if (shown != canvas.transform && !path.StartsWith("Board") && shown.GetComponent<Tile>() == null)
            {
                screen += path + (text != null && !string.IsNullOrEmpty(text.text) ? ": " + text.text : string.Empty) + "\n";
            }
        }
        return screen;
    }

    private T Script<T>(GameObject gameObject) where T : MonoBehaviour, new()
    {
        T script = gameObject.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    private static GameObject Child(GameObject parent, string name, bool active = true, float x = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y);
        child.SetActive(active);
        return child;
    }

    private StarObject Star(GameObject parent, string name)
    {
        GameObject star = Child(parent, name);
        Set(Script<StarObject>(star), "star", Child(star, "Lit", false).AddComponent<Image>(), "wordLable", star.AddComponent<Text>(),
            "effect", Child(star, "Effect", false), "backGround", Child(star, "Back", false));
        return star.GetComponent<StarObject>();
    }

    /// <summary>
    /// Takes name and value pairs. A name must be an instance field of the script's runtime type;
    /// inherited private fields are not found, so a wrong name makes GetField return null and
    /// SetValue throw.
    /// </summary>
    private static void Set(object script, params object[] fieldsAndValues)
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            script.GetType().GetField((string)fieldsAndValues[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(script, fieldsAndValues[i + 1]);
        }
    }
}
