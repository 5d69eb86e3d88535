// The start: does the host's part in Unity's place. It starts the game as the main menu's play
// button would, then runs the commands typed on standard input, one frame after each (README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument picks the level and the second the vehicle, each 0 when absent; a
        // non-number makes int.Parse throw before the loop starts.
        Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 0);
        Scenes.Wait(0.5f);
        // The increment runs Host.Frame after every line, including blank lines and lines that
        // threw, since the catch sits inside the body; the loop ends when standard input closes.
        for (string line; (line = Console.ReadLine()) != null; Host.Frame())
        {
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Only the exception's type name and message are printed, and the next line is
                // read as usual; for example, "wait" with no number gives an
                // IndexOutOfRangeException.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        if (words.Length == 0)
            return;
        if (words[0] == "wait")
        {
            Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "state")
        {
            foreach (FieldInfo field in typeof(GameContants).GetFields().Where(field => !field.IsLiteral))
                Console.WriteLine(field.Name + " = " + Show(field.GetValue(null)));
        }
        else if (words[0] == "print")
        {
            GameObject target = Find(words[1]);
            Console.WriteLine(target.name + ": active " + target.activeSelf + ", position " + target.transform.position
                + ", rotation " + target.transform.localEulerAngles);
            // Only public instance fields are listed, so properties and private fields don't show;
            // Transform is skipped because its position and rotation are printed just above.
            foreach (Component component in target.GetComponents<Component>().Where(component => !(component is Transform)))
                Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", component.GetType()
                    .GetFields(BindingFlags.Public | BindingFlags.Instance).Select(field => field.Name + " = " + Show(field.GetValue(component)))));
        }
        else
        {
            // A tap on a button wired to this method, or a call from the physics engine.
            foreach (Component component in Find(words[0]).GetComponents<Component>())
            {
                // The first component, in the order they were added, that has a method of this
                // name takes the call; if the name is overloaded, GetMethod throws
                // AmbiguousMatchException.
                MethodInfo method = component.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                    continue;
                // The words after the method name fill the parameters in order: too few words
                // throw IndexOutOfRangeException and extra words are ignored.
                object[] values = method.GetParameters().Select((parameter, i) => Value(words[2 + i], parameter.ParameterType)).ToArray();
                // DoNotWrapExceptions lets the method's own exception reach Main's catch with its
                // own type instead of a TargetInvocationException.
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
                return;
            }
            throw new ArgumentException("no method " + words[1] + " on " + words[0]);
        }
    }

    static GameObject Find(string name)
    {
        return Host.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>A number or true/false, or another object's name, handed over as the GameObject or component asked for.</summary>
    static object Value(string text, Type type)
    {
        // Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        GameObject found = Find(text);
        return type == typeof(GameObject) ? found : found.GetComponent(type);
    }

    static string Show(object value)
    {
        if (value == null)
            return "null";
        // Components are tested before UnityEngine.Object, which they also are, because
        // AddComponent sets no name on them, so they are shown by their object's name.
        if (value is Component component)
            return component.gameObject.name;
        if (value is UnityEngine.Object named)
            return named.name;
        // Strings are tested before IEnumerable, or they would print as a list of characters.
        if (value is string)
            return "\"" + value + "\"";
        if (value is IEnumerable list)
            return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
