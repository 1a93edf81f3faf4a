/*
 * Plays scene 0 through the Play helpers, tapping, waiting and stepping frames, and checks the
 * shared Globals fields, PlayerPrefs, the captured Console log and the scene's objects. Each test
 * starts from the state Play's constructor resets, with the random seed fixed, so results depend
 * only on the steps inside the test. Engine.Wait calls add up, so the times a test checks run from
 * the tap or hit that began them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game scene (0): one test a job, then the rules the jobs rest on.</summary>
public class GameTests : Play
{
    /// <summary>
    /// Both helpers dereference GetComponent's result directly, so owner must carry the component.
    /// </summary>
    static string Clip(GameObject owner) { return owner.GetComponent<tk2dSpriteAnimator>().CurrentClip; }
    static AudioSource Sound(GameObject owner) { return owner.GetComponent<AudioSource>(); }

    [Fact]
    public void ATapOnTheTitleRunsTheIntroAndStartsTheGame()
    {
        // From the tap, the title grows and the spinner and prompt stop by 0.5 s, the moon is at
        // scale 1.25 by 1.9 s, the game starts between 1.9 and 2.8 s, TouchFull gives way to
        // TouchToShoot by 3.7 s, and the title is gone by 5.1 s.
        Engine.LoadLevel(0);
        Engine.Tap(360, 640);
        Engine.Wait(0.5f);
        Assert.True(Find("Title").transform.localScale.x > 1);
        Assert.False(Sound(Find("Spinner")).isPlaying);
        Assert.False(Find("TouchToStart").active);
        Engine.Wait(1.4f);
        Assert.Equal(1.25f, Moon.transform.localScale.x);
        Assert.Equal(0, Globals.gamestarted);
        Engine.Wait(0.9f);
        Assert.Equal(1, Globals.gamestarted);
        Assert.Equal("start1", Sound(Moon).clip.name);
        Assert.True(Find("RedLine").active && Find("TouchShoot").active && Find("Score").active);
        Assert.True(Find("TouchFull").active);
        Engine.Wait(0.9f);
        Assert.False(Find("TouchFull").active);
        Assert.True(Find("TouchToShoot").active);
        Engine.Wait(1.4f);
        Assert.Null(Find("Title"));
    }

    [Fact]
    public void ATapOnTheShootingAreaFiresOneRocketThatScoresOnTheMoon()
    {
        StartGame();
        // Aim leads the moon, so the rocket appears at that x within two decimal places and just
        // under half a unit above the view's lower reach.
        var x = Aim();
        var rocket = Assert.Single(Engine.Objects, o => o.name == "Rocket");
        Assert.Equal(x, rocket.transform.position.x, 2);
        Assert.InRange(rocket.transform.position.y, CameraY - 10, CameraY - 9.5f);
        // A second tap while the rocket flies must not add another, so only one rocket is in play
        // at a time.
        Fire(x + 3);
        Assert.Single(Engine.Objects, o => o.name == "Rocket");
        Until(() => Globals.hits == 1);
        Assert.Equal(10, Globals.score);
        Assert.Null(Find("Rocket"));
        Assert.NotNull(Find("Score10"));
        // The score text catches up one frame after the hit, while the Score10 popup lasts under
        // 1.4 s.
        Engine.Step();
        Assert.Equal("Score: 10", Find("Score").GetComponent<tk2dTextMesh>().text);
        Engine.Wait(1.4f);
        Assert.Null(Find("Score10"));
    }

    [Fact]
    public void TheMoonStopsOnAHitWhileTheCameraClimbsThenMovesFaster()
    {
        StartGame();
        // Starting from six hits makes this hit the seventh, after which the test expects
        // moonspeed 6. A speed of 3 on a 45° diagonal gives an x velocity of 3/√2, about 2.121,
        // checked to three places.
        Globals.hits = 6;
        var body = Moon.GetComponent<Rigidbody2D>();
        Until(() => body.velocity.x != 0);
        Assert.Equal(3 / System.Math.Sqrt(2), body.velocity.x, 3);
        Hit();
        Engine.Step();
        Vector3 stopped = Moon.transform.position;
        var cameraY = CameraY;
        // For a second after the hit the moon holds its x while the camera climbs about one unit;
        // the next rocket is allowed again between 1.0 and 1.3 s.
        Engine.Wait(1);
        Assert.Equal(stopped.x, Moon.transform.position.x);
        Assert.Equal(cameraY + 1, CameraY, 1);
        Assert.Equal(1, Globals.rocketinplay);
        Engine.Wait(0.3f);
        Assert.Equal(0, Globals.rocketinplay);
        Assert.Equal(6, Globals.moonspeed);
        Assert.Equal(6 / System.Math.Sqrt(2), body.velocity.x, 3);
    }

    [Fact]
    public void TheMoonReactsToAHitThenSingsWhenItMovesAgain()
    {
        StartGame();
        Hit();
        Assert.Equal("Hit", Clip(Moon));
        var hit = Sound(Moon);
        Assert.True(hit.isPlaying && !hit.loop);
        // Skips the first three characters of the sound's clip name and expects the rest to parse
        // as a number from 1 to 15.
        Assert.InRange(int.Parse(hit.clip.name.Substring(3)), 1, 15);
        Engine.Wait(1.3f);
        Assert.Equal("HappySing", Clip(Moon));
        Assert.Equal("song0", Sound(Moon).clip.name);
        Assert.True(Sound(Moon).isPlaying && Sound(Moon).loop);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheFifthHitPopsTheMoonOutAndAHitSmallPlanetEatsAndEndsTheGame(bool moonUpdatesFirst)
    {
        StartGame();
        // The true case moves the camera to the end of Engine.Objects; both cases must give the
        // same outcome.
        if (moonUpdatesFirst) {
            var camera = Camera.main.gameObject;
            Engine.Objects.Remove(camera);
            Engine.Objects.Add(camera);
        }
        for (int i = 0; i < 5; i++)
            Hit();
        Assert.Equal("PopOut", Clip(Moon));
        // The fifth hit scales the moon to 2.2 for the PopOut, back to 1.25 within 1.8 s, with
        // SmallPlanet placed 1.9 to 2.5 units left of it.
        Assert.Equal(2.2f, Moon.transform.localScale.x);
        Engine.Wait(1.8f);
        Assert.Equal(1.25f, Moon.transform.localScale.x);
        var planet = GameObject.Find("SmallPlanet");
        Assert.InRange(Moon.transform.position.x - planet.transform.position.x, 1.9f, 2.5f);
        // Hitting the planet ends the game with smalldeath set; the Eat clip and sound run by 0.1
        // s and the planet is removed within 1.3 s.
        Fire(planet.transform.position.x);
        Until(() => Globals.gameover == 1);
        Assert.Equal(1, Globals.smalldeath);
        Engine.Wait(0.1f);
        Assert.Equal("Eat", Clip(planet));
        Assert.True(Sound(planet).isPlaying);
        Assert.True(planet.transform.localScale.x > 1.3f);
        Engine.Wait(1.2f);
        Assert.Null(Find("SmallPlanet"));
    }

    [Fact]
    public void ARocketThatLeavesEndsTheGameAndABetterScoreIsSaved()
    {
        // A prior best of 5 is beaten by the single hit's 10. The GameOver panel appears between
        // 0.5 and 1.0 s after the miss, and the score texts follow one frame later.
        PlayerPrefs.SetInt("BestScore", 5);
        StartGame();
        Hit();
        Miss();
        Assert.Equal("Laughing", Clip(Moon));
        Assert.True(Find("TouchFull").active);
        Engine.Wait(0.5f);
        Assert.False(Find("GameOver").active);
        Engine.Wait(0.5f);
        Assert.True(Find("GameOver").active);
        Assert.Equal(10, PlayerPrefs.GetInt("BestScore"));
        Engine.Step();
        Assert.Equal("10", Find("FinalScore").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("10", Find("BestScore").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void ALowerScoreLeavesTheBestScore()
    {
        PlayerPrefs.SetInt("BestScore", 50);
        StartGame();
        Hit();
        Miss();
        Engine.Wait(1.1f);
        Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("50", Find("BestScore").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void ATapAfterGameOverRestartsAndKeepsTheBestScore()
    {
        // The tap after game over reloads the scene: a new moon, the title back, the run's Globals
        // zeroed with moonspeed back at 3, and bestscore read after one frame.
        StartGame();
        Hit();
        Miss();
        Engine.Wait(1.1f);
        var moon = Moon;
        Engine.Tap(360, 640);
        Assert.NotSame(moon, Moon);
        Assert.NotNull(GameObject.Find("Title"));
        Assert.Equal(new[] { 0, 0, 0, 0, 3 }, new[] { Globals.gameover, Globals.gamestarted, Globals.score, Globals.hits, Globals.moonspeed });
        Engine.Step();
        Assert.Equal(10, Globals.bestscore);
    }

    [Fact]
    public void TheBaseLineCrossingTheBestLineShowsTheLightningAndGameOverSavesTheHeight()
    {
        // With no saved height, the line sits at 11 with the Goal clip; a saved 6.5 moves it there
        // with the Best clip.
        Engine.LoadLevel(0);
        Engine.Step();
        Assert.Equal(11, Find("BestLine").transform.position.y);
        Assert.Equal("Goal", Clip(Find("BestLine")));
        PlayerPrefs.SetFloat("BestLine", 6.5f);
        StartGame();
        Assert.Equal(6.5f, Find("BestLine").transform.position.y);
        Assert.Equal("Best", Clip(Find("BestLine")));
        // The camera's climb after one hit passes 6.5 within 0.7 s, which swaps the line for the
        // lightning, and the lightning lasts under 1.5 s. The miss saves the camera's height as
        // the new best.
        Hit();
        Engine.Wait(0.7f);
        Assert.Equal(1, Globals.reachedbest);
        Assert.Null(Find("BestLine"));
        Assert.True(Find("Lightning").active);
        Assert.Contains("Achievement unlocked: YOUR_ACHIEVEMENT_ID_2", log.ToString());
        Engine.Wait(0.8f);
        Assert.Null(Find("Lightning"));
        Miss();
        Assert.Equal(CameraY, PlayerPrefs.GetFloat("BestLine"), 3);
    }

    [Fact]
    public void RocksSpawnTwoSecondsAfterLoadThenEveryThirteenAndGoAtTheWall()
    {
        Engine.LoadLevel(0);
        IEnumerable<GameObject> rocks() { return Engine.Objects.Where(o => o.GetComponent<RockMove>() != null); }
        // The first rock appears between 1.9 and 2.1 s after load. The second, due 13 s later, is
        // near x 6 at 15.1 s, by when the first is gone.
        Engine.Wait(1.9f);
        Assert.Empty(rocks());
        Engine.Wait(0.2f);
        var rock = Assert.Single(rocks()).transform;
        Engine.Wait(5);
        Assert.True(rock.position.x < 1 && rock.position.y < 8);
        Engine.Wait(8);
        Assert.DoesNotContain(rock.gameObject, rocks());
        Assert.Equal(6, Assert.Single(rocks()).transform.position.x, 0);
    }

    [Fact]
    public void TheRatePopupShowsOnTheFirstLoadOfEveryFive()
    {
        // Play's constructor runs once per test, so all six loads share their saved state.
        var shown = new List<bool>();
        for (int load = 1; load <= 6; load++) {
            Engine.LoadLevel(0);
            shown.Add(Find("RatePopup").active);
        }
        Assert.Equal(new[] { true, false, false, false, false, true }, shown);
    }

    [Fact]
    public void TheFirstLoadSignsInAndAHitUnlocksAnAchievement()
    {
        StartGame();
        Assert.Equal(1, Globals.loggedin);
        Hit();
        Assert.Contains("Achievement unlocked: YOUR_ACHIEVEMENT_ID_1", log.ToString());
    }

    [Fact]
    public void SignInIsRetriedEveryFifthLoadWhileSignedOut()
    {
        // The first load signs in; after the logout, loads 2 to 5 leave loggedin at 0 and load 6
        // signs in again.
        Engine.LoadLevel(0);
        Engine.Step();
        GoogleGPGS.Instance().Logout();
        var signedIn = new List<int>();
        for (int load = 2; load <= 6; load++) {
            Engine.LoadLevel(0);
            Engine.Step();
            signedIn.Add(Globals.loggedin);
        }
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, signedIn);
    }

    [Fact]
    public void TheEleventhHitUnlocksItsAchievement()
    {
        StartGame();
        // Ten prior hits make this the eleventh.
        Globals.hits = 10;
        Hit();
        Assert.Contains("Achievement unlocked: YOUR_ACHIEVEMENT_ID_3", log.ToString());
    }

    [Fact]
    public void TheScoreFollowsTheRocketsAge()
    {
        StartGame();
        var body = Moon.GetComponent<Rigidbody2D>();
        // The previous hit stops the moon, so the wait for a vertical velocity finds it moving
        // again. Zeroing that velocity holds the moon at x 0 over the rocket, and the higher it
        // sits above the camera, the longer the rocket flies: 4 below gives 10, 2 above 20, 7
        // above 30.
        foreach (var (above, points) in new[] { (-4f, 10), (2f, 20), (7f, 30) }) {
            Until(() => Globals.rocketinplay == 0 && body.velocity.y != 0);
            body.velocity = new Vector2(0, 0);
            Moon.transform.position = new Vector3(0, CameraY + above, 0);
            var score = Globals.score;
            Fire(0);
            Until(() => Globals.score != score);
            Assert.Equal(score + points, Globals.score);
        }
    }

    [Fact]
    public void TheSongFollowsTheHits()
    {
        StartGame();
        // Each pair gives the hits before the shot, so the song after 5 hits is HappySing, after 6
        // MoodySing and after 13 AngrySing.
        foreach (var (before, song) in new[] { (4, "HappySing"), (5, "MoodySing"), (12, "AngrySing") }) {
            Globals.hits = before;
            Hit();
            Engine.Wait(1.3f);
            Assert.Equal(song, Clip(Moon));
        }
    }
}
