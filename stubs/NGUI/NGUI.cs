// Stand-in for the NGUI interface library: the atlas with its sprite data, NGUI's BetterList, and the
// widgets (UIWidget, UISprite, UILabel), UIButton and UISlider that src/ uses. Written from the callers
// in src/; nothing is drawn, the widgets only hold their values.
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : List<T>
{
}

public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	public Texture2D texture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> names = new BetterList<string>();
		foreach (UISpriteData sprite in spriteList)
			names.Add(sprite.name);
		return names;
	}

	public UISpriteData GetSprite(string p_name)
	{
		return spriteList.Find(s => s.name == p_name);
	}
}

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;

	public Vector2 localSize => new Vector2(width, height);

	public void SetDimensions(int p_width, int p_height)
	{
		width = p_width;
		height = p_height;
	}

	// In the widget's own space, centred on it.
	public Bounds CalculateBounds() => new Bounds(Vector3.zero, localSize);
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIButton : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
	public float value;
}
