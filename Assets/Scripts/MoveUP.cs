/*
 * Flies a rocket upward and resolves what it hits through the shared Globals. A Moon hit stops the
 * moon and scores by flight time, and an Out hit ends the game. A SmallPlanet hit ends it as a
 * small death and leaves a ScoreNone marker that the planet reacts to.
 */
using UnityEngine;

[System.Serializable]
public class MoveUP : MonoBehaviour
{
    public int speed = 12;
    /// <summary>
    /// Physics steps since spawn, counted in FixedUpdate; it sets the score band on a Moon hit.
    /// </summary>
    public int count;

    void FixedUpdate () 
    {
        count++;
    }

    void Update()
    {
        
        gameObject.transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
    
    
    void OnTriggerEnter2D(Collider2D thing)
    {
        if (thing.tag == "Moon"){
            
            Globals.moonspeed = 0;
            Globals.stopmoon = 1;
            // Bands: up to 35 steps gives 10, 36 to 60 gives 20, 61 or more gives 30, so a count
            // of 40 scores 20. Every band also adds to hits and angrycounter.
            if (count <= 35){
                Instantiate(Resources.Load("Sprites/Score10", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
                Globals.score += 10;
                Globals.hits++;
                Globals.angrycounter++;
            }
            if (count >= 36 && count <= 60){
                Instantiate(Resources.Load("Sprites/Score20", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
                Globals.score += 20;
                Globals.hits++;
                Globals.angrycounter++;
            }
            if (count >= 61){
                Instantiate(Resources.Load("Sprites/Score30", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
                Globals.score += 30;
                Globals.hits++;
                Globals.angrycounter++;
            }
            Destroy(gameObject);
        }

        if (thing.tag == "Out"){
            Globals.rocketinplay = 0;
            Globals.gameover = 1;
            Destroy(gameObject);
        }
        
        if (thing.tag == "SmallPlanet"){
            Globals.rocketinplay = 0;
            Globals.smalldeath = 1;
            Globals.gameover = 1;
            Globals.moonspeed = 0;
            Globals.stopmoon = 1;
            Instantiate(Resources.Load("Sprites/ScoreNone", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
