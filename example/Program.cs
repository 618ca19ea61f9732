/*
 * Plays the game from text typed on standard input. Main hooks Application.quitting to the shared
 * Commands.quit flag, registers the scenes, loads MainMenu and runs one frame, then passes each
 * line to Commands.Run until the flag is set or input ends. Run reads the first word as the verb
 * and the rest as an object name. click, hover and leave send mouse input to an object found by
 * name and then run one frame. wait runs many fixed frames, and look prints the active scene's
 * canvas tree with the enemies and turrets in play.
 */
using System;
using System.Globalization;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's start. It does Unity's part and no more: builds the scenes, runs the frames and turns
/// typed commands into mouse input, one command a line, until quit or the end of the input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Any quit raised through Application.quitting sets the same flag as the quit command, so
        // the read loop stops at its next check.
        Application.quitting += () => Commands.quit = true;
        Commands.Start("MainMenu");
        string line;
        // The flag is tested before each read, so a command that sets it ends the loop without
        // waiting for another line.
        while (!Commands.quit && (line = Console.ReadLine()) != null) { Commands.Run(line); }
    }
}

public static class Commands
{
    // Fifty frames a second of game time.
    public const float FrameTime = 0.02f;
    public const string Help = "commands: click [NAME], hover NAME, leave NAME, wait SECONDS, look, overlay on|off, quit";
    public static bool quit;

    public static void Start(string scene)
    {
        Scenes.Register();
        Host.Load(scene);
        Host.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // A count of 2 keeps everything after the verb as one part, so a name with spaces stays
        // whole: "click Main Camera" gives the verb click and the name Main Camera. The next line
        // trims that part again.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1].Trim() : null;
        // A bare click presses the mouse on no object and still runs a frame. hover and leave with
        // no name go to On, which reports them as not found.
        if (verb == "click" && name == null) { Host.Click(null); Host.Frame(FrameTime); }
        else if (verb == "click") { On(name, Host.Click); }
        else if (verb == "hover") { On(name, Host.Hover); }
        else if (verb == "leave") { On(name, Host.Leave); }
        else if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds are turned into whole frames by rounding: wait 1 gives 50 frames, and
            // anything under 0.01 gives none. Negative values also give none.
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) { Host.Frame(FrameTime); }
        }
        else if (verb == "look") { Look(); }
        else if (verb == "overlay" && (name == "on" || name == "off"))
        {
            // Raises GameOverlayActivated_t with m_bActive set to 1 for on or 0 for off. Unlike
            // the mouse commands, no frame follows.
            Callback<GameOverlayActivated_t>.Dispatch(new GameOverlayActivated_t { m_bActive = (byte)(name == "on" ? 1 : 0) });
        }
        else if (verb == "quit") { quit = true; }
        else if (verb != "") { Console.WriteLine("Unknown command '" + line.Trim() + "'; " + Help); }
    }

    // The input reaches the object, then one frame runs.
    static void On(string name, Action<GameObject> input)
    {
        // Find sees only active objects in the scene, so a hidden panel or a prefab also gets the
        // not-found message.
        GameObject target = name == null ? null : GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("Nothing named '" + name + "' is on the screen");
            return;
        }
        input(target);
        Host.Frame(FrameTime);
    }

    // The screen as text: the scene, what its canvas shows, and the enemies and turrets in play.
    static void Look()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null) { Show(canvas.transform, "  "); }
        // The Orb is tagged EnemyX, not Enemy, so both tags are gathered to list every enemy.
        string[] enemies = GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("EnemyX")).Select(g => g.name).ToArray();
        // FindObjectsOfType skips prefabs, so only built turrets are listed, not the shop's
        // templates.
        string[] turrets = UnityEngine.Object.FindObjectsOfType<Turret>().Select(t => t.name)
            .Concat(UnityEngine.Object.FindObjectsOfType<MissileLauncher>().Select(t => t.name)).ToArray();
        if (enemies.Length > 0) { Console.WriteLine("  enemies: " + string.Join(", ", enemies)); }
        if (turrets.Length > 0) { Console.WriteLine("  turrets: " + string.Join(", ", turrets)); }
    }

    /// <summary>
    /// Walks the canvas depth first and indents two more spaces per level. An inactive object is
    /// skipped along with everything under it.
    /// </summary>
    static void Show(Transform parent, string indent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject g = parent.GetChild(i).gameObject;
            if (!g.activeSelf) { continue; }
            string line = indent + g.name;
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Image image = g.GetComponent<Image>();
            Slider slider = g.GetComponent<Slider>();
            // For example, a label reads "Wave: 3", a locked level button ends in "[locked]", an
            // image at half fill shows "fill 0.50", and a slider shows value/max.
            if (text != null) { line += ": " + text.text; }
            if (button != null) { line += button.interactable ? " [button]" : " [locked]"; }
            if (image != null) { line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture); }
            if (slider != null) { line += " " + slider.value.ToString("0.0", CultureInfo.InvariantCulture) + "/" + slider.maxValue; }
            Console.WriteLine(line);
            Show(g.transform, indent + "  ");
        }
    }
}
