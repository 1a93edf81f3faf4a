using UnityEngine;

/// <summary>
/// The values the scripts share across objects and scene loads. They start as GameManager's restart sets
/// them: moonspeed 3, the rest 0.
/// </summary>
public static class Globals
{
    public static int gamestarted;
    public static int growtitle;
    public static int shrinkmoon;
    public static int moonspeed = 3;
    public static int stopmoon;
    public static int rocketinplay;
    public static int score;
    public static int bestscore;
    public static int hits;
    public static int angrycounter;
    public static int gameover;
    public static int smalldeath;
    public static int reachedbest;
    public static int ratepopup;
    public static int loggedin;
    public static int logtry;
    public static float bestline;
}
