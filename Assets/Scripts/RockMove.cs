/*
 * Drifts a rock left at speed and down at half of speeddown units per second (0.125 by default)
 * until it touches a RockWall.
 */
using UnityEngine;

[System.Serializable]
public class RockMove : MonoBehaviour
{
    public int speed = 1;
    public float speeddown = 0.25f;
    void Update() 
    {
        gameObject.transform.Translate(Vector3.left * speed * Time.deltaTime);
        gameObject.transform.Translate(Vector3.down * speeddown * Time.deltaTime/2);
    }
    void OnTriggerEnter2D(Collider2D thing)
    {
        if (thing.tag == "RockWall"){
            Destroy(gameObject);
        }
    }
}
