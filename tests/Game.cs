using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine keeps its state in statics, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the start's builders, with these saved settings, and plays it.</summary>
static class Game
{
    public static string Load(int scene, params (string key, int value)[] saved)
    {
        EngineHost.Prefs.Clear();
        foreach ((string key, int value) in saved)
        {
            EngineHost.Prefs[key] = value;
        }
        AudioListener.volume = 1;
        QualitySettings.SetQualityLevel(0);
        Scenes.Register();
        EngineHost.Load(scene);
        return Program.Run("wait 0");
    }

    public static string Run(string line) => Program.Run(line);

    public static GameObject Object(string name) => EngineHost.Objects.First(o => o.name == name);

    public static T Get<T>(string name) where T : class => Object(name).GetComponent<T>();

    public static bool Shown(string name) => Object(name).activeSelf;
}
