// Stand-in for NGUI's widgets (Tasharen Entertainment): UIRect, UIWidget, sprites, UILabel, UISlider, EventDelegate.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int height { get; set; } = 100;
}

public abstract class UIBasicSprite : UIWidget
{
}

public class UISpriteData
{
	public string name;
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }

	/// <summary>
	/// Builds new sprite data carrying only spriteName in this stub; NGUI looks the sprite up in
	/// the widget's atlas.
	/// </summary>
	public UISpriteData GetAtlasSprite() { return new UISpriteData { name = spriteName }; }
}

public class UI2DSprite : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UIProgressBar : UIWidget
{
	float v = 1f;

	public float value { get { return v; } set { v = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

public class UISlider : UIProgressBar
{
}
