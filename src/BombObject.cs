/*
 * Moves a bomb each frame in one of two modes chosen by moveType. In NONE mode it travels in a
 * straight line along moveDirection. In GUIDE mode GuidedMove runs a timed state cycle: the bomb
 * drifts, aims at the object tagged Player, then dashes with an eased speed boost. SetNextState
 * sets the state at once and schedules ChangeState with Invoke, so each timed state lasts a fixed
 * number of seconds before NextGuideMineState takes over, and after END the cycle restarts from
 * NONE.
 */
using UnityEngine;
using LitJson;

public class BombObject : MonoBehaviour {
	public BOMB_MOVE_TYPE moveType;
	/// <summary>
	/// The default heading is negative z, and only NONE mode normalizes it in Start.
	/// </summary>
	Vector3 moveDirection = new Vector3 ( 0, 0, -1);
	public float moveSpeed = 500;
	private float addmoveSpeed;
	public float addmoveMaxSpeed;

	GUIDEMINE_MOVE_STATE GuideMineState;
	GUIDEMINE_MOVE_STATE NextGuideMineState;

	private float UpdateMoveAppearTime;
	private float MoveAppearTime;
	private float AddForceTime;
	Vector3 DashPosition;
	Vector3 DashStartPosition;
	
	GameObject mPlayer;
	
	private Transform OwnerTransform { get; set; }
	/// <summary>
	/// Caches the first object found by tag; while none exists, the search repeats on each access.
	/// </summary>
	private GameObject Player { get {  if (mPlayer == null) return mPlayer = GameObject.FindWithTag("Player");
        else return mPlayer; } }
	
	void Start () {
		switch (moveType)
		{
		case BOMB_MOVE_TYPE.NONE:
			this.OwnerTransform = this.gameObject.transform;
			this.moveDirection.Normalize();
			break;
		
		case BOMB_MOVE_TYPE.GUIDE:
			GuideMineState = GUIDEMINE_MOVE_STATE.NONE;
			this.OwnerTransform = this.gameObject.transform;
			break;
		}
	}
	
	private void Update() {
        switch (moveType)
        {
		case BOMB_MOVE_TYPE.NONE:
			NormalMove();
			break;
		case BOMB_MOVE_TYPE.GUIDE:
			GuidedMove();
			break;
		}
	}

	void NormalMove()
	{
		Vector3 pos = this.moveDirection * Time.smoothDeltaTime * moveSpeed + this.OwnerTransform.position;
		this.OwnerTransform.position = pos;
	}

	void GuidedMove()
	{
		switch (GuideMineState)
		{
			case GUIDEMINE_MOVE_STATE.NONE:
			{
				// This state lasts one frame: SetNextState switches to CHASE at once and to CHARGE
				// after 2 seconds.
				SetNextState(GUIDEMINE_MOVE_STATE.CHASE, GUIDEMINE_MOVE_STATE.CHARGE, 2f);
				if (this.Player != null)
				{
					this.moveDirection = this.Player.transform.position - this.gameObject.transform.position;
					this.moveDirection.Normalize();
				}
	
				// Only the z of the aim direction is kept. x becomes a random step from -1.0 to
				// 1.0 (the int overload of Random.Range excludes 11, so 5 gives 0.5), and the
				// vector is not normalized again.
				this.moveDirection = new Vector3(Random.Range(-10, 11) * 0.1f, 0.0f, this.moveDirection.z);
			}
			break;

			case GUIDEMINE_MOVE_STATE.CHASE:
			{
				Vector3 pos = this.moveDirection * Time.smoothDeltaTime * moveSpeed;
				this.OwnerTransform.position += pos;
			}
			break;
			
			case GUIDEMINE_MOVE_STATE.CHARGE:
			{
				if (this.Player != null)
				{
					DashPosition = this.Player.transform.position;
					DashStartPosition = this.gameObject.transform.position;
					this.moveDirection = DashPosition - this.gameObject.transform.position;
					this.moveDirection.Normalize();

					MoveAppearTime = 5.0f;
					UpdateMoveAppearTime = MoveAppearTime;
					this.AddForceTime = 0.0f;
					this.addmoveSpeed = 0.0f;
				}

				// CHARGE also lasts one frame: WAIT holds the bomb still for 1 second, then DASH
				// moves along the aim stored above.
				SetNextState(GUIDEMINE_MOVE_STATE.WAIT, GUIDEMINE_MOVE_STATE.DASH, 1.0f);
			}
			break;

			case GUIDEMINE_MOVE_STATE.DASH:
				AddmoveSpeed_easeInOutQuad();
				break;
			case GUIDEMINE_MOVE_STATE.END:
				break;
			case GUIDEMINE_MOVE_STATE.WAIT:
				break;
		}
	}

	/// <summary>
	/// Speeds up during the first half of the countdown and slows down in the second half. The
	/// countdown drops by deltaTime/2 plus AddForceTime/2, so it runs faster as the boost builds.
	/// At 0.02 s per frame, the first step adds 0.015 of addmoveMaxSpeed and takes 0.015 off the
	/// 5-second countdown.
	/// </summary>
	public void AddmoveSpeed_easeInOutQuad()
	{
		if (UpdateMoveAppearTime > MoveAppearTime * 0.5f)
		{
			AddForceTime = AddForceTime + (Time.deltaTime / 2.0f);
			this.addmoveSpeed = Mathf.Min(this.addmoveSpeed += this.addmoveMaxSpeed * (Time.deltaTime / 2.0f + this.AddForceTime / 2.0f), this.addmoveMaxSpeed);
		}
		else
		{
			AddForceTime = AddForceTime - (Time.deltaTime / 2.0f);
			if (AddForceTime < 0.0f)
			{
				AddForceTime = 0.0f;
			}
			this.addmoveSpeed = Mathf.Max(this.addmoveSpeed -= this.addmoveMaxSpeed * (Time.deltaTime / 2.0f + this.AddForceTime / 2.0f), 0.0f);
		}

		UpdateMoveAppearTime = UpdateMoveAppearTime - (Time.deltaTime / 2.0f + this.AddForceTime / 2.0f);

		Vector3 pos = this.moveDirection * Time.smoothDeltaTime * (moveSpeed + this.addmoveSpeed);
		this.OwnerTransform.position += pos;


		if (UpdateMoveAppearTime < 0.0f)
		{
			this.AddForceTime = 0.0f;
			UpdateMoveAppearTime = 0.0f;

			SetNextState(GUIDEMINE_MOVE_STATE.END, GUIDEMINE_MOVE_STATE.NONE, 1.0f);
		}
	}
	 
	void SetNextState(GUIDEMINE_MOVE_STATE currState, GUIDEMINE_MOVE_STATE nextState, float mtime)
	{
		GuideMineState = currState;
		NextGuideMineState = nextState;
		Invoke( "ChangeState", mtime);
	}

	void ChangeState()
	{
		GuideMineState = NextGuideMineState;
	}

	}
