// The example host: it does the engine's part that scenes and prefabs would do in Unity, on the engine
// stand-in in stubs/. It builds scene 0 (the game) or 1 (the Play Games test panel), then reads
// "tap X Y", "key NAME" and "wait S" from standard input and prints what the scripts did.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>The scene builders and prefabs, registered with the engine stand-in.</summary>
public static class Scenes
{
    /// <summary>
    /// Registers both level builders and every prefab, so it must run before Engine.LoadLevel; only
    /// indexes 0 and 1 get a builder in Levels.
    /// </summary>
    public static void Register()
    {
        Engine.Levels[0] = Game;
        Engine.Levels[1] = () => Make("GPGSTest", 0, 0).AddComponent<GoogleGPGSTest>();

        // Each prefab is built like a scene object and then taken out of the scene by
        // Engine.Prefab. The rocket gets a 0.3 by 1 box.
        var rocket = Box(Make("Rocket", 0, 0), "Untagged", 0.3f, 1);
        rocket.AddComponent<MoveUP>();
        Engine.Prefab("Sprites/Rocket", rocket);
        foreach (var score in new[] { "Score10", "Score20", "Score30" }) {
            var popup = Make(score, 0, 0);
            popup.AddComponent<KillScore>();
            Engine.Prefab("Sprites/" + score, popup);
        }
        // ScoreNone is the only score popup that gets a box, so it is the only one of the four
        // that can meet other boxes.
        var none = Box(Make("ScoreNone", 0, 0), "ScoreNone", 0.5f, 0.5f);
        none.AddComponent<KillScore>();
        Engine.Prefab("Sprites/ScoreNone", none);
        var planet = Box(Make("SmallPlanet", 0, 0), "SmallPlanet", 1, 1);
        // The planet's animator goes into SmallPlanet.self. Instantiate remaps fields that point
        // into the prefab, so each clone's self is its own animator, not the prefab's.
        var face = planet.AddComponent<tk2dSpriteAnimator>();
        Sound(planet, "eat", false);
        planet.AddComponent<SmallPlanet>().self = face;
        Engine.Prefab("Sprites/SmallPlanet", planet);
        foreach (var name in new[] { "Rock1", "Rock2", "Rock3" }) {
            var rock = Box(Make(name, 0, 0), "Untagged", 1, 1);
            rock.AddComponent<RockMove>();
            Engine.Prefab("Sprites/" + name, rock);
        }
    }

    /// <summary>Scene 0. Objects update in the order built.</summary>
    static void Game()
    {
        // At z -10, a collider at z 0 with depth 1 lies 0 - 0.5 - (-10) = 9.5 units along the
        // camera's ray, within reach of Physics.Raycast.
        var camera = Make("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        // Camera.main needs this component; without it, Engine.Step ignores every tap.
        camera.AddComponent<Camera>();
        var moving = camera.AddComponent<CameraMoving>();
        var view = camera.transform;
        // Hung on the camera, so they climb with it.
        var baseline = Box(Make("BaseLine", 0, 5.85f, view), "BaseLine", 11.25f, 0.1f);
        Box(Make("Out", 0, 10.5f, view), "Out", 20, 1);
        var full = Make("TouchFull", 0, 0, view);
        // 720 by 1280 pixels at 64 pixels to the unit is 11.25 by 20 units, so this box covers the
        // whole screen.
        full.AddComponent<Collider>().size = new Vector3(11.25f, 20, 1);
        var manager = full.AddComponent<GameManager>();
        var shoot = Make("TouchShoot", 0, -5, view, false);
        // Centred 5 units below the camera and 10 tall, it spans the lower half of the screen
        // (camera-relative y -10 to 0). It starts inactive.
        shoot.AddComponent<Collider>().size = new Vector3(11.25f, 10, 1);
        var shooter = shoot.AddComponent<ShootScript>();

        var touchStart = Make("TouchToStart", 0, -2);
        var touchShoot = Make("TouchToShoot", 0, -7, null, false);
        // RedLine has no parent, so it stays at world y -9 while the camera climbs.
        manager.redline = Make("RedLine", 0, -9, null, false).transform;
        manager.lowtouch = shoot.transform;
        shooter.campos = view;
        shooter.touchshootext = touchShoot.transform;

        // With localScale 3, the moon's 1 by 1 box counts as 3 by 3 in Collider2D.Overlaps. The
        // Rigidbody2D lets Physics2D move it by its velocity.
        var moon = Box(Make("TheMoon", -4.5f, -6), "Moon", 1, 1);
        moon.transform.localScale = new Vector3(3, 3, 1);
        var face = moon.AddComponent<tk2dSpriteAnimator>();
        Sound(moon, null, false);
        moon.AddComponent<Rigidbody2D>();
        var shrink = moon.AddComponent<ShrinkStartMoon>();
        shrink.self = face;
        // Clips("start", 2) gives clips named start0 and start1.
        shrink.clipper = Clips("start", 2);
        shrink.touchstart = touchStart.transform;
        shrink.touchshootext = touchShoot.transform;
        shrink.FullTouch = full.transform;
        var moods = moon.AddComponent<MoonManager>();
        moods.moon = face;
        moods.clipper = Clips("hit", 16);
        moods.singer = Clips("song", 3);
        // Messages reach an object's components in the order they were added, so Ball gets each
        // message after ShrinkStartMoon and MoonManager.
        moon.AddComponent<Ball>();

        var title = Make("Title", 0, 5);
        title.AddComponent<GrowTitle>();
        title.AddComponent<KillTitle>();
        var spinner = Make("Spinner", 0, -6);
        spinner.AddComponent<Spin>();
        Sound(spinner, "spin", true).Play();

        var text = Make("TextManager", 0, 0).AddComponent<TextManager>();
        Sound(text.gameObject, "gameover", false);
        var score = Make("Score", -3, 9, null, false);
        text.scoreobject = score.transform;
        text.scoretext = Text(score, "Score: 0");
        var gameover = Make("GameOver", 0, 2, null, false);
        text.gameover = gameover.transform;
        text.finalscoretext = Text(Make("FinalScore", 0, 3, gameover.transform), "");
        text.bestscoretext = Text(Make("BestScore", 0, 1, gameover.transform), "");

        // At y 11 it sits one unit above the top of the starting view (camera y 0, half height 10)
        // and stays fixed in the world.
        var bestline = Box(Make("BestLine", 0, 11), "Untagged", 11.25f, 0.1f);
        moving.goal = bestline.AddComponent<tk2dSpriteAnimator>();
        var lightning = Make("Lightning", 0, 11, null, false);
        lightning.AddComponent<KillLighning>();
        bestline.AddComponent<BestLine>().lightning = lightning.transform;
        moving.moon = face;
        moving.bestline = bestline.transform;
        moving.baseline = baseline.transform;
        moving.TouchFull = full.transform;

        Make("RockSpawn", 6, 8).AddComponent<RockSpawn>();
        // At x -7 it lies past the left screen edge at -5.625, and at 40 units tall it spans twice
        // the view.
        Box(Make("RockWall", -7, 0), "RockWall", 1, 40);
        Make("RateAlive", 0, 0).AddComponent<RateAlive>().ratepop = Make("RatePopup", 0, 0, null, false).transform;
        Make("SignIn", 0, 0).AddComponent<SignIn>();
        Make("Achivement", 0, 0).AddComponent<Achivement>();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, bool active = true)
    {
        // Make sets the parent before the position, so the position setter stores the offset from
        // the parent. For example, BaseLine under the camera at (0, 0, -10) gets localPosition (0,
        // 5.85, 10) and world (0, 5.85, 0).
        var made = new GameObject(name) { active = active };
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>A 2D box of that size, and the tag that the scripts look for.</summary>
    static GameObject Box(GameObject owner, string tag, float width, float height)
    {
        owner.tag = tag;
        owner.AddComponent<Collider2D>().size = new Vector2(width, height);
        return owner;
    }

    static AudioSource Sound(GameObject owner, string clip, bool loop)
    {
        var source = owner.AddComponent<AudioSource>();
        // A null name leaves the source without a clip, and Print then shows no sound for it.
        source.clip = clip == null ? null : new AudioClip { name = clip };
        source.loop = loop;
        return source;
    }

    static AudioClip[] Clips(string name, int count)
    {
        // The clips are named name0 to name(count - 1).
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }

    static tk2dTextMesh Text(GameObject owner, string text)
    {
        var mesh = owner.AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first argument picks the level and defaults to 0. It is parsed outside the command
        // loop's try.
        Engine.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
        // This first print shows the scene after Awake but before any Start, which runs in the
        // first frame.
        Print();
        string line;
        // The loop ends at the end of input, or once a script calls Application.Quit.
        while (!Engine.QuitAsked && (line = Console.ReadLine()) != null) {
            // RemoveEmptyEntries tolerates repeated spaces. An empty line gives no words and falls
            // through to the help text.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try {
                // Coordinates are screen pixels with the origin at the bottom left. For example,
                // "tap 360 320" lands (0, -5) units from the camera, inside both TouchFull and
                // TouchShoot.
                if (words.Length == 3 && words[0] == "tap")
                    Engine.Tap(Number(words[1]), Number(words[2]));
                else if (words.Length == 2 && words[0] == "key")
                    Engine.Key(Enum.Parse<KeyCode>(words[1], true));
                else if (words.Length == 2 && words[0] == "wait")
                    Engine.Wait(Number(words[1]));
                else {
                    // A command that is not recognised runs no frame and prints nothing else.
                    Console.WriteLine("commands: tap X Y, key NAME, wait S");
                    continue;
                }
            } catch (Exception e) when (e is FormatException || e is ArgumentException) {
                Console.WriteLine(e.Message);
                continue;
            }
            Print();
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same under every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The time, then each active object with its scale, animation, text and sound where it has them.</summary>
    static void Print()
    {
        // Time is frames times 0.02 s. For example, "wait 1" runs ceil(50 - 0.001) = 50 frames and
        // prints 1.00 s.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t = {0:F2} s", Engine.Frame * Engine.FrameTime));
        // Destroyed objects have already left Engine.Objects at the end of the step, so only the
        // active-in-hierarchy test is needed.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy)) {
            var line = "  " + o.name + " " + o.transform.position;
            // Only the x scale is shown.
            if (o.transform.localScale.x != 1)
                line += " scale " + o.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture);
            var animator = o.GetComponent<tk2dSpriteAnimator>();
            if (animator?.CurrentClip != null)
                line += " playing " + animator.CurrentClip;
            var text = o.GetComponent<tk2dTextMesh>();
            if (text != null)
                line += " text \"" + text.text + "\"";
            var audio = o.GetComponent<AudioSource>();
            if (audio?.clip != null)
                line += " sound " + audio.clip.name + (audio.isPlaying ? " on" : " off");
            Console.WriteLine(line);
        }
    }
}
