// Stand-in for the 2D Toolkit plug-in: only the members the game calls. There is no art or mesh:
// a sprite collection is its name table, a text mesh shows the text last committed.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string[] spriteNames = new string[0];
    public int spriteId;

    public int GetSpriteIdByName(string name)
    {
        return System.Array.IndexOf(spriteNames, name);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public string shownText { get; private set; }

    public void Commit()
    {
        shownText = text;
    }
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public Vector2 dimensions;
}

public class tk2dCamera : MonoBehaviour { }

public class tk2dCameraAnchor : MonoBehaviour
{
    public tk2dCamera tk2dCamera;
    public Vector2 offset;
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

// Clips loop until another is played.
public class tk2dAnimatedSprite : MonoBehaviour
{
    private bool paused_;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public bool Playing { get { return CurrentClip != null && !paused_; } }

    public void Play(string name)
    {
        CurrentClip = new tk2dSpriteAnimationClip { name = name };
    }

    public void Pause() { paused_ = true; }
    public void Resume() { paused_ = false; }
}

public class tk2dButton : MonoBehaviour
{
    public Camera viewCamera;
}
