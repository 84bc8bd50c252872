// Stand-in for NGUI, the UI plugin, which can't be had here: plain widgets with only the members
// that the game's scripts call. Nothing is drawn.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}
