// Stand-in for NGUI's UILabel and UISprite: they keep what the scripts set; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
