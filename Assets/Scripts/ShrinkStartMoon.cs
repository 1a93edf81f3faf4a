/*
 * Runs the title moon's intro after the first tap: it shrinks the moon, then after timed waits
 * sets gamestarted and swaps the touch prompts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShrinkStartMoon : MonoBehaviour
{
    public int stopper;
    public tk2dSpriteAnimator self;
    public int once;
    public AudioClip[] clipper;
    
    public Transform touchstart;
    public Transform touchshootext;
    public Transform FullTouch;
    public int offonce;
    
    void Start(){
        Globals.score = 0;
    }

    void FixedUpdate()
    {
        if (Globals.shrinkmoon == 1 && stopper == 0)
        {
            // First step only: hides the start prompt and plays the animator and clipper[0].
            if (once == 0){
                touchstart.active = false;
                self.Play();
                audio.clip = clipper[0];
                audio.Play();
                once = 1;
            }
            var scale = transform.localScale;
            scale.y -= 0.02f;
            transform.localScale = scale;
            scale = transform.localScale;
            scale.x -= 0.02f;
            transform.localScale = scale;
            // The 0.02 steps can pass 1.25: from 2.0 the 38th step leaves 1.24, and the next block
            // snaps both axes back to 1.25.
            if (transform.localScale.y <= 1.25f)
            {
                stopper++;
            }
        }
        // Runs on one step only, since stopper moves on to 2 here; stopper above 0 also ends the
        // shrinking.
        if (stopper == 1 && stopper <= 2)
        {
            var scale = transform.localScale;
            scale.y = 1.25f;
            transform.localScale = scale;
            scale = transform.localScale;
            scale.x = 1.25f;
            transform.localScale = scale;
            stopper++;
            StartCoroutine("leave");
        }
    }
    
    public IEnumerator leave(){
        yield return new WaitForSeconds(0.9f);
        Globals.gamestarted = 1;
        audio.clip = clipper[1];
        audio.Play();
        yield return new WaitForSeconds(0.9f);
        if (offonce == 0){
            offonce = 1;
            FullTouch.active = false;
            touchshootext.active = true;
        }
    }
    void Update(){
        // once is 1 only after the intro began, so this stops the intro audio the first time
        // moonspeed reaches 0.
        if (Globals.moonspeed == 0 && once == 1)
        {
            once = 2;
            audio.Stop();
        }
    }
}
