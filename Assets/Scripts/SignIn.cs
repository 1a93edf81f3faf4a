/*
 * Tries to log in on the first scene start and then every fifth start while still logged out,
 * tracked by logtry.
 */
using UnityEngine;

[System.Serializable]
public class SignIn : MonoBehaviour
{
    void Start()
    {
        if (Globals.loggedin == 0 && Globals.logtry == 0){
            GoogleGPGS.Instance().Login();
            Globals.logtry++;
        } 
        Globals.loggedin = GoogleGPGS.Instance().IsUserLoggedIn() ? 1 : 0;
        if (Globals.logtry >= 5){
            Globals.logtry = 0;
        } else {
            Globals.logtry++;
        }
    }
}
