/*
 * Shows the rate popup on every fifth Awake, cycling Globals.ratepopup 0, 1, 2, 3, 4 and back to
 * 0; once lets only one branch run per Awake.
 */
using UnityEngine;

[System.Serializable]
public class RateAlive : MonoBehaviour
{
    public Transform ratepop;
    public int once;
    
    void Awake(){
        if (Globals.ratepopup == 0 && once == 0){
            once = 1;
            ratepop.active = true;
            Globals.ratepopup = 1;
        }
        
        if (Globals.ratepopup >= 1 && Globals.ratepopup <= 3 && once == 0){
            once = 1;
            ratepop.active = false;
            Globals.ratepopup++;
        }
        
        if (Globals.ratepopup == 4 && once == 0){
            once = 1;
            Globals.ratepopup = 0;
        }
    }
    
}
