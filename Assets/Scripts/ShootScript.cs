/*
 * Fires a rocket when this object is tapped during play and no rocket is already in flight.
 */
using UnityEngine;

[System.Serializable]
public class ShootScript : MonoBehaviour
{
    public GameObject rocket;
    public RaycastHit hit;
    public Transform campos;
    
    public Transform touchshootext;

    void Start()
    {

    }

    void OnMouseDown()
    {
        if (Globals.gamestarted == 1 && Globals.rocketinplay == 0 && Globals.gameover != 1){
            
            if (!Input.GetMouseButtonDown(0)){
                if (Input.touchCount <= 0){
                    // No touch so stop processing this function.
                    return;
                }
                if (Input.GetTouch(0).phase != TouchPhase.Began){
                    /* 
                     * The first finger is not in its first touch phase. 
                     * Stop processing this function.
                     */
                    return;
                }
            }
        
            // Hides the shoot hint once a press gets past the input checks.
            touchshootext.active = false;
            
            // The raycast is a 3D physics cast of up to 20 units; on a hit, the rocket spawns at
            // the ray's x with z 0, ten units below campos.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out hit, 20))
             {
	             Debug.Log(hit.transform.name);
                 var v3 = ray.origin;
                 v3.z = 0;
                 v3.y = campos.position.y - 10;
                 ray.origin = v3;
                 
                 Instantiate(Resources.Load("Sprites/Rocket", typeof(GameObject)), ray.origin, Quaternion.identity);
             }
             // rocketinplay 1 blocks further shots until MoveUP or CameraMoving.StopMove sets it
             // back to 0.
             Globals.rocketinplay = 1;
        }
    }
    void Update()
    {

    }
}
