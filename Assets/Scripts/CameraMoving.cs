/*
 * Drives the camera and the moon's stop-and-resume cycle from shared Globals flags. Start places
 * the best-line marker from the saved BestLine value. Update climbs the camera while the moon is
 * stopped. On game over, Update also shows the full-touch prompt, saves a new best height and
 * makes the moon laugh. StopMove is started once per stop through the once flag; it waits, then
 * restarts the moon, and on the fifth angry hit it also undoes MoonManager's pop-out and spawns a
 * SmallPlanet.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraMoving : MonoBehaviour
{
    public int speed = 1;
    public int count;
    
    public int once;
    
    public tk2dSpriteAnimator moon;
    public int finalonce;
    
    public int popout;
    
    public Transform bestline;
    public Transform baseline;
    public float @base;
    public tk2dSpriteAnimator goal;
    
    public Transform TouchFull;
    public int full;

    void Start(){
        // PlayerPrefs returns 0 when no BestLine was saved, so 0 means a first game: the marker
        // goes to y 11 with the Goal animation.
        Globals.bestline = PlayerPrefs.GetFloat("BestLine");
        if (Globals.bestline == 0)
        {
            Globals.bestline = 11;
            goal.Play("Goal");
        } else {
            goal.Play("Best");
        }
        var pos = bestline.position;
        pos.y = Globals.bestline;
        bestline.position = pos;
    }
    
    void Update()
    {
        if (Globals.gameover == 1 && full == 0){
            full = 1;
            TouchFull.active = true;
        }
        
        @base = baseline.position.y;
        
        // While the game is over and the base line is at or above the best line, stores its height
        // minus 5.85 every frame; a base at y 20 saves 14.15.
        if (Globals.gameover == 1 && @base >= Globals.bestline){
            @base -= 5.85f;
            PlayerPrefs.SetFloat("BestLine",@base);
        }
        
        // moonspeed 0 means a rocket has stopped the moon; the camera rises at speed units per
        // second until StopMove gives the moon a speed again.
        if (Globals.moonspeed == 0 && Globals.smalldeath == 0 && Globals.gameover == 0){
            gameObject.transform.Translate(Vector3.up * speed * Time.deltaTime);
            
            if (once == 0){
                once = 1;
                StartCoroutine("StopMove");
            }
        }
        
        if (Globals.gameover == 1 && finalonce == 0 && Globals.smalldeath == 0){
            finalonce = 1;
            moon.Play("Laughing");
            Globals.moonspeed = 0;
            Globals.stopmoon = 1;
            
            if (once == 0){
                once = 1;
                StartCoroutine("StopMove");
            }
        }
        
        if (Globals.gameover == 1 && finalonce == 0 && Globals.smalldeath == 1){
            finalonce = 1;
            moon.Play("Laughing");
            Globals.moonspeed = 0;
            Globals.stopmoon = 0;
        }
    }
    
    public IEnumerator StopMove(){
        //move back to before
        if (Globals.angrycounter != 5){
            yield return new WaitForSeconds(1.2f);
            // Integer division: with 5 hits the moon restarts at 3 + 2 = 5.
            Globals.moonspeed = 3 + Globals.hits/2;
            Globals.rocketinplay = 0;
            Globals.stopmoon = 0;
            once = 0;
        }
        //stays 
        if (Globals.angrycounter == 5){
            yield return new WaitForSeconds(1.7f);
            var scale = moon.transform.localScale;
            scale.y = 1.25f;
            moon.transform.localScale = scale;
            scale.x = 1.25f;
            moon.transform.localScale = scale;
            //spawn moon from earth
            Instantiate(Resources.Load("Sprites/SmallPlanet", typeof(GameObject)), moon.transform.position, Quaternion.identity);
            //move to earth position 
            var pos = moon.transform.position;
            pos.x += 0.9f;
            moon.transform.position = pos;
            //plaer actions
            Globals.moonspeed = 3 + Globals.hits/2;
            Globals.rocketinplay = 0;
            Globals.stopmoon = 0;
            Globals.angrycounter = 0;
            //move is available again
            once = 0;
        }
    }
}
