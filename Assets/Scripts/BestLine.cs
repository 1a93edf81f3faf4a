/*
 * Once a collider tagged BaseLine touches this marker, flags reachedbest, shows the lightning and
 * destroys the marker.
 */
using UnityEngine;

[System.Serializable]
public class BestLine : MonoBehaviour
{
    public Transform lightning;
    void OnTriggerEnter2D(Collider2D thing)
    {
        if (thing.tag == "BaseLine"){
            Globals.reachedbest = 1;
            lightning.active = true;
            Destroy(gameObject);
        }
    }
}
