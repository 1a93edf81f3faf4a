/*
 * Destroys this object 1.4 seconds after it is created, starting the timer in Awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KillScore : MonoBehaviour
{
    

    void Awake(){
        StartCoroutine("KillObject");
    }
    
    public IEnumerator KillObject(){
        yield return new WaitForSeconds(1.4f);
        Destroy(gameObject);
    }
}
