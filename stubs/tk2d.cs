// Stand-in for 2D Toolkit's sprite animator and text mesh: nothing is drawn; the animator keeps the name
// of the clip it was last asked to play, and the text mesh its text.
using UnityEngine;

public class tk2dSpriteAnimator : Component
{
    public string CurrentClip;

    /// <summary>Plays the animator's default clip.</summary>
    public void Play() { Play("Default"); }
    public void Play(string name) { CurrentClip = name; }
}

public class tk2dTextMesh : Component
{
    public string text;
}
