// Stand-in for iTween: MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo and ShakePosition, each an iTween
// component on the target that acts over "time" seconds of game time (after "delay"), eased by "easetype",
// then sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" (the target by default) and
// removes itself. Argument keys are case-insensitive, as in iTween. Also read: "position"/"rotation"/
// "scale"/"amount" or "x"/"y"/"z", "islocal" (MoveTo, RotateTo, ShakePosition), "looptype" (none, loop,
// pingPong). A new tween of the same kind on an object replaces the running one, unless its arguments
// are identical (then the new one is dropped).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only six ease curves exist here, where iTween has many more, such as the spring, bounce and
	/// punch curves; an ease name outside these six falls back to the default ease.
	/// </summary>
	public enum EaseType { easeInOutQuad, easeInOutExpo, easeOutExpo, easeInOutSine, linear, easeInOutBack }
	public enum LoopType { none, loop, pingPong }

	/// <summary>
	/// Only six tween kinds exist here; iTween also has others, such as ColorTo, FadeTo and
	/// ValueTo, and MoveTo along a path.
	/// </summary>
	enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ShakePosition }

	Kind m_kind;
	Hashtable m_args;
	float m_time, m_delay, m_elapsed;
	bool m_running, m_done, m_local, m_forward = true;
	EaseType m_ease;
	LoopType m_loop;
	Vector3 m_from, m_to, m_applied;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.RotateTo, Hash("rotation", rotation, "time", time)); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.ScaleTo, Hash("scale", scale, "time", time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakePosition, Hash("amount", amount, "time", time)); }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null || args == null) return;
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double || v is long) v = Convert.ToSingle(v);
			clean[e.Key.ToString().ToLowerInvariant()] = v;
		}
		iTween t = target.AddComponent<iTween>();
		t.m_kind = kind;
		t.m_args = clean;
		// Only "time" and "delay" set the timing here: keys such as "speed", "ignoretimescale",
		// "onstart" and "onupdate" are ignored, while iTween reads them.
		t.m_time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
		t.m_delay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
		t.m_local = clean["islocal"] is bool && (bool)clean["islocal"];
		t.m_ease = ParseEnum(clean["easetype"], kind == Kind.ShakePosition ? EaseType.linear : EaseType.easeOutExpo);
		t.m_loop = ParseEnum(clean["looptype"], LoopType.none);
	}

	static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T) return (T)value;
		T parsed;
		return value is string && Enum.TryParse((string)value, true, out parsed) ? parsed : fallback;
	}

	void Update()
	{
		if (m_done || m_args == null) return;
		if (!m_running)
		{
			m_elapsed += Time.deltaTime;
			if (m_elapsed < m_delay) return;
			if (!TweenStart()) return;
			m_elapsed = 0f;
		}
		m_elapsed += Time.deltaTime;
		float p = m_time > 0f ? Mathf.Clamp(m_elapsed / m_time, 0f, 1f) : 1f;
		Apply(p);
		if (p >= 1f) Complete();
	}

	/// <summary>Takes the start and end values from the object as it is now; settles a conflict with a running tween.</summary>
	bool TweenStart()
	{
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || !other.m_running || other.m_done || other.m_kind != m_kind) continue;
			if (SameArgs(other.m_args, m_args)) { Dispose(); return false; }
			other.Dispose();
		}
		m_running = true;
		switch (m_kind)
		{
			case Kind.MoveTo:
				m_from = m_local ? transform.localPosition : transform.position;
				m_to = Target("position", m_from);
				break;
			case Kind.RotateTo:
				m_from = m_local ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 to = Target("rotation", m_from);
				m_to = new Vector3(Shortest(m_from.x, to.x), Shortest(m_from.y, to.y), Shortest(m_from.z, to.z));
				break;
			case Kind.ScaleTo:
				m_from = transform.localScale;
				m_to = Target("scale", m_from);
				break;
			case Kind.MoveBy:
				m_from = Vector3.zero;
				m_to = Target("amount", Vector3.zero);
				break;
			case Kind.RotateBy:
				m_from = Vector3.zero;
				m_to = Target("amount", Vector3.zero) * 360f;
				break;
			case Kind.ShakePosition:
				m_from = m_local ? transform.localPosition : transform.position;
				m_to = Target("amount", Vector3.zero);
				break;
		}
		m_applied = m_from;
		return true;
	}

	Vector3 Target(string key, Vector3 start)
	{
		Vector3 v = m_args[key] is Vector3 ? (Vector3)m_args[key] : start;
		if (m_args.Contains("x")) v.x = Convert.ToSingle(m_args["x"]);
		if (m_args.Contains("y")) v.y = Convert.ToSingle(m_args["y"]);
		if (m_args.Contains("z")) v.z = Convert.ToSingle(m_args["z"]);
		return v;
	}

	static float Shortest(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return from + d;
	}

	/// <summary>Applies the tween p (0..1) of the way through this run (a ping-pong run going back runs from the end).</summary>
	void Apply(float p)
	{
		Vector3 v = p >= 1f ? (m_forward ? m_to : m_from) : m_from + (m_to - m_from) * Ease(m_ease, m_forward ? p : 1f - p);
		switch (m_kind)
		{
			case Kind.MoveTo:
				if (m_local) transform.localPosition = v; else transform.position = v;
				break;
			case Kind.RotateTo:
				if (m_local) transform.localEulerAngles = v; else transform.eulerAngles = v;
				break;
			case Kind.ScaleTo:
				transform.localScale = v;
				break;
			case Kind.MoveBy:
				transform.Translate(v - m_applied, Space.Self);
				break;
			case Kind.RotateBy:
				transform.Rotate(v - m_applied, Space.Self);
				break;
			case Kind.ShakePosition:
				// Back to the start, then a random offset within amount, shrinking to nothing at the end.
				float left = 1f - p;
				v = m_from + new Vector3(UnityEngine.Random.Range(-m_to.x * left, m_to.x * left),
					UnityEngine.Random.Range(-m_to.y * left, m_to.y * left), UnityEngine.Random.Range(-m_to.z * left, m_to.z * left));
				if (m_local) transform.localPosition = v; else transform.position = v;
				break;
		}
		m_applied = v;
	}

	void Complete()
	{
		string oncomplete = m_args["oncomplete"] as string;
		if (m_loop == LoopType.none) m_done = true;
		if (!string.IsNullOrEmpty(oncomplete))
		{
			GameObject receiver = m_args["oncompletetarget"] as GameObject;
			if (receiver == null) receiver = gameObject;
			receiver.SendMessage(oncomplete, m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
		if (m_loop == LoopType.none) { Dispose(); return; }
		m_elapsed = 0f;
		if (m_loop == LoopType.pingPong) m_forward = !m_forward;
	}

	void Dispose()
	{
		m_done = true;
		Destroy(this);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b)
			if (!a.Contains(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	static float Ease(EaseType ease, float v)
	{
		const float s = 1.70158f * 1.525f;
		switch (ease)
		{
			case EaseType.linear: return v;
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * v) - 1f);
			case EaseType.easeInOutQuad:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v;
				v -= 1f;
				return -0.5f * (v * (v - 2f) - 1f);
			case EaseType.easeInOutExpo:
				v *= 2f;
				if (v < 1f) return 0.5f * (float)Math.Pow(2, 10 * (v - 1f));
				v -= 1f;
				return 0.5f * (-(float)Math.Pow(2, -10 * v) + 2f);
			case EaseType.easeInOutBack:
				v *= 2f;
				if (v < 1f) return 0.5f * (v * v * ((s + 1f) * v - s));
				v -= 2f;
				return 0.5f * (v * v * ((s + 1f) * v + s) + 2f);
			default: return 1f - (float)Math.Pow(2, -10 * v);
		}
	}
}
