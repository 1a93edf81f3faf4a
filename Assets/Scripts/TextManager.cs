/*
 * Keeps the score texts current every frame. On game over it plays a sound once, then after one
 * second shows the game-over object and saves a new best score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextManager : MonoBehaviour
{
    public tk2dTextMesh scoretext;
    public Transform scoreobject;
    public tk2dTextMesh finalscoretext;
    public tk2dTextMesh bestscoretext;
    public int once;
    public Transform gameover;
    
    void Start(){
        // GetInt returns 0 when no BestScore was saved.
        Globals.bestscore = PlayerPrefs.GetInt("BestScore");
    }
    
    void Update()
    {
        if (Globals.gamestarted == 1)
            scoreobject.active = true;
    	scoretext.text = "Score: " + Globals.score;
    	finalscoretext.text = "" + Globals.score;
    	bestscoretext.text = "" + Globals.bestscore;
    	if (Globals.gameover == 1 && once == 0){
    	    once = 1;
    	    audio.Play();
    	    StartCoroutine("GameisOver");
    	    
    	}
    }
    
    public IEnumerator GameisOver(){
        yield return new WaitForSeconds(1);
        gameover.active = true;
        if (Globals.score >= Globals.bestscore){
            PlayerPrefs.SetInt("BestScore", Globals.score);
            Globals.bestscore = Globals.score;
        }
    }
}
