// The engine's part for Roll Ball: registers the scenes in build order, loads the first, runs frames
// (60 per second of game time) and reads typed commands that stand in for the screen and the fingers.
// Settings: ROLLBALL_SAVE_DIR (or --save DIR) for the save folder, ROLLBALL_SERVER (or --server URL) for
// the game server's address; a scene name as argument starts that scene instead of "Loading".
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads typed commands until "quit", end of input or a quit request. Saves PlayerPrefs on every
/// exit except an uncaught exception.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // Any other argument names the scene; of several, the last wins.
        string first = "Loading";
        for (int i = 0; i < args.Length; i++)
        {
            // These take the next argument. Given as the last argument, args[++i] throws
            // IndexOutOfRangeException before any scene starts.
            if (args[i] == "--save") Environment.SetEnvironmentVariable("ROLLBALL_SAVE_DIR", args[++i]);
            else if (args[i] == "--server") Environment.SetEnvironmentVariable("ROLLBALL_SERVER", args[++i]);
            else first = args[i];
        }
        Start(first);
        string line;
        // quitRequested is read before each line, so a quit raised by a command ends the loop
        // after that command.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            try { Do(line, Console.Out); }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine(e.Message); }
        }
        PlayerPrefs.Save();
    }

    // Registers the scenes (build order: Loading, Game; the tap-tiles prototype by its own name) and loads `first`.
    public static void Start(string first = "Loading")
    {
        // AndroidJavaClass finds the SDK stand-in among the loaded assemblies.
        System.Reflection.Assembly.Load("CloudSdk");
        Engine.Reset();
        SceneManager.AddScene("Loading", LoadingScene.Build);
        SceneManager.AddScene("Game", GameScene.Build);
        SceneManager.AddScene("Tiles", TilesScene.Build);
        SceneManager.LoadScene(first);
        // One frame runs so the first scene has started before the first command arrives.
        Engine.Step();
    }

    // One typed command; the frame it causes runs before it returns.
    public static void Do(string line, TextWriter output)
    {
        // At most three words, and the third keeps the rest of the line, so "type Name two words"
        // puts "two words" into the field.
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "click":
                Button button = Find<Button>(w[1]);
                if (button.enabled && button.interactable) button.onClick.Invoke();
                else output.WriteLine(w[1] + " is not clickable");
                break;
            case "toggle": Toggle t = Find<Toggle>(w[1]); t.isOn = !t.isOn; break;
            case "type": Find<InputField>(w[1]).text = w.Length > 2 ? w[2] : ""; break;
            // Any direction other than "left" counts as right, 50 units either way.
            case "drag": Pointer.Drag(Find<Transform>(w[1]).gameObject, w[2] == "left" ? -50 : 50); break;
            case "press": Input.Press(Key(w[1])); break;
            case "hold":
                // The seconds are parsed before the key goes down, so a bad number throws with no
                // key left held.
                float seconds = float.Parse(w[2]);
                Input.Hold(Key(w[1]), true);
                Engine.Run(seconds);
                Input.Hold(Key(w[1]), false);
                break;
            case "swipe":
                Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
                Engine.Step();
                Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(500, 500), deltaPosition = new Vector2(w[1] == "left" ? -50 : 50, 0) });
                Engine.Step();
                Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(500, 500) });
                break;
            case "wait": Engine.Run(float.Parse(w[1])); return;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "back": GameObject.Find("SDKTool").SendMessage("ExitAndroid"); break;
            case "show": Show(output); return;
            default: output.WriteLine("unknown command: " + line); return;
        }
        // Commands that break out of the switch get one more frame here. Wait, show and unknown
        // commands return without it, so a swipe runs three frames in all.
        Engine.Step();
    }

    static KeyCode Key(string k) => (KeyCode)Enum.Parse(typeof(KeyCode), k.ToUpper());

    // The active object of that name (or PARENT/NAME) holding a T; of several, the one drawn last (on top).
    public static T Find<T>(string name) where T : Component
    {
        // "PARENT/NAME" checks the immediate parent only. A root object's composed name is
        // "/NAME".
        T found = Engine.Active().Where(g => g.name == name || g.transform.parent?.name + "/" + g.name == name).Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
        if (found == null) throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
        return found;
    }

    // The active dialog and tips with the texts on them, coins and fragments.
    static void Show(TextWriter output)
    {
        // Scenes without UIControl print every active Text instead, joined by " | ".
        if (UIControl._instance == null) { output.WriteLine(string.Join(" | ", Engine.Active().SelectMany(g => g.GetComponents<Text>()).Select(t => t.text))); return; }
        foreach (GameObject panel in UIControl._instance.dlgList.Concat(UIControl._instance.tipsList).Where(p => p.activeInHierarchy))
        {
            var texts = panel.GetComponentsInChildren<Text>().Where(t => t.text != "").Select(t => t.name + "=" + t.text);
            output.WriteLine(panel.name + ": " + string.Join(", ", texts));
        }
        output.WriteLine("coins=" + UserData._instance.CoinNum + " fragments=" + UserData._instance.SkinNum);
    }
}
