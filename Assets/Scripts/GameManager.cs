/*
 * Handles taps on this object: the first tap starts the intro by raising growtitle and shrinkmoon,
 * and a tap after game over resets the round's Globals and reloads scene 0.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour
{
    public int started;
    public Transform redline;
    public Transform lowtouch;
    void OnMouseDown()
    {
        if (started == 0)
        {
            started = 1;
            Globals.growtitle = 1;
            Globals.shrinkmoon = 1;
        }
        
        if (started == 1 && Globals.gameover == 1){
            //start back to 1st Scene
            Globals.gamestarted = 0;
            Globals.moonspeed = 3;
            Globals.growtitle = 0;
            Globals.shrinkmoon = 0;
            Globals.rocketinplay = 0;
            Globals.stopmoon = 0;
            Globals.score = 0;
            Globals.hits = 0;
            Globals.gameover = 0;
            Globals.angrycounter = 0;
            Globals.smalldeath = 0;
            Globals.reachedbest = 0;
            Application.LoadLevel(0);
        }
    }
    void Update()
    {
        // Re-enables the red line and low touch area every frame once ShrinkStartMoon's leave
        // coroutine sets gamestarted.
        if (Globals.gamestarted == 1){
            redline.active = true;
            lowtouch.active = true;
        }
    }
}
