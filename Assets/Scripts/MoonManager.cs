/*
 * Plays the moon's animations and sounds from Globals: a hit reaction when a rocket stops it, a
 * pop-out on the fifth angry hit, and a looping song chosen by hits once it moves again. The once,
 * popout and sing flags make each reaction fire one time per stop.
 */
using UnityEngine;

[System.Serializable]
public class MoonManager : MonoBehaviour
{
    public tk2dSpriteAnimator moon;
    public int once;
    public AudioClip[] clipper;
    public AudioClip[] singer;
    public int number;
    public int ShowScore;
    public int ShowHits;
    public int sing;
    public int popout;
    
    void Update(){
        // Copies score and hits into public fields each frame.
        ShowScore = Globals.score;
        ShowHits = Globals.hits;
        
        if (Globals.moonspeed == 0 && once == 0 && Globals.gameover == 0){
            once = 1;
            moon.Play("Hit");
            // Range with ints gives 1 to 15, so clipper needs at least 16 clips and element 0 is
            // never picked here.
            number = Random.Range(1, 16);
            audio.clip = clipper[number];
            audio.Play();
            audio.loop = false;
            sing = 0;
        }
        
        // On the fifth angry hit the moon grows to 2.2 and moves 0.9 left for PopOut;
        // CameraMoving.StopMove undoes both and sets angrycounter back to 0.
        if (Globals.moonspeed == 0 && Globals.angrycounter == 5 && Globals.gameover == 0 && popout == 0){
            popout = 1;
            var scale = moon.transform.localScale;
            scale.y = 2.2f;
            moon.transform.localScale = scale;
            scale = moon.transform.localScale;
            scale.x = 2.2f;
            moon.transform.localScale = scale;
            var pos = moon.transform.position;
            pos.x -= 0.9f;
            moon.transform.position = pos;
            moon.Play("PopOut");
            sing = 0;
        }
        
        // Chooses a singing loop by hits once the moon moves again; once = 0 and popout = 0 re-arm
        // the hit reaction and the pop-out.
        if (Globals.moonspeed != 0 && Globals.gamestarted == 1 && sing == 0 && Globals.angrycounter != 5)
        {
            once = 0;
            popout = 0;
            
            // The bands overlap at 6 hits: both branches run and MoodySing, being later, wins.
            // With 0 hits none matches, sing stays 0 and this block repeats each frame.
            if (Globals.hits >= 1 && Globals.hits <= 6)
            {
                sing = 1;
                moon.Play("HappySing");
                audio.clip = singer[0];
                audio.Play();
                audio.loop = true;
            }
            
            if (Globals.hits >= 6 && Globals.hits <= 12)
            {
                sing = 1;
                moon.Play("MoodySing");
                audio.clip = singer[1];
                audio.Play();
                audio.loop = true;
            }
            
            if (Globals.hits >= 13)
            {
                sing = 1;
                moon.Play("AngrySing");
                audio.clip = singer[2];
                audio.Play();
                audio.loop = true;
            }
        }
    }
}
