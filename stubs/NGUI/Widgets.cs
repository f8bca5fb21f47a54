// Stand-in of the NGUI widgets: plain components holding what the scripts write, so it can be read back.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public int width = 100;
	public int height = 100;
	public int depth;
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float value_;

	public float value
	{
		get { return value_; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == value_)
				return;
			value_ = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UILabel : UIWidget
{
	/// <summary>
	/// NGUI's UILabel also has ResizeFreely and ResizeHeight; this stub has only these two.
	/// </summary>
	public enum Overflow { ShrinkContent, ClampContent }

	public string text = "";
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
	public bool invert;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string defaultText = "";
	public string text { get { return value; } set { this.value = value; } }
}

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// Never set in this stub; NGUI sets it to the clicked button while onClick runs.
	/// </summary>
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite = "";
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
}

public class UIAtlas : MonoBehaviour
{
}
