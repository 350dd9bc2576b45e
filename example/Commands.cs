// The player's touches, typed (a click takes a tenth of a second): wait SECONDS, click OBJECT METHOD [ARGS], hold AXIS VALUE,
// steer DEGREES | steer release, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Splits on spaces, dropping empty entries, and chooses the command by the first word; a blank
    /// line gives null from FirstOrDefault and falls through to the help text. A missing argument
    /// throws IndexOutOfRangeException, which Program's loop catches and prints.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                EngineHost.Run(Number(words[1]));
                break;
            case "click":
                // Words from the fourth onward become the method's arguments, so "click A B 2
                // true" passes two strings for Click to convert.
                Click(words[1], words[2], words.Skip(3).ToArray());
                EngineHost.Run(0.1f);
                break;
            case "hold":
                // The value stays until the next hold on the same axis, because Input.GetAxis
                // reads it from EngineHost.axes; "hold Vertical 1" keeps VehicleUserControl
                // driving forward.
                EngineHost.SetAxis(words[1], Number(words[2]));
                break;
            case "steer":
                SteeringWheel wheel = UnityEngine.Object.FindObjectOfType<SteeringWheel>();
                if (wheel == null)
                {
                    Console.WriteLine("The steering wheel is not on the screen.");
                }
                else if (words[1] == "release")
                {
                    wheel.Release();
                }
                else
                {
                    // Turn marks the wheel as held and clamps the angle to the wheel's maximum
                    // (200 by default), so the wheel keeps that angle until "steer release".
                    wheel.Turn(Number(words[1]));
                }
                break;
            case "show":
                Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
                // Only root objects start a tree; Show indents each level of children by two more
                // spaces.
                foreach (GameObject go in EngineHost.ActiveObjects().Where(go => go.transform.parent == null))
                {
                    Show(go, 1);
                }
                break;
            default:
                Console.WriteLine("Commands: wait SECONDS, click OBJECT METHOD [ARGS], hold AXIS VALUE, steer DEGREES, steer release, show, quit");
                break;
        }
    }

    /// <summary>
    /// Invariant culture keeps the decimal separator a dot on every locale; text that is not a
    /// number throws FormatException.
    /// </summary>
    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // What a button does: the public method of that name on a component of the active object.
    private static void Click(string objectName, string methodName, string[] args)
    {
        // If several active objects share the name, the first one that ActiveObjects yields is
        // used.
        GameObject go = EngineHost.ActiveObjects().FirstOrDefault(active => active.name == objectName);
        if (go == null)
        {
            Console.WriteLine("No active object " + objectName);
            return;
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            // Methods match on public visibility, name and argument count only; components are
            // tried in GetComponents order, and the first match is invoked.
            MethodInfo method = component.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // An exception thrown inside the method arrives wrapped in
                // TargetInvocationException; Program prints its inner message.
                method.Invoke(component, args.Select((arg, i) => Parse(arg, parameters[i].ParameterType)).ToArray());
                return;
            }
        }
        Console.WriteLine("No method " + methodName + " on " + objectName);
    }

    // A number, true/false, an enum name or text; a struct with one field from that field.
    private static object Parse(string text, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        if (type == typeof(string) || type.IsPrimitive)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        object value = Activator.CreateInstance(type);
        FieldInfo field = type.GetFields().Single();
        field.SetValue(value, Parse(text, field.FieldType));
        return value;
    }

    private static void Show(GameObject go, int depth)
    {
        Text text = go.GetComponent<Text>();
        Console.WriteLine(new string(' ', 2 * depth) + go.name + " " + go.transform.position + (text != null ? " \"" + text.text + "\"" : ""));
        foreach (Transform child in go.transform)
        {
            // Inactive children and everything under them are skipped, in the same way that only
            // active roots are listed.
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, depth + 1);
            }
        }
    }
}
