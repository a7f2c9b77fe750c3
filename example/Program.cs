/*
 * Runs a text console over a Unity-like engine: Main registers the scenes, loads one, then passes
 * each input line to Host.Run until input ends or a line reads "quit". Run splits the line into
 * words and dispatches on the first word, to EngineHost for time, frames, triggers and quitting,
 * to Input for keys and the mouse, or to Click and Show for a named object. Click refuses hidden
 * objects and clicks that Scenes.Refused reports. It then calls a matching public method on one of
 * the object's scripts, and otherwise presses a GUI button that a script drew. Missing words, bad
 * numbers and unknown names come back as message text, not as a crash.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does Unity's part for the scripts. It loads a scene and passes on a player's commands.
/// </summary>
public static class Host
{
    /// <summary>Runs one command and returns what it shows.</summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, so "click  A  B" still yields three words. words[0] is always
        // the command.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    // A missing seconds word throws IndexOutOfRangeException, and text that is not
                    // a number throws FormatException; both are returned as messages by the catch
                    // below. The invariant culture means "0.5" parses the same on every machine.
                    EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "click":
                    // Words after the method are rejoined with single spaces into one argument:
                    // "click CoinStore InAppClicked get500coins" passes "get500coins". With only
                    // three words the argument is null, which selects a method with no parameters.
                    return Click(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
                case "key":
                    Input.Press(words[1]);
                    // One frame is advanced so scripts see the key during a frame.
                    EngineHost.Frame();
                    return "";
                case "enter":
                    // Both names must resolve; Find throws for either unknown name before Enter
                    // runs.
                    EngineHost.Enter(Find(words[1]), Find(words[2]));
                    EngineHost.Frame();
                    return "";
                case "mouse":
                    // No frame is advanced here, so the new position is first seen by the next
                    // command that advances one.
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    return "";
                case "show":
                    return Show(Find(words[1]));
                case "quit":
                    EngineHost.Quit();
                    return "";
            }
            // Reached only when no case matched, because every case returns.
            return "unknown command: " + words[0] + "\n";
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // Only these three exception kinds become output; any other kind leaves Run and ends
            // the loop in Main.
            return e.Message + "\n";
        }
    }

    static GameObject Find(string name)
    {
        // Turning a missing object into ArgumentException lets Run report "no object NAME" instead
        // of failing later on null.
        GameObject found = EngineHost.Find(name);
        if (found == null) throw new ArgumentException("no object " + name);
        return found;
    }

    /// <summary>What a UI button or slider does: calls that public method on the object's script, refused
    /// while the buttons that make it are hidden or not interactable. A method that no script has is taken
    /// as the text of a GUI button the object's script draws.</summary>
    static string Click(GameObject target, string method, string arg)
    {
        // activeInHierarchy is false when the object or any parent is inactive, so a button inside
        // a closed dialogue is refused here.
        if (!target.activeInHierarchy) return target.name + " is not shown\n";
        // Any name that IGSSInAppPurchases declares is refused as a click, whatever the target
        // object.
        if (typeof(IGSSInAppPurchases).GetMethod(method) != null) return method + " is the billing service's answer, not a button\n";
        // The full click is tried first, then the click without its argument. With a null argument
        // the first key ends in a trailing space ("RobotSelection SelectClicked "), which matches
        // no registered click, so the second lookup decides.
        string refused = Scenes.Refused(target.name + " " + method + " " + arg) ?? Scenes.Refused(target.name + " " + method);
        if (refused != null) return refused + "\n";
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            // Parameter count selects the overload: no parameters when there is no argument,
            // exactly one when there is. Scripts are tried in component order, and the first match
            // wins.
            if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
            // The argument text is converted to the parameter's type, so "False" becomes a bool
            // for ArrowClicked. Text that cannot be parsed throws FormatException, which Run
            // reports.
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // An exception inside the called method is printed, and the click still counts: a
            // frame advances and an empty result is returned.
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception in " + method + ": " + e.InnerException.Message); }
            EngineHost.Frame();
            return "";
        }
        // Second pass, taken only when no script has a matching method: the click is treated as
        // pressing a GUI button whose label appears bracketed among what the script drew.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            if (GUILayout.Drawn(script).Contains("[" + method + "]"))
            {
                GUILayout.Press(method);
                EngineHost.Frame();
                return "";
            }
        // Reached when neither pass matched; the message shows "(arg)" when an argument was given.
        throw new ArgumentException("no public method " + method + (arg == null ? "()" : "(arg)") + " on " + target.name);
    }

    static string Show(GameObject o)
    {
        var text = new StringBuilder();
        // Three states are told apart: active in the hierarchy, active itself but under an
        // inactive parent, or inactive itself.
        text.AppendLine(o.name + (o.activeInHierarchy ? " active" : o.activeSelf ? " active, under an inactive parent" : " inactive") + " at " + o.transform.position + ", rotation " + o.transform.eulerAngles);
        for (int i = 0; i < o.transform.childCount; i++)
        {
            GameObject child = o.transform.GetChild(i).gameObject;
            // Only direct children are listed, each with its index, which is the order in which
            // Scenes created them.
            text.AppendLine("  child " + i + ": " + child.name + (child.activeSelf ? "" : " (inactive)"));
        }
        foreach (Component c in o.GetComponents<Component>())
        {
            // The first matching type wins, so the MonoBehaviour case comes last and covers only
            // scripts not matched by an earlier type.
            string state =
                c is Text t ? "text \"" + t.text + "\"" :
                c is Image image ? "fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + ", alpha " + image.color.a.ToString("F2", CultureInfo.InvariantCulture) :
                c is Button b ? (b.interactable ? "interactable" : "not interactable") :
                c is AudioSource a ? (a.isPlaying ? "playing" : "silent") + ", volume " + a.volume.ToString("F2", CultureInfo.InvariantCulture) + (a.oneShots > 0 ? ", " + a.oneShots + " shots" : "") :
                c is Animation anim ? (anim.isPlaying ? "playing " + anim.playing : "stopped") :
                c is Renderer r ? (r.enabled ? "shown" : "hidden") :
                c is ParticleSystem p ? (p.emission.enabled ? "emitting" : "not emitting") :
                c is MonoBehaviour script ? (script.enabled ? "" : "disabled ") + string.Join(" ", GUILayout.Drawn(script)) :
                null;
            // A component of none of the listed types, such as a BoxCollider or Rigidbody, yields
            // null and is left out.
            if (state != null) text.AppendLine("  " + c.GetType().Name + ": " + state);
        }
        return text.ToString();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // Scenes must be registered before LoadScene can resolve a scene name.
        Scenes.Register();
        // PlayerPrefs values are kept in this file, relative to the working directory.
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
        // The first command-line argument picks the start scene; otherwise it is "Splash".
        EngineHost.LoadScene(args.Length > 0 ? args[0] : "Splash");
        string line;
        // The loop stops at end of input or on a line that is "quit" once trimmed; that line is
        // not passed to Run inside the loop.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Host.Run(line));
        // Calls EngineHost.Quit on both ways out of the loop; the empty result is not printed.
        Host.Run("quit");
    }
}
