// Stand-in for the UI kit's widgets that the scripts use: plain components holding what is
// shown. A click is the host calling the button's public method.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour {
	public string text;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}
