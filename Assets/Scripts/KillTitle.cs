/*
 * Destroys this object 1.4 seconds after Globals.gamestarted becomes 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KillTitle : MonoBehaviour
{

    void Update(){
        if (Globals.gamestarted == 1)
        StartCoroutine("KillObject");
    }
    
    public IEnumerator KillObject(){
        yield return new WaitForSeconds(1.4f);
        Destroy(gameObject);
    }
}
