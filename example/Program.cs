// The start: plays the host's part for the game's scripts. It builds the scenes "Game" and
// "Bestiary" in code, as their scene files would hold them, with blank placeholder art, and turns
// typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One empty sprite serves as the art for every prefab's renderer and details.
    /// </summary>
    static readonly Sprite Blank = new Sprite();
    /// <summary>
    /// Maps the active scene's pressable actions by name. Each scene builder replaces the whole
    /// table, so after a scene change only that scene's buttons answer to press.
    /// </summary>
    static Dictionary<string, Action> buttons;

    public static void Main()
    {
        Start();
        // Reads until input ends or a Quit button has set QuitCalled. The flag is checked before
        // each read, so no line after a quit is run.
        for (string line; !Engine.QuitCalled && (line = Console.ReadLine()) != null;) Console.Write(Run(line));
    }

    /// <summary>
    /// Registers both builders and loads Game, which builds it at once. It then runs one frame so
    /// the scene's scripts get their Start before the first command.
    /// </summary>
    public static void Start()
    {
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["Bestiary"] = BestiaryScene;
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    // Runs one command and returns what it prints.
    public static string Run(string line)
    {
        // Splits off only the first word so the rest stays whole: "hold left 10" gives name "left
        // 10" and key ["left", "10"].
        var words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : null;
        var key = name?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            // Pressing runs no frame unless the action changed the active scene. In that case one
            // frame starts the new scene's scripts, as Start does for the first scene.
            case "press" when name != null && buttons.TryGetValue(name, out var button):
                string scene = SceneManager.GetActiveScene().name;
                button();
                if (scene != SceneManager.GetActiveScene().name) Engine.Frame();
                return "";
            // Sends the click only and runs no frame, so effects that take time show only after a
            // wait.
            case "click" when GameObject.Find(name) is GameObject target:
                Engine.Click(target);
                return "";
            // Holds the key for the given number of frames, then releases it. A count of zero or
            // less runs no frame.
            case "hold" when key?.Length == 2 && key[0] is "left" or "right" or "up" or "down" && int.TryParse(key[1], out var frames):
                Engine.Hold(key[0], true);
                Frames(frames);
                Engine.Hold(key[0], false);
                return "";
            // A missing or non-numeric count fails TryParse and falls through to the default.
            case "wait" when int.TryParse(name, out var waited):
                Frames(waited);
                return "";
            case "show" when name == null:
                // Microbes are left out of the object list and appear only as a count and a number
                // range in the summary.
                return Summary() + string.Concat(Engine.Live.Where(g => g.tag != "Microbes").Select(Describe));
            case "show" when GameObject.Find(name) is GameObject shown:
                return Describe(shown);
            // Also reached by a known verb whose name or arguments don't match, such as a press of
            // a button the current scene lacks.
            default:
                return $"No such command or name: {line}\n";
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static string Summary()
    {
        // The prefabs are inactive, so the tag search finds only live clones.
        var numbers = GameObject.FindGameObjectsWithTag("Microbes").Select(g => g.GetComponent<MicrobeDetails>().MicrobeNum).ToList();
        var unlocked = Enumerable.Range(0, 39).Where(n => Bestiary.BestiaryValues[n]);
        // For example: "Game: zoom level 1, unlocked [4, 29], 800 microbes numbered 29 to 38".
        return $"{SceneManager.GetActiveScene().name}: zoom level {Zooming.ZoomLevel}, unlocked [{string.Join(", ", unlocked)}], "
            + $"{numbers.Count} microbes" + (numbers.Count > 0 ? $" numbered {numbers.Min()} to {numbers.Max()}\n" : "\n");
    }

    static string Describe(GameObject g)
    {
        var t = g.transform;
        // A Text gives its text, otherwise a Slider gives its value, otherwise the value is null.
        // The cast to object lets ?? join a string and a float?.
        object value = (object)g.GetComponent<Text>()?.text ?? g.GetComponent<Slider>()?.value;
        // Invariant formatting keeps the dot as the decimal point in any culture. With a null
        // value the string ends in a space, which TrimEnd removes.
        return FormattableString.Invariant($"{g.name} at ({t.position.x:0.##}, {t.position.y:0.##}, {t.position.z:0.##}) rotation {t.eulerAngles.z:0.#} scale {t.localScale.x:0.###} {value:0.##}").TrimEnd() + "\n";
    }

    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void Game()
    {
        Make<CamMovement>("Main Camera").transform.position = new Vector3(0, 0, -10);
        Make<Text>("ScorePoints").text = "0";
        var spawner = Make<MicrobeSpawner>("Spawner");
        spawner.Microbes = Prefabs();
        spawner.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        var zoom = Make<Zooming>("Zoom");
        zoom.MicrobeSpawner = spawner.gameObject;
        zoom.ZoomBar = Make<Slider>("ZoomBar");
        Make<HandRotating>("Hand").gameObject.tag = "Spinners";
        // Starts from the shared card, the Bestiary button and Quit, then adds the zoom buttons to
        // the same table.
        buttons = Buttons("Bestiary", "Bestiary");
        buttons["ZoomIn"] = zoom.ZoomIn;
        buttons["ZoomOut"] = zoom.ZoomOut;
    }

    static void BestiaryScene()
    {
        // The prefabs are built again because loading a scene removed those of the previous scene.
        var grid = Make<GenerateMicrobeGrid>("Grid");
        grid.microbes = Prefabs();
        grid.transform.position = new Vector3(-4.65f, 1.5f, 0);
        buttons = Buttons("Back", "Game");
    }

    // The card and the buttons that both scenes have.
    static Dictionary<string, Action> Buttons(string changeButton, string sceneName)
    {
        // The card starts at (-60, -370), the place the tests expect it to return to when hidden.
        var card = Make<HideCard>("Card");
        card.gameObject.tag = "Microbe Card";
        card.transform.localPosition = new Vector3(-60, -370, 0);
        // The image and the text objects are parented to the card, so they move with it and are
        // removed with it.
        Make<Image>("Image").transform.parent = card.transform;
        foreach (var text in new[] { "Species", "Size", "Host", "Rarity", "Fact" }) Make<Text>(text).transform.parent = card.transform;
        var change = Make<ChangeScene>(changeButton);
        change.SceneName = sceneName;
        return new Dictionary<string, Action> { [changeButton] = change.StartGame, ["Close"] = card.Hide, ["Quit"] = Make<QuitScript>("Quit").QuitFunction };
    }

    /// <summary>
    /// Builds 39 inactive templates numbered 0 to 38. Number n scores 10 + n, so Microbe7 scores
    /// 17. Every third number (0, 3, ..., 36) gets an Animator and isAnimated set.
    /// </summary>
    static GameObject[] Prefabs() => Enumerable.Range(0, 39).Select(n =>
    {
        var prefab = new GameObject("Microbe" + n) { tag = "Microbes" };
        prefab.AddComponent<SpriteRenderer>().sprite = Blank;
        var details = prefab.AddComponent<MicrobeDetails>();
        details.MicrobeNum = n;
        details.Score = 10 + n;
        details.MicrobeImage = Blank;
        details.Species = "Microbe " + n;
        details.Size = details.Host = details.Rarity = details.Fact = "placeholder";
        if (n % 3 == 0) prefab.AddComponent<Animator>();
        prefab.AddComponent<Movement>().isAnimated = n % 3 == 0;
        prefab.AddComponent<AddToBestiary>();
        prefab.SetActive(false);
        return prefab;
    }).ToArray();
}
