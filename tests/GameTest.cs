using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the player does, with a fresh data folder and a fixed seed. Static
/// state is put back as it was at process start, so a test begins as a fresh launch.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<(FieldInfo field, object value)> launchState = Snapshot();
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        Console.SetOut(output);
        Launch();
    }

    /// <summary>A new launch on the same data folder; unless run, it stops before the first frame.</summary>
    protected void Launch(int seed = 1, bool run = true)
    {
        foreach (var (field, value) in launchState)
            field.SetValue(null, value == null || value is string || value is Delegate || value.GetType().IsValueType || value.GetType().GetConstructor(Type.EmptyTypes) == null ? value : Activator.CreateInstance(value.GetType()));
        UnityEngine.Random.InitState(seed);
        if (run) Shell.Start();
        else
        {
            Scenes.Register();
            Engine.LoadScene(CONSTANT.SCENE_GAME_PLAY);
        }
    }

    static List<(FieldInfo, object)> Snapshot()
    {
        var state = new List<(FieldInfo, object)>();
        foreach (var assembly in new[] { typeof(Engine).Assembly, typeof(Manage).Assembly, typeof(Shell).Assembly })
            foreach (var type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) state.Add((f, f.GetValue(null)));
            }
        return state;
    }

    /// <summary>Runs typed commands and returns what they printed.</summary>
    protected string Do(params string[] commands) => Printed(() => { foreach (var c in commands) Shell.Execute(c); });

    protected string Printed(System.Action action)
    {
        int from = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(from);
    }

    protected string Show() => Do("show");

    /// <summary>The first round: Play, then the tutorial hidden.</summary>
    protected void Play() => Do("press Play", "wait 1", "press HideTutorial", "wait 1");

    /// <summary>Taps as the front ring's nearest gap closes in on the shot, so the shot lands in it.</summary>
    protected void Hit()
    {
        int score = ScoreManager.score;
        TapWhen(gap => gap * Manage.Instance.firstCircle.CIRCLE_ROTATION_SPEED < 0 && Math.Abs(gap) < 17);
        Assert.Equal(score + 1, ScoreManager.score);
    }

    /// <summary>Taps with the gaps on the far side, so the shot lands on a solid cell.</summary>
    protected void Miss() => TapWhen(gap => Math.Abs(gap) > 150);

    void TapWhen(Func<float, bool> aligned)
    {
        for (int i = 0; i < 600 && !(Shell.GapAngle() is float gap && aligned(gap)); i++) Engine.Frame();
        Do("tap", "wait 0.3");
    }

    /// <summary>A miss, the revival offer declined, and the game-over screen fully shown.</summary>
    protected void Lose() { Miss(); Do("press No", "wait 2"); }

    public void Dispose()
    {
        Console.SetOut(console);
        var log = Path.Combine(data, "Player.log");
        Assert.DoesNotContain("Exception", File.Exists(log) ? File.ReadAllText(log) : "");
    }
}
