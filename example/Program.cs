// The example plays the engine's part: it builds the kept managers and the title menu, then reads
// commands from standard input, one a line, and runs one frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Options are read first, then Scenes.Start builds the game, and only then are the bundle and
    /// decode options applied. After one frame runs, commands are read until input ends, a line
    /// reads "quit", or Host.QuitRequested is set.
    /// </summary>
    public static void Main(string[] args)
    {
        RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        string bundle = null;
        bool decode = false;
        string data = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        // Options come in name and value pairs, so the loop steps by two. It stops once a name has
        // no value after it, which means a lone trailing word is ignored. An unknown name is
        // skipped together with its value.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                // The platform name is matched without regard to case, so "android" gives
                // RuntimePlatform.Android. A name matching no member throws out of Main, since
                // this loop is outside the try.
                case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true); break;
                case "--bundle": bundle = args[i + 1]; break;
                case "--data": data = args[i + 1]; break;
                case "--decode": decode = bool.Parse(args[i + 1]); break;
            }
        }
        // Scenes.Start adds BundleIdentificator and DebugMode to the managers root it builds, so
        // the two overrides below come after it.
        Scenes.Start(platform, data);
        if (bundle != null)
        {
            // This replaces the default identifier that Scenes gives the manager.
            BundleIdentificator.Instance.bundleIdentifier = bundle;
        }
        DebugMode.Instance.DecodeAlienLanguage = decode;
        Console.WriteLine("Data folder: " + data + ". Type commands, one a line (show, frames N, mouse X Y, press, key NAME, hold NAME, release NAME, Type.Method args, Object/Type.Method args, quit).");
        // One frame runs before any input, so the title menu has already started when the first
        // command runs.
        Host.Frame();
        string line;
        // QuitRequested is checked before each read. A command that asks to quit therefore ends
        // the loop after its frames. ReadLine returning null at the end of input also ends it.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces never make empty arguments. A blank
            // line runs no frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                // Run's result is the number of frames Host.Frame runs. A command that throws runs
                // none, since the exception skips this call.
                Host.Frame(Run(words));
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps what the called method throws in a
                // TargetInvocationException. Unwrapping it reports the game's own exception type
                // and message.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("Error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    /// <summary>Runs one command; returns how many frames follow it.</summary>
    private static int Run(string[] words)
    {
        // Only the fixed words below are matched here; any other first word is read as a
        // reflective call. "frames N" returns N. Input commands return 1, so their input is seen
        // in exactly one frame. "show" returns 0.
        switch (words[0])
        {
            case "frames": return int.Parse(words[1], CultureInfo.InvariantCulture);
            case "mouse": Host.MousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f); return 1;
            // Button 0 is the left mouse button.
            case "press": Host.MouseButtonsDown.Add(0); return 1;
            case "key": Host.KeysUp.Add(Key(words[1])); return 1;
            case "hold": Host.HeldKeys.Add(Key(words[1])); return 1;
            case "release": Host.HeldKeys.Remove(Key(words[1])); return 1;
            case "show": Show(); return 0;
        }
        // "Canvas/PopupOptions.SetMusicVolume 0.5" gives the target "Canvas/PopupOptions", the
        // method "SetMusicVolume", the object "Canvas" and the type "PopupOptions". Without a
        // slash, IndexOf gives -1, so objectName is null and typeName is the whole target. A word
        // with no dot makes Substring throw, and Main reports that.
        int dot = words[0].LastIndexOf('.');
        string target = words[0].Substring(0, dot);
        string methodName = words[0].Substring(dot + 1);
        int slash = target.IndexOf('/');
        string objectName = slash < 0 ? null : target.Substring(0, slash);
        string typeName = target.Substring(slash + 1);
        // With no object name, only active objects are searched. With one, any object of that name
        // is searched, active or not. The first component whose short type name matches wins, in
        // the order Host.Objects gives.
        Component component = Host.Objects()
            .Where(g => objectName == null ? g.activeInHierarchy : g.name == objectName)
            .SelectMany(g => g.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == typeName);
        if (component == null)
        {
            throw new ArgumentException("no " + (objectName == null ? "active " : objectName + "/") + typeName);
        }
        string[] values = words.Skip(1).ToArray();
        // A public instance method qualifies when it has at least as many parameters as given
        // values and all the extra ones have defaults. The fewest parameters win. With Foo(int)
        // and Foo(int, bool = false) and one value, Foo(int) is chosen. Argument types are not
        // compared, so text that will not convert throws in Parse.
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= values.Length && m.GetParameters().Skip(values.Length).All(p => p.HasDefaultValue))
            .OrderBy(m => m.GetParameters().Length)
            .FirstOrDefault();
        if (method == null)
        {
            throw new ArgumentException("no method " + methodName + " with " + values.Length + " arguments on " + typeName);
        }
        ParameterInfo[] parameters = method.GetParameters();
        // Given values are converted to their parameter types, and parameters left over take their
        // declared defaults.
        object[] arguments = parameters.Select((p, i) => i < values.Length ? Parse(values[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(component, arguments);
        if (method.ReturnType != typeof(void))
        {
            // Only non-void results are printed; a null result is shown as "null".
            Console.WriteLine("-> " + (result ?? "null"));
        }
        return 1;
    }

    /// <summary>
    /// Text is turned into the parameter type, tested in this order: event data, component,
    /// Vector2, enum, then Convert.ChangeType with the invariant culture.
    /// </summary>
    private static object Parse(string value, Type type)
    {
        if (typeof(BaseEventData).IsAssignableFrom(type))
        {
            // Any event-data parameter gets a fresh PointerEventData. Its button is Right for
            // "right" and Left for every other word.
            return new PointerEventData { button = value == "right" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // The first object of that name that has the component supplies it. If none has it,
            // null is passed as the argument.
            return Host.Objects().Where(g => g.name == value).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }
        if (type == typeof(Vector2))
        {
            // "3.5,2" gives (3.5, 2). Text without a comma throws IndexOutOfRangeException.
            return new Vector2(Number(value.Split(',')[0]), Number(value.Split(',')[1]));
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, value, true);
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    private static float Number(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

    private static KeyCode Key(string value) { return (KeyCode)Enum.Parse(typeof(KeyCode), value, true); }

    /// <summary>Each active object's path with the state of its text, image, button, slider, animator and audio source, the ship's gauges and dragging in the game scene, then what GUI.Label and Debug.DrawLine drew.</summary>
    private static void Show()
    {
        foreach (GameObject g in Host.Objects().Where(g => g.activeInHierarchy))
        {
            var parts = new List<string>();
            Text text = g.GetComponent<Text>();
            // Colour and font size appear only when they differ from white and 14, which keeps
            // most lines short.
            if (text != null) parts.Add("text \"" + text.text + "\"" + (text.color == Color.white ? "" : " " + text.color) + (text.fontSize == 14 ? "" : " size " + text.fontSize));
            Image image = g.GetComponent<Image>();
            if (image != null) parts.Add("image " + (image.sprite == null ? "none" : image.sprite.name) + (image.color == Color.white ? "" : " " + image.color));
            Button button = g.GetComponent<Button>();
            if (button != null) parts.Add(button.interactable ? "button" : "button not interactable");
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) parts.Add("slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            Animator animator = g.GetComponent<Animator>();
            if (animator != null) parts.Add("animator " + animator);
            // Each disabled Behaviour on the object is listed by its type name.
            parts.AddRange(g.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name + " disabled"));
            Renderer renderer = g.GetComponent<Renderer>();
            if (renderer != null) parts.Add("sorting layer " + renderer.sortingLayerName);
            AudioSource audio = g.GetComponent<AudioSource>();
            if (audio != null) parts.Add("audio " + audio);
            string path = g.name;
            // Parent names are prepended one by one, giving paths such as "Canvas/PC/Continue".
            // These tell apart objects that share a name.
            for (Transform t = g.transform.parent; t != null; t = t.parent)
            {
                path = t.gameObject.name + "/" + path;
            }
            Console.WriteLine(path + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
        }
        // The ship line is printed only when SpaceShipView.Instance is set; GameScene builds the
        // SpaceShipView.
        if (SpaceShipView.Instance != null)
        {
            Player player = GameplayManager.Instance.Player;
            Console.WriteLine("Ship: fuel " + player.Fuel + ", oxygen " + player.Oxygen + ", hull " + player.Hull + ", dragging " + (SpaceShipView.Instance.CanMoveResourceItem ? "on" : "off"));
        }
        foreach (string label in Host.Labels)
        {
            Console.WriteLine("GUI label: " + label);
        }
        foreach (Vector3[] line in Host.Lines)
        {
            Console.WriteLine("Line " + line[0] + " to " + line[1]);
        }
    }
}
