/*
 * Stand-in for the BepInEx mod loader and Unity, which no registry here serves: only the two
 * attributes and the BaseUnityPlugin with the Logger that CursePlugin uses. It loads nothing;
 * the host's part (creating the plug-in and calling Awake) is done by example/ and the tests.
 */
using System;
using System.Reflection;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BepInPlugin : Attribute
{
    public BepInPlugin(string guid, string name, string version) => Name = name;
    public string Name { get; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class BepInDependency : Attribute
{
    public BepInDependency(string guid) { }
}

/// <summary>Base of a plug-in; its Logger is named after the plug-in's BepInPlugin name.</summary>
public abstract class BaseUnityPlugin
{
    protected ManualLogSource Logger { get; }

    protected BaseUnityPlugin() => Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
}

/// <summary>Writes each message to standard output with its level and source, as BepInEx's console does.</summary>
public sealed class ManualLogSource(string sourceName)
{
    public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
}
