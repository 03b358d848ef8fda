using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds scene 0 and the prefabs (Scene), loads the first scene and plays it from standard input:
/// step SECONDS | key NAME down|up | click COMPONENT[.FIELD].METHOD [ARG] | type COMPONENT.FIELD TEXT | gui TEXT | screen | quit.
/// With no input it runs 3 seconds and exits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Boot();

        bool any = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            any = true;
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                return;
        }
        if (!any)
            Run(new[] { "step", "3" });
        Application.Quit();
    }

    static bool Run(string[] cmd)
    {
        try
        {
            switch (cmd[0])
            {
                case "step":
                    Road.Step(float.Parse(cmd[1], CultureInfo.InvariantCulture));
                    Console.WriteLine(Status());
                    break;
                case "key":
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1], true), cmd[2] == "down");
                    break;
                case "click":
                    Click(cmd[1], cmd.Length > 2 ? string.Join(" ", cmd.Skip(2)) : null);
                    break;
                case "type":
                    TypeText(cmd[1], string.Join(" ", cmd.Skip(2)));
                    break;
                case "gui":
                    GUI.Press = string.Join(" ", cmd.Skip(1));
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    Console.WriteLine("commands: step SECONDS | key NAME down|up | click COMPONENT[.FIELD].METHOD [ARG] | type COMPONENT.FIELD TEXT | gui TEXT | screen | quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return true;
    }

    /// <summary>
    /// A button's persistent onClick listener: the public method on the live component of that type
    /// (TAG:COMPONENT.METHOD: on the live object with that tag, where several objects hold that component), or on the
    /// object that its fields lead to (COMPONENT.FIELD.METHOD). An ARG for a component parameter names the live object.
    /// </summary>
    public static void Click(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        object on = Find(target.Substring(0, Math.Max(dot, 0)));
        if (on == null)
            return;
        string methodName = target.Substring(dot + 1);
        MethodInfo method = on.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("no public " + on.GetType().Name + "." + methodName + (arg == null ? "()" : "(ARG)"));
            return;
        }
        object[] values = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        if (values.Contains(null))
        {
            Console.WriteLine("no live " + method.GetParameters()[0].ParameterType.Name + " named " + arg);
            return;
        }
        try
        {
            method.Invoke(on, values);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>
    /// The device keyboard: sets the text of the InputField that COMPONENT.FIELD leads to.
    /// </summary>
    static void TypeText(string target, string text)
    {
        object at = Find(target);
        if (at is InputField field)
            field.text = text;
        else if (at != null)
            Console.WriteLine(target + " is no InputField");
    }

    /// <summary>
    /// The live component (TAG:COMPONENT: on the object with that tag), then each .FIELD of it in turn; null with a
    /// short message when one is missing.
    /// </summary>
    static object Find(string path)
    {
        int colon = path.IndexOf(':');
        string tag = colon < 0 ? null : path.Substring(0, colon);
        string[] names = path.Substring(colon + 1).Split('.');
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]);
        object at = type == null ? null : tag == null ? UnityEngine.Object.FindObjectOfType(type) as Component
            : GameObject.FindGameObjectWithTag(tag)?.GetComponent(type);
        if (at == null)
        {
            Console.WriteLine("no live " + path.Split('.')[0]);
            return null;
        }
        foreach (string name in names.Skip(1))
        {
            FieldInfo field = at.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (field == null)
            {
                Console.WriteLine("no field " + at.GetType().Name + "." + name);
                return null;
            }
            at = field.GetValue(at);
            if (at == null || at is UnityEngine.Object o && !o)
            {
                Console.WriteLine(name + " is empty");
                return null;
            }
        }
        return at;
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, arg, true);
        if (typeof(Component).IsAssignableFrom(type))
            return UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && c.name == arg);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What the screen shows: each active UI Text (GUIText, InputField) as OBJECT-PATH: text, then what OnGUI drew last frame.
    /// </summary>
    static void PrintScreen()
    {
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string text = c is Text t && t.enabled ? t.text : c is GUIText g && g.enabled ? g.text : c is InputField f ? f.text : null;
            if (string.IsNullOrEmpty(text))
                continue;
            string path = c.name;
            for (Transform p = c.transform.parent; p != null; p = p.parent)
                path = p.name + "/" + path;
            Console.WriteLine(path + ": " + text.Replace("\n", " / "));
        }
        foreach (string drawn in GUI.Drawn)
            Console.WriteLine("GUI: " + drawn.Replace("\n", " / "));
    }

    /// <summary>
    /// One line after each step: UI state, and the car's position, speed and health when a car exists.
    /// </summary>
    public static string Status()
    {
        string s = string.Format(CultureInfo.InvariantCulture, "[t={0:0.00}] ui={1} dead={2} paused={3}",
            Time.time, GameManager.currentUIState, GameManager.IsDead, GameManager.IsPaused);
        Car car = UnityEngine.Object.FindObjectOfType<Car>();
        if (car != null)
        {
            Rigidbody2D body = car.GetComponent<Rigidbody2D>();
            s += string.Format(CultureInfo.InvariantCulture, " car={0} pos=({1:0.00},{2:0.00}) vel=({3:0.00},{4:0.00}) dir={5} health={6} meters={7:0.0}",
                car.transform.root.name, car.transform.position.x, car.transform.position.y, body.velocity.x, body.velocity.y,
                car.Direction, CarHealth.instance != null ? CarHealth.instance.Health.ToString() : "-", CarInfo.metersTravelled);
        }
        return s;
    }
}
