// The example: plays the engine's host part. It builds the scenes (Scenes.cs), loads the first
// one, runs frames and reads commands from standard input, one a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length in seconds of each frame step: every command that changes state runs one frame of
    /// this length, and "wait" runs frames of it until the asked time has passed.
    /// </summary>
    const float FrameTime = 0.02f;

    public static int Main(string[] args)
    {
        // This is set before any scene is built, because BuildGame reads it when the Game scene is
        // loaded.
        Scenes.EditorTest = args.Contains("--editor-test");
        Scenes.Register();
        EngineHost.LoadScene("Start");
        // One frame runs before the first report, so errors logged while the first scene starts
        // are printed at once.
        EngineHost.Frame(FrameTime);
        Report();
        string line;
        // Input is read until it ends (ReadLine gives null), which ends the program with 0.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                // RemoveEmptyEntries drops repeated spaces, so "tap  A  B" gives three words; the
                // trimmed line is not empty, so there is always a first word. Run returns false
                // only for "quit".
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    return 0;
            }
            catch (Exception e)
            {
                // Any failure, such as an unknown command, a missing word, a bad number or a
                // failing script method, prints its message and input goes on. The frame for that
                // command may then not have run.
                Console.WriteLine("  ! " + e.Message);
            }
            Report();
            // Checked after every command, failed ones included.
            if (EngineHost.QuitRequested)
            {
                Console.WriteLine("The app quit.");
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Words are taken by position, so a command with too few words throws
    /// IndexOutOfRangeException, which Main catches and prints.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "load":
                EngineHost.LoadScene(words[1]);
                EngineHost.Frame(FrameTime);
                break;
            case "tap":
                // The fourth word, when given, is the argument for the tapped method.
                Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
                EngineHost.Frame(FrameTime);
                break;
            case "press":
                // The key is given by its KeyCode name, for example "press Space".
                EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
                EngineHost.Frame(FrameTime);
                break;
            case "release":
                EngineHost.Release(Enum.Parse<KeyCode>(words[1]));
                EngineHost.Frame(FrameTime);
                break;
            case "wait":
                // The invariant culture makes "1.5" mean one and a half seconds under any system
                // locale.
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameTime);
                break;
            case "enter":
            case "stay":
            case "exit":
                // Every active object named by the second word meets every one named by the third.
                // The event name is the command with its first letter upper-cased, so "stay"
                // becomes "Stay". Named throws before any event is sent when either name has no
                // match.
                foreach (GameObject a in Named(words[1]))
                    foreach (GameObject b in Named(words[2]))
                        EngineHost.Trigger(a, b, char.ToUpper(words[0][0]) + words[0].Substring(1));
                EngineHost.Frame(FrameTime);
                break;
            case "pause":
            case "resume":
                // "pause" passes true and "resume" passes false.
                EngineHost.ApplicationPause(words[0] == "pause");
                EngineHost.Frame(FrameTime);
                break;
            // "device" and "show" run no frame. A device value takes effect when a script next
            // reads it.
            case "device":
                Device(words[1], words[2]);
                break;
            case "show":
                Show();
                break;
            case "quit":
                // Main returns at once, with no final report.
                return false;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        return true;
    }

    /// <summary>
    /// Every active object with the name is returned, so several objects with the same name all
    /// take part in a trigger command.
    /// </summary>
    static List<GameObject> Named(string name)
    {
        // A space in an object's name is written as "_".
        List<GameObject> found = EngineHost.Objects.FindAll(go => go.name == name.Replace('_', ' ') && go.activeInHierarchy);
        if (found.Count == 0)
            throw new ArgumentException("no active object named " + name);
        return found;
    }

    // As a button's click does: the public method of a component on the named object, with the
    // button's argument, if any.
    static void Tap(string objectName, string target, string argument)
    {
        string[] parts = target.Split('.');
        // The target is written as "Type.Method", for example "GuiManager.OpenPause". Only the
        // first object with the name is searched, and the first component whose short type name
        // matches is used. A target without a dot throws when parts[1] is read.
        Component component = Named(objectName)[0].GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null)
            throw new ArgumentException(objectName + " has no " + parts[0]);
        // A method matches when it is public, has the name, and takes no parameter without an
        // argument or exactly one with an argument. When no method matches, First throws
        // InvalidOperationException.
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        // The argument is converted to the parameter's type with the invariant culture, so "2"
        // becomes an int 2 and "0.5" a float 0.5.
        object[] values = argument == null ? new object[0]
            : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(component, values);
    }

    static void Device(string what, string value)
    {
        // Each figure replaces one value that EngineHost reports to the scripts; any other name
        // throws.
        if (what == "platform")
            EngineHost.platform = Enum.Parse<RuntimePlatform>(value);
        else if (what == "language")
            EngineHost.systemLanguage = Enum.Parse<SystemLanguage>(value);
        else if (what == "memory")
            EngineHost.systemMemorySize = int.Parse(value);
        else if (what == "cores")
            EngineHost.processorCount = int.Parse(value);
        else if (what == "graphics")
            EngineHost.graphicsMemorySize = int.Parse(value);
        else
            throw new ArgumentException("unknown device figure: " + what);
    }

    /// <summary>
    /// Number of EngineHost.Errors entries already printed. It is kept across commands, so each
    /// error is printed once.
    /// </summary>
    static int errorsShown;

    static void Report()
    {
        // Only the errors added since the last report are printed.
        for (; errorsShown < EngineHost.Errors.Count; errorsShown++)
            Console.WriteLine("  ! " + EngineHost.Errors[errorsShown]);
        // If the list has become shorter than the count, the count drops to its length, and errors
        // added after that are printed from there.
        if (EngineHost.Errors.Count < errorsShown)
            errorsShown = EngineHost.Errors.Count;
    }

    // The screen: the scene, the active panels with their texts, the HUD and the world's state.
    static void Show()
    {
        // Time is printed with one decimal; "(stopped)" marks a time scale of 0.
        Console.WriteLine("  scene " + EngineHost.CurrentScene + ", time " + Time.time.ToString("F1", CultureInfo.InvariantCulture)
            + (Time.timeScale == 0 ? " (stopped)" : ""));
        // Only active root objects are looked at. For the UI roots below, only their direct,
        // active children are printed as panels.
        foreach (GameObject root in EngineHost.Objects.Where(go => go.transform.parent == null && go.activeInHierarchy))
        {
            bool ui = root.name == "Canvas" || root.name.StartsWith("UI Root") || root.name == "Menu" || root.name == "Loader";
            foreach (Transform panel in ui ? (System.Collections.IEnumerable)root.transform : new Transform[0])
                if (panel.gameObject.activeInHierarchy)
                    ShowTexts(panel.gameObject);
            // LblTime is a root label rather than a panel, so it is printed by itself.
            if (root.name == "LblTime")
                ShowTexts(root);
        }
        GameObject dog = GameObject.Find("Dog");
        // Only the Yard scene has a Dog, and that line also needs "Yard rider" and a main camera.
        if (dog != null)
            Console.WriteLine("  yard: dog speed " + dog.GetComponent<Animator>().GetFloat("Speed") + " at " + dog.transform.position
                + ", rider at " + GameObject.Find("Yard rider").transform.position + ", camera at " + Camera.main.transform.position);
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        // The rest needs an enabled GameManager. In the Yard scene it is disabled, so output stops
        // after the yard line.
        if (manager == null || !manager.GetComponent<GameManager>().enabled)
            return;
        GameManager game = manager.GetComponent<GameManager>();
        PanelUst hud = manager.GetComponent<GuiManager>()._PanelUst;
        Image sign = manager.GetComponent<GuiManager>()._PanelControls.imgYon;
        // Fatigue is printed without decimals. The direction sign is printed only while its
        // image's object is active.
        Console.WriteLine("  hud: time " + hud.time.text + ", cargo " + hud.txtCargoCount.text + ", fatigue " + hud.SliderYorgunluk.value.ToString("F0", CultureInfo.InvariantCulture)
            + (sign.gameObject.activeInHierarchy ? ", sign " + sign.sprite.name : ""));
        if (game.selectedHorse != null)
            Console.WriteLine("  horse " + game.selectedHorse.name + " at " + game.selectedHorse.transform.position
                + ", power " + game.selectedHorse.GetComponent<Horse>().Power.ToString("F1", CultureInfo.InvariantCulture));
        // The sounds are the camera's audio sources that are playing; a source without a clip
        // shows as "?".
        AudioSource[] audio = Camera.main.GetComponents<AudioSource>();
        Console.WriteLine("  sounds: " + string.Join(", ", audio.Where(a => a.isPlaying).Select(a => a.clip == null ? "?" : a.clip.name)));
        // The lamp state is read from the one object that GameObject.Find returns for "Point
        // light".
        Console.WriteLine("  lamps " + (GameObject.Find("Point light").light.enabled ? "on" : "off")
            + ", quality " + QualitySettings.GetQualityLevel() + ", camera at " + Camera.main.transform.position);
        GameObject cow = GameObject.Find("Cow");
        Console.WriteLine("  world: cow " + cow.animation.playing + " at " + cow.transform.position + ", wheel at " + GameObject.Find("Wheel").transform.position);
        // A test quad of four vertices is built, two at height 0 and two at height 20, and the
        // Gradient effect is run on it. Its first vertex gives the bottom colour and its third the
        // top.
        Gradient gradient = GameObject.Find("Title").GetComponent<Gradient>();
        List<UIVertex> quad = new List<UIVertex>();
        foreach (float y in new[] { 0f, 0f, 20f, 20f })
            quad.Add(new UIVertex { position = new Vector3(0, y, 0) });
        gradient.ModifyVertices(quad);
        Console.WriteLine("  title colours bottom " + quad[0].color + ", top " + quad[2].color);
    }

    /// <summary>
    /// Prints one line: the panel's name in brackets, then "name=text" pairs joined by " | ". Texts
    /// that are disabled or empty are left out.
    /// </summary>
    static void ShowTexts(GameObject panel)
    {
        List<string> texts = new List<string>();
        foreach (Text t in panel.GetComponentsInChildren<Text>())
            if (t.enabled && t.text.Length > 0)
                texts.Add(t.name + "=" + t.text);
        // A UILabel is named after its parent when it has one. For example, the "Label" under
        // "btnResume" prints as "btnResume=…".
        foreach (UILabel l in panel.GetComponentsInChildren<UILabel>())
            if (!string.IsNullOrEmpty(l.text))
                texts.Add(l.transform.parent != null ? l.transform.parent.name + "=" + l.text : l.name + "=" + l.text);
        Console.WriteLine("  [" + panel.name + "] " + string.Join(" | ", texts));
    }
}
