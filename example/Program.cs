// The game's start on this machine: plays the engine's part. It builds the scenes in code (Scenes.cs), runs
// frames and turns typed lines into a player's taps and button presses.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Every command that advances time steps in these fixed thirtieths of a second, so a wait
    /// always covers whole frames.
    /// </summary>
    public const float Frame = 1f / 30f;

    /// <summary>
    /// The optional first argument names the save file. Each line read from standard input is run
    /// as one command until input ends, and then the host quits.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
        Host.Quit();
    }

    /// <summary>Fresh engine, the scenes registered, the save file named and the main menu loaded.</summary>
    public static void Start(string saveFile)
    {
        Host.Reset();
        Scenes.Register();
        Host.PrefsFile = saveFile;
        Application.LoadLevel("MainMenu");
        Host.Step(Frame);
        Host.Step(Frame);
    }

    public static void Execute(string line)
    {
        // The split makes at most four words, so a send argument keeps its inner spaces: "send
        // Hero Say hello world" gives w[3] = "hello world".
        string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Console.WriteLine("> " + line.Trim());
        // For show, everything after "show " is the name, so names with spaces work, and
        // Host.Named is used. Every other command looks the name up with GameObject.Find, which
        // finds active objects only; hence the word "active" in the message.
        GameObject g = w.Length > 1 ? (w[0] == "show" ? Host.Named(line.Trim().Substring(5)) : GameObject.Find(w[1])) : null;
        // Only tap, send and show need an object. For wait and load, w[1] is a number or a scene
        // name, so a failed lookup there is not an error.
        if (w.Length > 1 && g == null && (w[0] == "tap" || w[0] == "send" || w[0] == "show"))
        {
            Console.WriteLine("no " + (w[0] == "show" ? "" : "active ") + "object named " + w[1]);
            return;
        }
        switch (w[0])
        {
            case "wait":
                // The 1e-4 margin absorbs float drift. For "wait 1", thirty additions of 1/30 can
                // leave t just under 1, and without the margin a thirty-first frame would run.
                // "wait 0" runs no frame.
                for (float t = 0f; t < float.Parse(w[1], CultureInfo.InvariantCulture) - 1e-4f; t += Frame) Host.Step(Frame);
                break;
            case "tap":
                // The frame after the tap lets scripts that read touches in Update, such as
                // PlayerCharacter, see it.
                Host.Tap(Host.ScreenPoint(g));
                Host.Step(Frame);
                break;
            case "send":
                g.SendMessage(w[2], w.Length > 3 ? Parse(w[3]) : null);
                break;
            case "load":
                Application.LoadLevel(w[1]);
                Host.Step(Frame);
                Host.Step(Frame);
                break;
            case "pause":
            case "resume":
                Host.Pause(w[0] == "pause");
                break;
            case "show":
                Show(g);
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, tap NAME, send NAME METHOD [ARG], load SCENE, pause, resume, show NAME");
                break;
        }
    }

    /// <summary>
    /// Tries int, then float, then bool, and otherwise keeps the string. "3" gives int 3, "2.5"
    /// gives a float, "true" gives a bool and "abc" stays text. Int comes first because "3" would
    /// also parse as a float.
    /// </summary>
    static object Parse(string s)
    {
        int i; float f; bool b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(s, out b)) return b;
        return s;
    }

    /// <summary>The object's active state and the public fields and properties of its components.</summary>
    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + " active=" + g.activeSelf + " position=" + g.transform.position + " rotation=" + g.transform.eulerAngles);
        // Transform is skipped because position and rotation are already printed on the first
        // line.
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType.Namespace != "UnityEngine" || m.DeclaringType == c.GetType())
                .Where(m => m is FieldInfo || (m is PropertyInfo && ((PropertyInfo)m).CanRead && ((PropertyInfo)m).GetIndexParameters().Length == 0));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members.Select(m => m.Name + "=" + Text(c, m))));
        }
    }

    static string Text(Component c, MemberInfo m)
    {
        object v;
        // A getter that throws is shown as "?" so the rest of the line still prints.
        try { v = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c); }
        catch (Exception) { return "?"; }
        // Casting to UnityEngine.Object uses Unity's bool test, so null and destroyed objects both
        // print "null" and live ones print their name.
        if (v is UnityEngine.Object || v == null) return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
        // Floats keep at most two decimals: 0.333 prints "0.33" and 2 prints "2".
        if (v is float) return ((float)v).ToString("0.##", CultureInfo.InvariantCulture);
        // Strings are handled before IEnumerable, because a string would otherwise print as a
        // bracketed list of characters.
        if (v is string) return "\"" + v + "\"";
        // Arrays and lists print in brackets, space-separated, with Unity elements shown by name
        // or "null".
        if (v is IEnumerable) return "[" + string.Join(" ", ((IEnumerable)v).Cast<object>().Select(o => o is UnityEngine.Object ? ((UnityEngine.Object)o ? ((UnityEngine.Object)o).name : "null") : o)) + "]";
        return v.ToString();
    }
}
