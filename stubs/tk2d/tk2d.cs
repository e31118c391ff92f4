// Stand-in for 2D Toolkit's sprite, text mesh, sprite animator and button: they keep what the scripts
// set; nothing is drawn or animated.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public int SortingOrder;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The name of the clip it was last told to play.</summary>
	public string clipName;

	public void Play (string name) => clipName = name;
}

public class tk2dButton : MonoBehaviour { }
