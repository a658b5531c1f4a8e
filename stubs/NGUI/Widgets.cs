// Stand-in for the NGUI widgets the game's scripts use (NGUI is not to be had here): labels, sprites,
// fonts, image buttons and anchors keep their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UISlicedSprite : UISprite {}

/// <summary>A blank placeholder font asset.</summary>
public class UIFont : MonoBehaviour {}

public class UIImageButton : MonoBehaviour {
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

public class UIAnchor : MonoBehaviour {
	public Vector2 relativeOffset;
}
