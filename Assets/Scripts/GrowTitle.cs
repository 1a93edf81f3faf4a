using UnityEngine;

[System.Serializable]
public class GrowTitle : MonoBehaviour
{

    /// <summary>
    /// Grows by 0.05 per physics step with no upper limit, so something else has to remove the
    /// title, as KillTitle does.
    /// </summary>
    void FixedUpdate()
    {
        if (Globals.growtitle == 1)
        {
            var y = transform.localScale.y + 0.05f;
            var scale = transform.localScale;
            scale.y = y;
            transform.localScale = scale;
            var x = transform.localScale.x + 0.05f;
            scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
        }
    }
}
