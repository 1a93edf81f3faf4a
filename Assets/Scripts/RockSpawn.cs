/*
 * Spawns a random rock prefab from Resources at this spawner's position, two seconds after start
 * and every 13 seconds after that.
 */
using UnityEngine;

[System.Serializable]
public class RockSpawn : MonoBehaviour
{
    public Transform Rock1;
    public Transform Rock2;
    public Transform Rock3;
    
    public int number;
    
    
    public void Spawn(){
        // Range with ints excludes 4, so number is 0 to 3 and a 0 spawns nothing, one call in four
        // on average.
        number = Random.Range(0, 4);
        
        if (number == 1){
            Instantiate(Resources.Load("Sprites/Rock1", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
        }
        
        if (number == 2){
            Instantiate(Resources.Load("Sprites/Rock2", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
        }
        
        if (number == 3){
            Instantiate(Resources.Load("Sprites/Rock3", typeof(GameObject)), gameObject.transform.position, Quaternion.identity);
        }
        
    }
    
    void Start(){
        InvokeRepeating("Spawn", 2, 13);
    }
}
