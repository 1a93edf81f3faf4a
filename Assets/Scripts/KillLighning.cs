/*
 * After the game starts and the best line is reached, destroys this object 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KillLighning : MonoBehaviour
{
    

    void Update(){
        if (Globals.gamestarted == 1 && Globals.reachedbest == 1)
        StartCoroutine("KillObject");
    }
    
    public IEnumerator KillObject(){
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
    }
}
