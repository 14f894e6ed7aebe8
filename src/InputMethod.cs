/*
 * Turns pointer input into per-frame drag deltas in a 720x1280 space, scaled by the speed setting.
 * Subclasses say whether a pointer is down, whether this is its first frame, and where it is.
 * UpdateInput returns Quit on Escape and Touch with a delta while the pointer is down. It returns
 * Tap on the first frame after a press ends. CreateInput always builds the touch variant.
 */
using UnityEngine;

public abstract class InputMethod
{
	protected bool pressed = false;

	private Vector2 basis_pos;//タッチ移動の中心座標

	protected float moveFactor;//タッチ移動倍率値

	protected readonly Vector2 ScreenSize = new Vector2(720.0f, 1280.0f);

	public struct InputResult {
		public enum InputType {
			None,
			Release,	//入力していないときの処理区別
			Touch,		//移動入力操作中の処理報告
			Tap,		//タップ（入力を離した時）
			Quit,
		}
		
		public InputType inputType;
		public Vector2 deltaPos;	//2D情報
	}

	// プレイヤーボタン操作状態を返す
	public bool IsPress{
		get{
			return pressed;
		}
		set{
			pressed = value;
		}
	}

	public Vector2 OldMousePos {
		get { return basis_pos; }
	}

	public InputMethod() {
		moveFactor = SetupDataInfo.Get.GetSpeed ();
	}

	public void SetmoveFactor(){
		moveFactor = SetupDataInfo.Get.GetSpeed ();
	}
	// 入力処理
	public InputResult UpdateInput() {	
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			return new InputResult() { inputType = InputResult.InputType.Quit };
		}

		if (IsMove) {
			return ProcessInput (InputPos, IsFirstInput);
		}
		else{
			InputResult result = new InputResult();
			result.inputType = InputResult.InputType.Release;
			result.deltaPos = Vector2.zero;
			// pressed is set on a first touch and cleared here, so one Tap follows each release,
			// however long the drag was.
			if (pressed) {
				result.inputType = InputResult.InputType.Tap;
			}
			pressed = false;
			return result;
		}		
	}

	/// <summary>
	/// 入力系の解析ごとの共通部化
	/// </summary>
	protected InputResult ProcessInput(Vector2 inputPos, bool firstTouch) {
		// On a first touch the origin is the touch itself, so that frame's delta is zero. After
		// that the origin follows the pointer: positions 100 then 130 give 30 times moveFactor.
		if (firstTouch) {
			basis_pos = inputPos;
			pressed = true;
		}

		Vector2 delta = inputPos - basis_pos;
		basis_pos = inputPos;
		
		InputResult result = new InputResult();
		result.inputType = InputResult.InputType.Touch;
		result.deltaPos = delta * moveFactor;
		
		return result;
	}

	// デバイスごとに初期化を行う
	public static InputMethod CreateInput() {
		return new InputMethodTouch();
	}
	// プレイヤー Play時の初期化行動
	public void OnPlayerPlay(){
		// 押した位置
		if (IsMove) {
			basis_pos = InputPos;
		}
	}

	// 継承先で実装
	protected abstract bool IsMove { get; }
	protected abstract bool IsFirstInput{ get; }
	protected abstract Vector2 InputPos { get; }
}
