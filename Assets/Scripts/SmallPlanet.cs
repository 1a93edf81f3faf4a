/*
 * Handles the small planet that CameraMoving spawns at the moon: Awake sizes and offsets it and
 * ignores collisions with the object named TheMoon. When a ScoreNone collider touches it, it marks
 * itself hit. On a small death that hit planet drops 0.3, plays Eat and its sound, then grows and
 * is destroyed 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmallPlanet : MonoBehaviour
{
    public tk2dSpriteAnimator self;
    public int once;
    public int killer;
    
    public int personalhit;
    void Awake(){
        var scale = transform.localScale;
        scale.x = 1.3f;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = 1.3f;
        transform.localScale = scale;
        
        var pos = transform.position;
        pos.x -= 1;
        transform.position = pos;
        
        pos = transform.position;
        pos.y += 0.65f;
        transform.position = pos;
        Physics2D.IgnoreCollision(GameObject.Find("TheMoon").collider2D, collider2D);
    }
    void Update(){
        if (Globals.smalldeath == 1 && once == 0 && personalhit == 1){
            once = 1;
            var pos = transform.position;
            pos.y -= 0.3f;
            transform.position = pos;
            self.Play("Eat");
            audio.Play();
        }
        
            
        // Grows 0.1 per axis every rendered frame, so the rate follows the frame rate; killer
        // starts Kill only once.
        if (Globals.smalldeath == 1 && once == 1){
            
            var scale = transform.localScale;
            scale.x += 0.1f;
            transform.localScale = scale;
            
            scale = transform.localScale;
            scale.y += 0.1f;
            transform.localScale = scale;
            if (killer == 0)
            {
                killer = 1;
                StartCoroutine("Kill");
            }
        }
        
    }
    
    public IEnumerator Kill(){
        yield return new WaitForSeconds(1.2f);
        Destroy(gameObject);    
    }
    
    void OnTriggerEnter2D(Collider2D thing){
        if (thing.tag == "ScoreNone"){
            personalhit = 1;
        }
    }
}
