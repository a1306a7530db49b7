using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It loads scene 0, runs the frame loop at 50 frames a second
/// of game time and takes the player's input as typed commands, one a line, until the input ends.
/// </summary>
public static class Program
{
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        // Must come before Load, which looks up the builder by its index in EngineHost.Scenes.
        Scenes.Register();
        EngineHost.Load(0);
        // A wait of 0 still runs one frame, and the scene 0 loaded report adds a second one. So
        // Awake, Start and the first OnGUI pass have run, and the menu's buttons are printed
        // before any input is read.
        Console.Write(Run("wait 0"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Carries out one command, runs the engine for at least one frame and returns the reports, then
    /// the buttons and labels now on screen.
    /// </summary>
    public static string Run(string line)
    {
        // An empty or blank line gives no words, so the switch sees null and falls through to
        // unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        StringBuilder output = new StringBuilder();
        int frames = 1;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "enter":
                case "exit":
                    GameObject target = Find(words[1]);
                    if (!target.activeSelf) throw new ArgumentException(target.name + " is hidden");
                    EngineHost.Trigger(target, Find(words.Length > 2 ? words[2] : "Player"), words[0] == "enter");
                    break;
                case "click":
                    // Cuts the five letters of click from the raw line instead of using words, so
                    // a button text with spaces inside it stays whole.
                    string text = line.Trim().Substring(5).Trim();
                    if (!EngineHost.Buttons.Contains(text)) return "no button: " + text + "\n";
                    EngineHost.Click(text);
                    // GUI.Button takes the click during the first frame's OnGUI pass. The second
                    // frame lets Update and a fresh OnGUI pass show what the click changed.
                    frames = 2;
                    break;
                case "send":
                    Send(Find(words[1]), words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "set":
                    Set(Find(words[1]), words[2]);
                    break;
                case "move":
                    Find(words[1]).transform.position = Point(words);
                    break;
                case "look":
                    Find(words[1]).transform.LookAt(Point(words));
                    break;
                case "wait":
                    // Rounded to whole frames, with a minimum of one: wait 0.5 gives 25 frames and
                    // wait 0 gives 1.
                    frames = Math.Max(1, (int)Math.Round(Number(words[1]) / FrameTime));
                    break;
                case "show":
                    break;
                default:
                    return "unknown command: " + line + "\n";
            }
            for (int i = 0; i < frames; i++)
            {
                EngineHost.Frame(FrameTime);
            }
            // A scene built at the end of the last frame gets one more frame, so that it has started.
            if (EngineHost.Reports.Any(r => r.StartsWith("scene "))) EngineHost.Frame(FrameTime);
            if (words[0] == "show") output.Append(words.Length > 1 ? Show(Find(words[1])) : ShowScene());
        }
        catch (Exception e)
        {
            // An exception ends the frame loop early, but the reports made so far and the current
            // buttons and labels are still printed below.
            output.AppendLine("can't do '" + line.Trim() + "': " + e.Message);
        }
        // GroupBy keeps the order in which each distinct line first appeared. Three equal sound
        // lines print as one line ending in (x3).
        foreach (IGrouping<string, string> report in EngineHost.Reports.GroupBy(r => r))
        {
            output.AppendLine(report.Count() > 1 ? $"{report.Key} (x{report.Count()})" : report.Key);
        }
        EngineHost.Reports.Clear();
        if (EngineHost.Buttons.Count > 0) output.AppendLine("buttons: " + string.Join(" ", EngineHost.Buttons.Select(b => $"[{b}]")));
        if (EngineHost.Labels.Count > 0) output.AppendLine("labels: " + string.Join(" ", EngineHost.Labels.Select(l => $"\"{l}\"")));
        return output.ToString();
    }

    /// <summary>
    /// Searches every object in the scene, hidden ones included, unlike GameObject.Find, and takes
    /// the first one with that name.
    /// </summary>
    static GameObject Find(string name) =>
        EngineHost.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static Vector3 Point(string[] words) => new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));

    /// <summary>Calls a public method of the object's components, as a UI button or event would.</summary>
    static void Send(GameObject target, string method, object[] arguments)
    {
        bool found = false;
        foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo called = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (called == null) continue;
            // DoNotWrapExceptions lets the game's own exception and message reach Run instead of a
            // TargetInvocationException.
            called.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            found = true;
        }
        if (!found) throw new ArgumentException(target.name + " has no method " + method);
    }

    /// <summary>Moves a menu control, then calls the handler that the scene wires to it.</summary>
    static void Set(GameObject control, string value)
    {
        if (control.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        else if (control.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(value);
        else if (control.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = value switch { "on" => true, "off" => false, _ => throw new FormatException("on or off") };
        else throw new ArgumentException(control.name + " is no menu control");
        // The controls raise no change event, so the handler is looked up by the control's object
        // name and called here. A name missing from Changed throws KeyNotFoundException.
        Scenes.Changed[control.name]();
    }

    static string Show(GameObject shown)
    {
        StringBuilder text = new StringBuilder($"{shown.name}: {(shown.activeSelf ? "shown" : "hidden")}, tag {shown.tag}\n");
        foreach (Component component in shown.GetComponents<Component>())
        {
            text.Append("  " + component.GetType().Name + (component is Behaviour b ? (b.enabled ? " (enabled)" : " (disabled)") : ""));
            BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            foreach (FieldInfo field in component.GetType().GetFields(members))
            {
                text.Append($" {field.Name}={Format(field.GetValue(component))}");
            }
            // Indexers are skipped because GetValue without index arguments would throw for them.
            foreach (PropertyInfo property in component.GetType().GetProperties(members).Where(p => p.GetIndexParameters().Length == 0))
            {
                text.Append($" {property.Name}={Format(property.GetValue(component))}");
            }
            text.AppendLine();
        }
        return text.ToString();
    }

    static string ShowScene() =>
        $"scene {EngineHost.Scene}: {string.Join(", ", EngineHost.Objects.Select(o => o.activeSelf ? o.name : $"({o.name})"))}\n" +
        $"ambient light {RenderSettings.ambientLight}, listener volume {Format(AudioListener.volume)}, quality level {QualitySettings.GetQualityLevel()}\n" +
        $"saved: {string.Join(", ", EngineHost.Prefs.Select(p => $"{p.Key}={p.Value}"))}\n";

    /// <summary>
    /// The string case must come before IEnumerable, because a string is also a sequence of chars
    /// and would otherwise print as a list. Numbers use the invariant culture, so decimals print
    /// with a dot.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "none",
        string text => $"\"{text}\"",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString()
    };
}
