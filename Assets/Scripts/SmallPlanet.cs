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
        // Resizes and moves the planet from the spawn point at the moon's centre: x 1 to the left
        // and y 0.65 up.
        var x = 1.3f;
        var scale = transform.localScale;
        scale.x = x;
        transform.localScale = scale;
        var y = 1.3f;
        scale = transform.localScale;
        scale.y = y;
        transform.localScale = scale;
        
        var x1 = transform.position.x - 1;
        var pos = transform.position;
        pos.x = x1;
        transform.position = pos;
        
        var y1 = transform.position.y + 0.65f;
        pos = transform.position;
        pos.y = y1;
        transform.position = pos;
        // Keeps the new planet from colliding with the moon it spawned from; this needs an object
        // named "TheMoon" in the scene.
        Physics2D.IgnoreCollision(GameObject.Find("TheMoon").collider2D, collider2D);
    }
    void Update(){
        // Only the planet touched by the ScoreNone popup plays the eat effect, and it drops 0.3 to
        // line up.
        if (Globals.smalldeath == 1 && once == 0 && personalhit == 1){
            once = 1;
            var x = transform.position.x + 0;
            var pos = transform.position;
            pos.x = x;
            transform.position = pos;
            var y = transform.position.y - 0.3f;
            pos = transform.position;
            pos.y = y;
            transform.position = pos;
            self.Play("Eat");
            audio.Play();
        }
        
            
        // Keeps growing every frame until it is destroyed 1.2 seconds later.
        if (Globals.smalldeath == 1 && once == 1){
            
            var x = transform.localScale.x + 0.1f;
            var scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
            
            var y = transform.localScale.y + 0.1f;
            scale = transform.localScale;
            scale.y = y;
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
