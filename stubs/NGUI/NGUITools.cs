// Stand-in for NGUI 2.x's helpers: NGUITools (children, activation, destroy, lookups, sound), NGUIMath
// (widget bounds) and NGUIDebug (log). Only what the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent with an identity local transform and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Activates or deactivates. As in NGUI, activating an object whose children are all inactive
	/// activates them too (its support for the older, non-nested active state).</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform); else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}

	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		for (int i = 0; i < go.transform.childCount; ++i) SetLayer(go.transform.GetChild(i).gameObject, layer);
	}

	/// <summary>Destroys at the end of the frame; a game object leaves its parent at once (so a grid no longer counts it).</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj) { if (obj != null) Object.DestroyImmediate(obj); }

	/// <summary>The component of type T on the object or its nearest parent that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>Nothing is audible here; like NGUI without an AudioListener in the scene, no source plays it.</summary>
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }
}

public static class NGUIMath
{
	/// <summary>Bounds of the active widgets under child, in root's local space. A widget covers one unit
	/// of its own local space (its transform's scale is its size, as in NGUI 2.x), placed by its pivot.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		bool first = true;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			Vector2 lo = w.PivotMin();
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3(lo.x + (i & 1), lo.y + (i >> 1), 0f);
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	/// <summary>NGUI's spring step: the fraction of the way to go after deltaTime at the given strength.</summary>
	internal static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = (int)System.Math.Round(deltaTime * 1000f);
		return 1f - (float)System.Math.Pow(1f - Mathf.Clamp(0.001f * strength, 0f, 1f), ms);
	}

	/// <summary>The offset that moves [min,max] inside the area (or the area inside it, when larger).</summary>
	internal static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
		if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
		if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}
}

public class NGUIDebug : MonoBehaviour
{
	public static void Log(string text) { Debug.Log(text); }
}
