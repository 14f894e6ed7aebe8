// Stand-in for NGUI 2.x's input side: UICamera (delivers touch events as messages), UIEventListener,
// UIButton, UIButtonMessage, UIButtonScale, UIButtonSound, UIImageButton, UICheckbox, UISlider, UIInput.
// Events reach a widget as messages (OnClick, OnPress(bool), OnDrag(Vector2)), as in NGUI.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	/// <summary>The touch being processed: what it pressed and whether releasing it still counts as a click.</summary>
	public class MouseOrTouch
	{
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public delegate void OnScreenResize();
	public static OnScreenResize onScreenResize;

	/// <summary>The touch of the event being delivered (from an OnPress(true) until its OnClick).</summary>
	public static MouseOrTouch currentTouch;

	static int s_width, s_height;

	/// <summary>Delivers an event to an object by message, as NGUI's input does: funcName is "OnClick",
	/// "OnPress" (param true/false), "OnDrag" (param Vector2 delta), ... OnPress(true) starts a touch that
	/// lasts until its OnClick; a click whose touch was cancelled (clickNotification set to None, e.g. by a
	/// drag handler) is not delivered. An event outside a touch gets a touch of its own. Like NGUI's
	/// raycast, input does not reach an object whose collider is off (a disabled UIButton).</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;
		bool press = funcName == "OnPress" && obj is bool && (bool)obj;
		bool own = press || currentTouch == null;
		if (own) currentTouch = new MouseOrTouch { pressed = go };
		MouseOrTouch touch = currentTouch;
		if (funcName != "OnClick" || touch.clickNotification != ClickNotification.None)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (currentTouch == touch && (funcName == "OnClick" || (own && !press))) currentTouch = null;
	}

	void Awake() { s_width = Screen.width; s_height = Screen.height; }

	void LateUpdate()
	{
		if (Screen.width == s_width && Screen.height == s_height) return;
		s_width = Screen.width; s_height = Screen.height;
		if (onScreenResize != null) onScreenResize();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A button: enabled state (its collider's, when it has one) and the colour of its tween target.</summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color disabledColor = Color.gray;

	bool mEnabled = true, mInitDone;
	Color mDefaultColor = Color.white;

	void Awake() { Init(); }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	public bool isEnabled
	{
		get { Collider col = collider; return col != null ? col.enabled : mEnabled; }
		set
		{
			if (isEnabled == value) return;
			mEnabled = value;
			Collider col = collider;
			if (col != null) col.enabled = value;
			UpdateColor(value, false);
		}
	}

	/// <summary>Gives the tween target's widget its normal or disabled colour (at once; NGUI fades it).</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		Init();
		if (tweenTarget == null) return;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) w.color = shouldBeEnabled ? mDefaultColor : disabledColor;
	}
}

/// <summary>Sends functionName to target (itself when none) with this object, on the chosen trigger.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}
	void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Scales its target on hover and press in NGUI; nothing is drawn here.</summary>
public class UIButtonScale : MonoBehaviour { }

/// <summary>Plays its clip on click (through NGUITools.PlaySound, which is silent here).</summary>
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick() { if (enabled) NGUITools.PlaySound(audioClip); }
}

/// <summary>Swaps sprites on hover and press in NGUI; nothing is drawn here.</summary>
public class UIImageButton : MonoBehaviour { }

/// <summary>A checkbox: a click toggles it; a change reaches onStateChange and functionName on
/// eventReceiver (the checkbox itself unless set), with UICheckbox.current set meanwhile. Checkboxes
/// sharing a radioButtonRoot are a radio group: checking one unchecks the others, and a checked one
/// cannot be unchecked. Start applies startsChecked and reports it.</summary>
public class UICheckbox : MonoBehaviour
{
	public static UICheckbox current;
	public delegate void OnStateChange(bool state);

	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public OnStateChange onStateChange;

	bool mChecked = true, mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || !mStarted) Set(value); }
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		}
		mChecked = state;
		UICheckbox previous = current;
		current = this;
		if (onStateChange != null) onStateChange(mChecked);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		current = previous;
	}
}

/// <summary>A slider: its value (0..1) sizes the foreground along x from fullSize, or fills a filled sprite. A drag
/// along it (the press taken on its thumb) moves the value by the drag's share of its length; a change of value is
/// sent as functionName, with the value, to eventReceiver (the settings take it in OnSliderChange).</summary>
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Vector2 fullSize = Vector2.zero;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float rawValue = 1f;

	bool mInitDone;

	public float sliderValue { get { return rawValue; } set { Set(value, false); } }

	public void ForceUpdate() { Set(rawValue, true); }

	void Start() { if (!mInitDone) Init(); }

	void OnDrag(Vector2 delta)
	{
		if (!mInitDone) Init();
		if (fullSize.x > 0f) sliderValue = rawValue + delta.x / fullSize.x;
	}

	void Init()
	{
		mInitDone = true;
		if (foreground != null && fullSize.x == 0f && fullSize.y == 0f) fullSize = foreground.localScale;
	}

	void Set(float input, bool force)
	{
		if (!mInitDone) Init();
		float val = Mathf.Clamp(input, 0f, 1f);
		if (val < 0.001f) val = 0f;
		if (!force && val == rawValue) return;
		rawValue = val;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
		if (foreground == null) return;
		UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();
		if (filled != null) { filled.fillAmount = val; return; }
		foreground.localScale = new Vector3(fullSize.x * val, fullSize.y, foreground.localScale.z);
		UIWidget w = foreground.GetComponent<UIWidget>();
		if (w != null) w.enabled = val > 0.001f;
	}
}

public class UIInput : MonoBehaviour
{
	public int maxChars = 0;
}
