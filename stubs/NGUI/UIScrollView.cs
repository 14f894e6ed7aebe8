// Stand-in for NGUI 2.x's lists and scrolling: UIGrid (lays out children), UIDraggablePanel (a clipped
// panel moved by drags), UIDragPanelContents (passes an item's press/drag to its panel), SpringPanel
// (glides a panel to a target), UICenterOnChild (centres the child nearest the panel's centre).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its active children in cells of cellWidth x cellHeight, left to right (or top to
/// bottom), maxPerLine to a line (0: one line); sorted by name when sorted is set.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	/// <summary>While set, Reposition leaves the children where they are.</summary>
	public bool ignoreReposition = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		if (ignoreReposition) return;
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t && t.gameObject.activeInHierarchy) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>A panel whose content is moved by drags (along the axes scale allows) inside its clip area.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Vector3 scale = Vector3.one;
	public OnDragFinished onDragFinished;
	public OnDragFinished onDragMoving;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	Bounds ContentBounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	/// <summary>Moves the content by an offset in the panel's local space, keeping the clip area in place on screen.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p == null) return;
		Vector4 cr = p.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		p.clipRange = cr;
	}

	/// <summary>Brings content that strays out of the clip area back (at once, or by a spring).</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = ContentBounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (scale.x == 0f) constraint.x = 0f;
		if (scale.y == 0f) constraint.y = 0f;
		if (constraint.magnitude <= 0.001f) return false;
		if (instant) MoveRelative(constraint);
		else SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
		return true;
	}

	/// <summary>Puts the content's top-left corner at the clip area's top-left corner.</summary>
	public void ResetPosition()
	{
		UIPanel p = panel;
		if (p == null) return;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		Bounds b = ContentBounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 cr = p.clipRange;
		float ox = b.min.x + cr.z * 0.5f, oy = b.max.y - cr.w * 0.5f;
		Vector3 pos = transform.localPosition;
		if (scale.x != 0f) pos.x += cr.x - ox;
		if (scale.y != 0f) pos.y += cr.y - oy;
		transform.localPosition = pos;
		cr.x = ox;
		cr.y = oy;
		p.clipRange = cr;
	}

	/// <summary>A press stops any spring; its release springs the content back inside and reports the drag finished.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (pressed)
		{
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			return;
		}
		RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	public void Drag(Vector2 delta)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
		if (onDragMoving != null) onDragMoving();
	}
}

/// <summary>On a list item: its press and drag move the panel it belongs to.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start() { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }

	void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }
	void OnDrag(Vector2 delta) { if (enabled && draggablePanel != null) draggablePanel.Drag(delta); }
}

/// <summary>Glides its panel's local position to target, moving the clip area with it, then stops.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	float mThreshold = 0f;

	void Update()
	{
		Vector3 before = transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.005f;
		Vector3 after = before + (target - before) * NGUIMath.SpringLerp(strength, Time.deltaTime);
		bool done = mThreshold >= (after - target).magnitude;
		if (done) { after = target; enabled = false; }
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			p.clipRange = cr;
		}
		if (done && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>On a grid in a draggable panel: after each drag, and on Recenter, picks the child nearest the
/// panel's centre as centeredObject and springs the panel so that child sits at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	UIDraggablePanel mDrag;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } set { mCenteredObject = value; } }

	void OnEnable() { Recenter(); }

	void OnDragFinished() { if (enabled) Recenter(); }

	public void Recenter()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work");
				enabled = false;
				return;
			}
			mDrag.onDragFinished += OnDragFinished;
		}
		UIPanel panel = mDrag.panel;
		if (panel == null) return;
		Vector4 clip = panel.clipRange;
		Transform dt = panel.transform;
		Vector3 center = dt.localPosition;
		center.x += clip.x;
		center.y += clip.y;
		if (dt.parent != null) center = dt.parent.TransformPoint(center);

		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = t.position - center;
			float sqrDist = d.x * d.x + d.y * d.y + d.z * d.z;
			if (sqrDist < min) { min = sqrDist; closest = t; }
		}
		if (closest == null) { mCenteredObject = null; return; }
		mCenteredObject = closest.gameObject;
		Vector3 offset = dt.InverseTransformPoint(closest.position) - dt.InverseTransformPoint(center);
		if (mDrag.scale.x == 0f) offset.x = 0f;
		if (mDrag.scale.y == 0f) offset.y = 0f;
		if (mDrag.scale.z == 0f) offset.z = 0f;
		SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, springStrength);
	}
}
