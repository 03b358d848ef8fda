using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds scene 0 and the prefabs (Scene), loads the first scene and plays it from standard input:
/// step SECONDS | key NAME down|up | click COMPONENT.METHOD [ARG] | quit. With no input it runs 3 seconds and exits.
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
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    Console.WriteLine("commands: step SECONDS | key NAME down|up | click COMPONENT.METHOD [ARG] | quit");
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
    /// (TAG:COMPONENT.METHOD: on the live object with that tag, where several objects hold that component).
    /// </summary>
    public static void Click(string target, string arg)
    {
        int colon = target.IndexOf(':'), dot = target.LastIndexOf('.');
        string tag = colon < 0 ? null : target.Substring(0, colon);
        string typeName = target.Substring(colon + 1, dot - colon - 1), methodName = target.Substring(dot + 1);
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
        Component component = type == null ? null : tag == null ? UnityEngine.Object.FindObjectOfType(type) as Component
            : GameObject.FindGameObjectWithTag(tag)?.GetComponent(type);
        if (component == null)
        {
            Console.WriteLine("no live " + typeName);
            return;
        }
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("no public " + typeName + "." + methodName + (arg == null ? "()" : "(ARG)"));
            return;
        }
        object[] values = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, arg, true);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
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
                car.name, car.transform.position.x, car.transform.position.y, body.velocity.x, body.velocity.y,
                car.Direction, CarHealth.instance != null ? CarHealth.instance.Health.ToString() : "-", CarInfo.metersTravelled);
        }
        return s;
    }
}
