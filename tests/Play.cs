using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes on the engine stand-in and plays them as a player would: taps, keys and
/// frames. Globals, PlayerPrefs and the Play Games stand-in are static, so each test starts them anew.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        foreach (var field in typeof(Globals).GetFields())
            field.SetValue(null, Convert.ChangeType(0, field.FieldType));
        Globals.moonspeed = 3;
        PlayerPrefs.DeleteAll();
        typeof(GoogleGPGS).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.seed = 3;
        Engine.QuitAsked = false;
        Console.SetOut(log);
        Scenes.Register();
    }

    /// <summary>Active or not.</summary>
    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    protected static GameObject Moon { get { return GameObject.Find("TheMoon"); } }
    protected static float CameraY { get { return Camera.main.transform.position.y; } }

    /// <summary>Steps frames until done, failing after 20 s of them.</summary>
    protected static void Until(Func<bool> done)
    {
        for (int frames = 0; !done(); frames++) {
            Assert.True(frames < 1000, "timed out");
            Engine.Step();
        }
    }

    /// <summary>Taps the title, then waits until the game has started.</summary>
    protected static void StartGame()
    {
        Engine.LoadLevel(0);
        Engine.Tap(360, 640);
        Until(() => Globals.gamestarted == 1);
    }

    /// <summary>Taps the shooting area, low in the view, at world x.</summary>
    protected static void Fire(float x)
    {
        Engine.Tap(360 + x * 64, 200);
    }

    /// <summary>
    /// Once a rocket may fire and the moon moves within reach, fires where the moon will be when the
    /// rocket reaches its height; returns that x.
    /// </summary>
    protected static float Aim()
    {
        var body = Moon.GetComponent<Rigidbody2D>();
        Until(() => Globals.rocketinplay == 0 && body.velocity.y != 0 && Moon.transform.position.y > CameraY - 9.5f);
        Vector3 moon = Moon.transform.position;
        var x = moon.x + body.velocity.x * (moon.y - (CameraY - 10)) / (12 - body.velocity.y);
        Fire(x);
        return x;
    }

    protected static void Hit()
    {
        var hits = Globals.hits;
        Aim();
        Until(() => Globals.hits > hits);
    }

    /// <summary>Fires away from the moon and waits until the rocket has left the play area.</summary>
    protected static void Miss()
    {
        Until(() => Globals.rocketinplay == 0);
        Fire(Moon.transform.position.x < 0 ? 5 : -5);
        Until(() => Globals.gameover == 1);
    }
}
