/*
 * Main calls Start once, which fills the scene list and builds MenuScene, and then hands each
 * input line to Run. Run picks a command by its first word. A wait runs Engine frames at a fixed
 * 60 steps a second. A click calls a component method through reflection, touch and leave send
 * trigger contacts, move and stop drive a joystick, and show prints the live hierarchy. A command
 * that throws only prints its exception, so later lines still run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads MenuScene, then runs one typed command a line (wait,
/// click, touch, leave, move, stop, show) until standard input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Start has to run before any command, because LoadScene("MenuScene") looks its name up in
        // the list that Scenes.Register fills.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The message carries the exception's own type name. Click invokes with
            // DoNotWrapExceptions, so a game method's exception arrives here unwrapped.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // name is set only when the line has exactly two words, so "touch A B" falls through to
        // "unknown command".
        string command = words.Length > 0 ? words[0] : "", name = words.Length == 2 ? words[1] : null;
        // The invariant culture makes "0.5" parse on any locale. A bare "wait" gives a null name,
        // TryParse fails, and the line ends as an unknown command.
        if (command == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The frame count is the seconds times 60, rounded. For example, "wait 0.5" runs 30
            // frames of 1/60 s, and "wait 0.01" still runs one frame because 0.6 rounds to 1.
            for (int frame = 0; frame < Math.Round(seconds * 60); frame++) Engine.Frame(1 / 60f);
        }
        else if (command == "click" && (words.Length == 2 || words.Length == 3))
        {
            Click(words[1], words.Length == 3 ? words[2] : null);
        }
        else if ((command == "touch" || command == "leave") && name != null)
        {
            // The player is the first active object tagged Player. If there is none, player is
            // null and Contact returns false, so this prints "can't touch".
            var player = Engine.objects.FirstOrDefault(o => o.tag == "Player" && o.activeInHierarchy);
            if (!Engine.Contact(player, GameObject.Find(name), command == "touch")) Console.WriteLine("can't touch " + name);
        }
        else if ((command == "move" || command == "stop") && name != null)
        {
            // GameObject.Find sees only active objects, so an inactive joystick also gives "no
            // joystick".
            var joystick = GameObject.Find(name)?.GetComponent<EasyJoystick>();
            if (joystick == null) Console.WriteLine("no joystick " + name);
            else if (command == "move") joystick.Hold();
            else joystick.LetGo();
        }
        else if (line.Trim() == "show")
        {
            // The whole trimmed line is compared, so "show" with extra words is reported as
            // unknown.
            Show();
        }
        else if (command != "")
        {
            // Blank or all-space lines leave command empty and print nothing.
            Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>Calls a public method of the live component of a type, with an int when given, as a UI button does.</summary>
    static void Click(string target, string number)
    {
        // A target has the form "Type.Method", for example "GameUI.Pause". Any other number of
        // dots leaves type null.
        var parts = target.Split('.');
        var type = parts.Length == 2 ? typeof(GameUI).Assembly.GetType(parts[0]) : null;
        // Only public instance methods are found. An overloaded name makes GetMethod throw, and
        // Main prints that.
        var method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        var parameters = method?.GetParameters();
        // argument stays 0 and goes unused when no number is given.
        int argument = 0;
        // Each check runs in turn. The method must take no parameters when there is no number, and
        // exactly one int that parses when there is one. The first component of the type on any
        // object still in Engine.objects receives the call, whether or not that object is active.
        if (type == null)
            Console.WriteLine("unknown type: " + target);
        else if (method == null || !(number == null ? parameters.Length == 0
                     : parameters.Length == 1 && parameters[0].ParameterType == typeof(int) && int.TryParse(number, out argument)))
            Console.WriteLine("unknown method: " + target + (number == null ? "" : " " + number));
        else if (!(Engine.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType) is Component component))
            Console.WriteLine("no live " + parts[0]);
        else
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, number == null ? null : new object[] { argument }, null);
    }

    static void Show()
    {
        // timeScale goes through Number, so 1 prints as "1" and 0.5 as "0.5".
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " timeScale " + Number(Time.timeScale));
        // The objects come in Engine.objects order, which is the order they were created, and only
        // active ones are shown.
        foreach (var shown in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var line = Path(shown);
            var text = shown.GetComponent<Text>();
            var slider = shown.GetComponent<Slider>();
            var animation = shown.GetComponent<Animation>();
            var scale = shown.transform.localScale;
            if (text != null && text.text != null) line += " \"" + text.text + "\"";
            if (slider != null) line += " " + Number(slider.value) + "/" + Number(slider.maxValue);
            if (animation != null && animation.clip != null) line += " clip " + animation.clip;
            // Scale is appended only when it differs from the default 1,1,1.
            if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale " + Number(scale.x) + "," + Number(scale.y) + "," + Number(scale.z);
            Console.WriteLine(line);
        }
    }

    static string Path(GameObject shown)
    {
        var parent = shown.transform.parent;
        // The cast to object skips the overloaded == that treats destroyed objects as null. The
        // recursion climbs to the root, giving paths such as "Canvas/QuestWindow/QuestTitle".
        return (object)parent == null ? shown.name : Path(parent.gameObject) + "/" + shown.name;
    }

    static string Number(float value)
    {
        // At most three decimals are kept and trailing zeros dropped. For example, 100 gives
        // "100", 0.5 gives "0.5" and 1/3 gives "0.333".
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
