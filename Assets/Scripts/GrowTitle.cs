/*
 * While growtitle is 1, enlarges this object by 0.05 on x and y each physics step, with no upper
 * limit.
 */
using UnityEngine;

[System.Serializable]
public class GrowTitle : MonoBehaviour
{

    void FixedUpdate()
    {
        if (Globals.growtitle == 1)
        {
            var scale = transform.localScale;
            scale.y += 0.05f;
            transform.localScale = scale;
            scale = transform.localScale;
            scale.x += 0.05f;
            transform.localScale = scale;
        }
    }
}
