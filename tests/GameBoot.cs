using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// Boots the game as the start does (host Scene.Boot) in a fresh engine, with fresh game statics and a fresh
/// PlayerPrefs folder, and runs it as the host's `step` does.
/// </summary>
public static class GameBoot
{
    public static string DataPath;

    /// <summary>A first start: a new player, or the saved game in the current data folder when keepSave is true.</summary>
    public static void Start(bool keepSave = false)
    {
        Engine.Reset();
        if (!keepSave || DataPath == null)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
        }
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("GAME_ENVIRONMENT", "LOCAL");
        ResetStatics(typeof(GameManager).Assembly);
        Scene.Boot();
    }

    /// <summary>Quits (PlayerPrefs saved) and starts again on the same save.</summary>
    public static void Restart()
    {
        Application.Quit();
        Start(keepSave: true);
    }

    public static void Step(float seconds)
    {
        Road.Step(seconds);
    }

    // A new process would start with the type initialisers' values; the game keeps its state in statics.
    static void ResetStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
                continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            if (type.TypeInitializer != null)
                RunTypeInitializer(type);
        }
    }

    // Reflection's TypeInitializer.Invoke does nothing once the type is initialised; a call from IL runs it again.
    static void RunTypeInitializer(Type type)
    {
        DynamicMethod method = new DynamicMethod("cctor", null, Type.EmptyTypes, type, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }
}
