/*
 * Turns this object 0.5 degrees about z per physics step and stops its audio once shrinkmoon is
 * set.
 */
using UnityEngine;

[System.Serializable]
public class Spin : MonoBehaviour
{
    public float angle;
    void FixedUpdate(){
        angle = angle - 0.5f;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        
    }
    
    void Update(){
        if (Globals.shrinkmoon == 1)
        audio.Stop();
    }
    
}
