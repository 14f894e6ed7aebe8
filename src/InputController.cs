/*
 * Moves and banks the player ship each frame from drags supplied by an InputMethod, keeping it
 * inside a screen-sized area that follows the camera's z. Two scripted modes take over Update
 * before any input is read: SetStateCompete starts a pull-back-then-launch motion, and SetAppear
 * starts an entry glide that ends itself. Game-state events subscribed in Start turn input on and
 * off through EnableInput. A tap is forwarded to every BossAttackBehavior, and stun keeps the
 * banking but freezes position.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	// プレイヤーが撃てるボムの上限をなくす
	public bool noLimitPlayerBomb = false;

	public float rollSpeed = 10;
	public float rollDegreeMax = 40;

	public float roll = 0;
	private PlayerBehavior			playerBehavior;
	private PlayerBomb 				playerBomb;
	private PlayerBombInfo			playerBombInfo;
	public  InputMethod				inputMethod;

	private bool stun=false;
	private bool updatable = false;
	private float fUpMoveSpeed = -3.0f;
	private float SpeedAdd = 0.0f;
	private int nMoveStep = 0;
	private float fDelayTime = 0.05f;
	private float fTickTime = 0.0f;

	/// <summary>
	/// The play area in the same 720-wide units that InputMethod maps pointer positions to; its
	/// height switches between 1280 and 1080 on resize.
	/// </summary>
	private Vector2 ScreenSize = new Vector2(720.0f, 1280.0f);
	public float m_moveFactor = 1.5f;

	private float fCameraSize = 512.0f;
	private float fBaseWHRatio = 1.5f;
	private float lastTap = 0;
	private bool AppearState = false;

	private Bounds screenBounds { get { return Global.WorldBound.worldBound; } }
	public bool IsPause { get { return updatable; } }

	private bool StateCompete = false;

	private Transform ShipTransform{ get; set; }
	// Use this for initialization
	void Start () {
		if (inputMethod != null) {
			inputMethod = null;
		}

		//デバイスの入力モードの選択
		inputMethod = InputMethod.CreateInput();

		// When GetParentObjTag finds no Player object, the bomb components stay null and OnBomb
		// does nothing.
		GameObject player = Global.UtilFunction.GetParentObjTag(gameObject, "Player");
		if (player)
		{
			playerBehavior = player.GetComponent<PlayerBehavior>();
			playerBomb = player.GetComponent<PlayerBomb>();
			playerBombInfo = player.GetComponent<PlayerBombInfo>();
		}
		ShipTransform = (Transform)gameObject.GetComponent<Transform>();

		updatable = true;

		// Play and unpause enable input; death, game clear and pause disable it.
		Global.PlayerInfo.GameInfo.OnPlayerPlay += OnPlay;
		Global.PlayerInfo.GameInfo.OnPause += OnPause;
		Global.PlayerInfo.GameInfo.OnPlayerDied += OnStop;
		Global.PlayerInfo.GameInfo.OnGameClear += OnStop;

		UICamera.onScreenResize += ScreenSizeChanged;
	}


	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}
	void ScreenSizeChanged()
	{
		float fNowWHRatio = (float)Screen.height / (float)Screen.width;
		// Keeps the orthographic size proportional to the height-to-width ratio: at 1.5 it stays
		// 512, and at 1.778 it becomes 512/1.5*1.778, about 607.
		Camera.main.orthographicSize = fCameraSize / fBaseWHRatio * fNowWHRatio; 
		// Above a ratio of 1.5 the taller 1280 limit applies, otherwise 1080.
		if( fNowWHRatio > 1.5 )
		{
			ScreenSize = new Vector2(720.0f, 1280.0f);
		}
		else
		{
			ScreenSize = new Vector2(720.0f, 1080.0f);
		}
	}

	void OnEnable() {
		// Before Start runs, inputMethod is null, so the first enabling skips this and Start sets
		// updatable itself.
		if (inputMethod != null) {
			EnableInput(true);
		}
	}

	void OnPlay() {
		EnableInput(true);
	}
	void OnStop() {
		EnableInput(false);
	}
	void OnPause(bool pause) {
		EnableInput(!pause);
	}

	public void SetStateCompete()
	{
		StateCompete = true;
		fUpMoveSpeed = -8.0f;
		SpeedAdd = 4.0f;
		nMoveStep = 0;
		fDelayTime = 0.05f;
		fTickTime = 0.0f;
	}

	void ProcessAccMove()
	{
		if ( nMoveStep == 0 )
		{
			ShipTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			// Steps are per frame and not scaled by time. From -8 with SpeedAdd 4, the ship moves
			// back 8, 4.05 and 0.15 units, then speed reaches 3.7, is clamped to 0, and the wait
			// step begins. After that the third step speeds up without limit.
			gameObject.transform.Translate(0, 0, fUpMoveSpeed);
			SpeedAdd -= 0.05f;
			fUpMoveSpeed += SpeedAdd;
			if( fUpMoveSpeed >= 0.0f )
			{
				fUpMoveSpeed = 0;
				nMoveStep = 1;
				SpeedAdd = 0.0f;
			}
		}
		else if( nMoveStep == 1 )
		{
			fTickTime += Time.smoothDeltaTime;
			if( fTickTime >= fDelayTime )
			{
				nMoveStep = 2;
			}
		}
		else
		{
			ShipTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			gameObject.transform.Translate(0, 0, fUpMoveSpeed);
			SpeedAdd += 0.05f;
			fUpMoveSpeed += SpeedAdd;
		}

	}

	public void OnDisbleInput()
	{
		updatable = false;
	}
	public void SetAppear()
	{
		AppearState = true;
		fUpMoveSpeed = 6.0f;
		SpeedAdd = 1.0f;
		nMoveStep = 0;
		fDelayTime = 0.05f;
		fTickTime = 0.0f;
	}
	void AppearMove()
	{
		ShipTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		// Per-frame amounts again: the first frames move 6, 6.95 and 7.85 units, until local z
		// passes 200 or the speed turns negative.
		gameObject.transform.Translate(0, 0, fUpMoveSpeed);
		SpeedAdd -= 0.05f;
		fUpMoveSpeed += SpeedAdd;

		// プレイヤーが十分なスピードで移動したら、カウント終了
		if (gameObject.transform.localPosition.z > 200.0f || fUpMoveSpeed < 0.0f) {
			AppearState = false;
			BackGroundControlMgr.Get.streamGround.EndleHyperBosstEffect ();
			Global.PlayerInfo.isContinueRebirth = false;
		}
	}
	// Update is called once per frame
	void Update () {

		// Both scripted modes run before the updatable check, so they move the ship even while
		// input is disabled. StateCompete is only ever set, so once begun it holds for the rest of
		// this object's life.
		if (StateCompete) {
			ProcessAccMove ();
			return;
		}

		if (AppearState) {
			AppearMove ();
			return;
		}

		if (!updatable)
			return;

		if (Global.PlayerInfo.isContinueRebirth) {
			return;
		}

		Vector3 now_pos = ShipTransform.position;

		//処理上で姿勢制御のスピード
		float roll_tick = Time.smoothDeltaTime * rollSpeed;
		bool is_auto_correct = false;

		InputMethod.InputResult result = inputMethod.UpdateInput();

		// デバイスが持つ終了ボタンを押した
		if (result.inputType == InputMethod.InputResult.InputType.Quit) {
			Debug.Log("ESC");
		}

		// タップされたら
		if (!inputMethod.IsPress && result.inputType == InputMethod.InputResult.InputType.Tap) {
			processTap();
		}

		//移動範囲制限
		BoxCollider boxc = gameObject.GetComponent<BoxCollider>();
		//BoxColliderのサイズを拡張して画面外にいくのを抑止する
		float boxcollider_x = boxc.size.x * 2;//倍の距離
		float camera_z = Camera.mainCamera.transform.position.z;

		Vector3 new_pos = now_pos;
		// x is limited to the screen minus twice the collider width on each side, and z to the
		// screen minus four times that, centred on the camera's z. A width of 720 and a collider
		// 20 wide give x from -320 to 320.
		new_pos.x = Mathf.Clamp(now_pos.x + result.deltaPos.x, -ScreenSize.x / 2 + boxcollider_x, ScreenSize.x / 2 - boxcollider_x);
		new_pos.z = Mathf.Clamp(now_pos.z + result.deltaPos.y, (-ScreenSize.y / 2) + (boxcollider_x * 2) + camera_z, ScreenSize.y / 2 - (boxcollider_x * 2) + camera_z);

		//ロール操作する状態制御
		if (now_pos.x < new_pos.x) {
			// Moving right banks toward negative roll and moving left toward positive, by
			// roll_tick per frame. With no sideways motion, DecreaseRoll eases back at 30 percent
			// of that rate.
			roll -= roll_tick;
			is_auto_correct = true;
		} else if (new_pos.x < now_pos.x) {
			roll += roll_tick;
			is_auto_correct = true;
		}

		//姿勢処理
		if (!is_auto_correct) {
			DecreaseRoll(roll_tick * 0.3f);
		}
		roll = Mathf.Clamp(roll, -1, 1);

		float degree = roll * rollDegreeMax;
		if (roll < 0) {
			// Roll in -1..1 maps to plus or minus rollDegreeMax, with negatives written from 360
			// down: roll -0.5 with 40 gives 340.
			degree = 360 + degree;
		}
		ShipTransform.rotation = Quaternion.AngleAxis(degree, new Vector3(0, 0, 1));

		//スタン中は移動を抑止する
		if (stun) {
			// The bank is already applied at this point, so a stunned ship still tilts but stays
			// in place.
			return;
		}

		ShipTransform.position = new_pos;
	}


	// タップ間隔の記録と、ボスへのタップ通知
	void processTap() {
		float now = Time.realtimeSinceStartup;
		// A single tap records its time, and a second tap within 0.2 seconds resets lastTap to 0,
		// so a third quick tap counts as a new first tap.
		if (now - lastTap < 0.2f) {	// 0.2秒以内なら
			lastTap = 0;	// 初期化
		} else {
			lastTap = now;	// 初期化
		}

		// 画面分割装飾用タップ通知
		BossAttackBehavior[] bosses = (BossAttackBehavior[])FindObjectsOfType(typeof(BossAttackBehavior));
		foreach(BossAttackBehavior behavior in bosses) {
			// OldMousePos is the last pointer position in 720x1280 units, not in world space.
			behavior.BroadcastMessage("TappingScreen", inputMethod.OldMousePos, SendMessageOptions.DontRequireReceiver);
		}
	}

	// 機体姿勢制御を自動で正位置まで制御
	private void DecreaseRoll(float roll_tick) {
		//Degree==0の 0 を比較すると誤差が出て結果が false になる場合があるため
		// 誤差範囲に収まった段階で 0 に矯正する
		if (-float.Epsilon <= roll && roll <= float.Epsilon) {
			return;
		}

		// 機体ロール > 0 ：機体が戻る方向は -
		if (0 < roll) {
			roll -= roll_tick;

			//超えた場合は誤差を 0 に矯正して自動姿勢戻しを終了する
			if (roll < 0) {
				roll = 0;
			}
		}
		// 機体ロール < 0 ：機体が戻る方向は +
		else {
			roll += roll_tick;

			//超えた場合は誤差を 0 に矯正して自動姿勢戻しを終了する
			if (0 < roll) {
				roll = 0;
			}
		}
	}

	void OnBomb() {
		if (null != playerBomb && null != playerBombInfo) {
			// Fires only when playerBombInfo.IsFull is true, unless noLimitPlayerBomb bypasses
			// that check.
			if ( playerBombInfo.IsFull || noLimitPlayerBomb ) {
				playerBomb.OnPlayerBomb();
			}
		}
	}

	// プレイヤー機体のスタン処理く開始終了処理
	public void OnStun( bool On ) {
		stun = On;
	}

	/// <summary>
	/// 入力を有効化又は不可にする
	/// </summary>
	void EnableInput(bool enable) {
		updatable = enable;

		// プレイ開始、復活シーンはfirstTouchをtrueにしておく
		inputMethod.OnPlayerPlay();
	}
}
