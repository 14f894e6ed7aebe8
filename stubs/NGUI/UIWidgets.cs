// Stand-in for NGUI 2.x's widgets and their containers: UIWidget, UILabel, UISprite (sliced, filled),
// UITexture, UIAtlas, UIPanel. They hold the state the game sets and reads; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] Texture mMainTexture;
	[SerializeField] Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public virtual Texture mainTexture { get { return mMainTexture; } set { mMainTexture = value; } }
	/// <summary>The material it is drawn with (one is made when none was given).</summary>
	public Material material { get { if (mMat == null) mMat = new Material((Shader)null); return mMat; } set { mMat = value; } }

	/// <summary>Snaps the position to whole units, as NGUI does; sprites also take their atlas size.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), pos.z);
	}

	/// <summary>The lower-left corner of the widget's unit square in its local space, by pivot.</summary>
	internal Vector2 PivotMin()
	{
		float x = mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft ? 0f
			: mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight ? -1f : -0.5f;
		float y = mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight ? -1f
			: mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight ? 0f : -0.5f;
		return new Vector2(x, y);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	/// <summary>As in NGUI, setting null leaves the text unchanged.</summary>
	public string text { get { return mText; } set { if (value != null) mText = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	/// <summary>A simple or filled sprite takes the size of its sprite in the atlas.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (this is UISlicedSprite) return;
		UIAtlas.Sprite sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null) transform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
	}
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); } }
}

public class UITexture : UIWidget
{
	[SerializeField] Shader mShader;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	public Shader shader { get { return mShader; } set { mShader = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }
}

/// <summary>An atlas: named sprites with their rectangles in the atlas texture.</summary>
public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in spriteList) if (s != null && s.name == name) return s;
		return null;
	}
}

/// <summary>A panel: its clip area (center x,y and size z,w in its local space) and settings.</summary>
public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic = false;
	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>Rebuilds the draw calls in NGUI; nothing is drawn here.</summary>
	public void Refresh() { }

	/// <summary>The offset that keeps content bounds [min,max] inside the clip area.</summary>
	internal Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		float hx = mClipRange.z * 0.5f, hy = mClipRange.w * 0.5f;
		return NGUIMath.ConstrainRect(min, max, new Vector2(mClipRange.x - hx, mClipRange.y - hy),
			new Vector2(mClipRange.x + hx, mClipRange.y + hy));
	}
}
