/*
 * Moves a sub-unit along with the player and, for a Trooper sub ship, sends it out to attack
 * enemies. Start records offsets from the parent and the player, the side and the start rotation;
 * Init turns on hunting, and two seconds later FindPosition sets the side anchor under the player
 * as the return target. Once the pause runs out, each Update picks a random enemy inside the world
 * bounds, ramps up a chase toward a point offset along z from it, weaves around it, and heads back
 * to the anchor when no enemies remain. oldPos, targetObject and isFinding carry this state
 * between frames.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FollowObject : MonoBehaviour {

	GameObject	followObject;
	Vector3		position;
	Transform	followTransform;
	Quaternion  initRot;

	private GameObject	child;


	/// <summary>
	/// Seconds of plain following before hunting; each continue resets it to 3.
	/// </summary>
	private float		pauseTime = 3.0f;

	/// <summary>
	/// Set only by Init for a Trooper sub ship; while false the object just follows the player.
	/// </summary>
	private bool 		targetFollow;

	public float		NextTargetFindTimeValue = 0.1f;
	/// <summary>
	/// Added to an enemy's z to give the point this object attacks from.
	/// </summary>
	public float 		offsetTargetPosZ = -230.0f;
	public float		xmaxdepth = 50.0f;
	public float		zmaxdepth = 20.0f;
	public float		ChaseSpeed = 1300.0f;//돌진속도
	public float		ChaseSpeedUpRate = 0.5f; //돌진 최초 시작 속도
	public float		ChaseSpeedUpTime = 0.1f;
	public float		ChaseSpeedUpRateMultiply = 2.0f; 
	public float		MinBackSpeed = 500.0f;
	public float		xdeltaSpeed = 100.0f;
	public float		zdeltaSpeed = 30.0f;
	public float		FindNearbyTargetSize = 200.0f;
	public float		ReChaseSpeed = 300.0f;

	GameObject			returnObject;//복귀시 타겟

	public GameObject	targetObject;//현재 타겟

	public enum eSidePosition
	{
		Left,
		Right,
	};

	/// <summary>
	/// Defaults to Left; it selects the anchor child and the starting weave direction.
	/// </summary>
	eSidePosition	sidePosition;

	public bool		inverse;

	//
	Transform	playerTransform;
	/// <summary>
	/// Offset from the player object measured in Start, added to playerTransform on each follow.
	/// </summary>
	Vector3		offset;
	/// <summary>
	/// Position after the last move; chase and return steps start from it, and it is restored while
	/// waiting for a target or when a weave step leaves the bounds.
	/// </summary>
	Vector3		oldPos;

	float		NextTargetFindTime = 0;
	bool		isFinding = false;

	/// <summary>
	/// Read again on every access, so IsIn checks the current world bound.
	/// </summary>
	Bounds 		bound
	{
		get
		{
			return Global.WorldBound.worldBound;
		}
	}

	public eSidePosition GetSidePosition()
	{
		return sidePosition;
	}
	
	void AddPauseTime()
	{
		pauseTime = 3.0f;
	}
	void Start () {

		Global.PlayerInfo.GameInfo.OnPause += OnPause;
		// A continue restarts the 3-second delay before hunting.
		Global.PlayerInfo.GameInfo.OnContinueGame += AddPauseTime;
		followObject = transform.parent.gameObject;
		if(followObject)
		{
			followTransform = followObject.GetComponent<Transform>();
		}
		if(followTransform)
		{
			position = transform.position - followTransform.position; // keep the position
		}

		// Defaults to the parent; replaced by the player's target renderer when a sub ship is
		// equipped and one is assigned.
		playerTransform = followTransform;
		
		GameObject	objPlayer = Global.UtilFunction.GetParentObjTag(gameObject, "Player");
		if(objPlayer==null)
			objPlayer = GameObject.FindGameObjectWithTag("Player");
		{	
			if(null!=objPlayer)
			{
				if(Global.PlayerInfo.GameInfo.CurrentSubShip!=null)
				{
					if(objPlayer.GetComponent<PlayerBehavior>().targetRenderer)
						playerTransform = objPlayer.GetComponent<PlayerBehavior>().targetRenderer.transform;
					
					//set left or right
					if(objPlayer.transform.position.x < transform.position.x)
					{
						sidePosition = eSidePosition.Right;
					}
					
					offset = transform.position - objPlayer.transform.position;
					
					if(sidePosition == eSidePosition.Left)
					{
                        gameObject.SetActiveRecursively(true);
                    }
					else
					{
                        gameObject.SetActiveRecursively(true);
                    }
				}
			}	
		}

		transform.rotation.SetLookRotation(new Vector3(0.0f, 0.0f, 1.0f), new Vector3(0.0f, 1.0f, 0.0f));
		
		// inverse turns the object 180 degrees about z, and initRot keeps that result for the
		// hunting frames.
		if(inverse)
			transform.Rotate(new Vector3(0.0f,0.0f,1.0f) * 180.0f);
		initRot = transform.rotation;	

		transform.position = playerTransform.position + offset;
		oldPos = transform.position;


		// These reset the weave offsets, directions and chase ramp so the first attack or chase
		// starts fresh.
		xdelta					= new Vector3(1.0f,0.0f,0.0f) * Time.smoothDeltaTime * xdeltaSpeed;
		zdelta					= new Vector3(0.0f,0.0f,-1.0f) * Time.smoothDeltaTime * zdeltaSpeed;
		addxdelta				= 0.0f;
		xdir 					= 1.0f;
		addzdelta				= 0.0f;
		zdir 					= 1.0f;
		isFinding				= false;
		ChaseSpeedRate 			= ChaseSpeedUpRate;
		ChaseRateUpTime			= 0.0f;

	}

	void FindPosition()
	{
		GameObject	myParentObj = Global.UtilFunction.GetParentObjTag(gameObject, "Player");
		if(myParentObj==null)
			myParentObj = GameObject.FindGameObjectWithTag("Player");
		if(null!=followObject && null!=myParentObj)
		{
			if(sidePosition == eSidePosition.Left)
			{
				// The anchor is a named child of the player on this object's side and also becomes
				// the first target.
				returnObject = myParentObj.transform.Find("childLeft").gameObject;
				targetObject = returnObject;
			}
			else
			{
				returnObject = myParentObj.transform.Find("childRight").gameObject;
				targetObject = returnObject;
			}
		}
	}

	public Quaternion GetInitRot()
	{
		return initRot;
	}
	
	bool checkpause;
	void OnPause(bool pause)
	{
		checkpause = pause;
	}
	/// <summary>
	/// With no target, holds the object at oldPos and returns true for up to
	/// NextTargetFindTimeValue seconds, then returns false once and resets the timer. Example with
	/// 0.04 s frames: the timer reads 0, 0.04 and 0.08 on three held frames, then 0.12 passes 0.1
	/// and seeking goes ahead.
	/// </summary>
	bool RestFindTarget()
	{
		if(null == targetObject)
		{
			if(NextTargetFindTime > NextTargetFindTimeValue)//잠시후 리턴
			{
				NextTargetFindTime = 0;
				return false;
			}
			else
			{
				transform.position = oldPos;
				NextTargetFindTime += Time.smoothDeltaTime;
				return true;
			}
		}
		return false;
	}
		

	// Update is called once per frame
	Vector3 OldTargetPos;
	void Update () 
	{
		// While paused nothing moves, not even plain following.
		if(checkpause) return;

		if(targetFollow)
		{
			// gameplay 일때는 따라옴 //
			if(Global.PlayerInfo.GameInfo.IsStreamMode)
			{
				// In stream mode the object only follows, whatever its target state.
				UpdateFollow();
				return;
			}

			// 시작후 잠시후 따라옴 //
			if(pauseTime>0.0f)
			{
				
				pauseTime -= Time.deltaTime;
				// oldPos tracks the followed spot so the first hunting step starts from there.
				oldPos = transform.position;

				UpdateFollow();
				return;
			}

			if(RestFindTarget())
				return;


			/////////////////////////////////////////////////////////////
			///////////////////////타겟 획득////////////////////////////
			///////////////////////////////////////////////////////////

			//현재타겟이 없거나 , 비활성화된 타겟일때
			if(null == targetObject ||
				false == targetObject.active ||
				targetObject == returnObject ||//타겟이 반환
		 (targetObject != returnObject && false == IsIn(targetObject))) // 시스템 박스에서 벗어났을 경우 타겟 재획득
			{
				// A target is re-sought when missing, inactive, the anchor itself, or an enemy
				// outside the world bounds, so a returning object turns back to any enemy that
				// appears; clearing isFinding makes the next attack start fresh.
				isFinding = false;
				targetObject = SeekTarget();	
			}

			//그래도 자신이되면 그냥 따라감
			if(null == targetObject)
			{
				UpdateFollow();
				return;
			}


			/////////////////////////////////////////////////////////////
			///////////////////////거리 획득////////////////////////////
			///////////////////////////////////////////////////////////

			Vector3 targetDir = targetObject.transform.position - transform.position;
			// Enemies are aimed at a point offsetTargetPosZ from them; the anchor is aimed at
			// directly.
			if(targetObject!=returnObject)
				targetDir.z += offsetTargetPosZ;
////////////////오차 범위 타겟 도착////////////////////////////
			if(targetObject == returnObject && targetDir.magnitude<30.0f)//30은 오차범위
			{
				UpdateFollow();
				return;
			}

			transform.rotation			= GetInitRot();
			followTransform.rotation.SetLookRotation(new Vector3(0.0f, 0.0f, 1.0f), new Vector3(0.0f, 1.0f, 0.0f));
			transform.Rotate(new Vector3(1.0f,0.0f,0.0f) * 270.0f);

			// An enemy within 30 units, or an attack already under way, means attacking: the first
			// frame snaps into place and later frames weave around the target.
			if(targetDir.magnitude < 30.0f || isFinding)
			{
				if(false == isFinding)
				{
					InitAttackMoving();
				}
				else
				{
					AttackAddMoving(targetDir);
				}
			}
			else if(targetObject == returnObject)
			{
				ReturnBaseMoving(targetDir);
			}
			else
			{
				ChaseMoving(targetDir);
			}
			
			// Only hunting frames reach here; the early returns above set oldPos inside
			// UpdateFollow instead.
			oldPos = transform.position;
		}
		else
		{
			// 시작부터 따라옴 //
			UpdateFollow();
		}

		// Reached only on frames without an early return; it replaces any rotation set earlier in
		// the frame with the parent's rotation.
		transform.localRotation		= Quaternion.identity;
	}

	/// <summary>
	/// Places the object at the attack point with zero weave offsets; Left starts moving toward -x
	/// and +z, Right toward +x and -z, since zdelta points along -z.
	/// </summary>
	void InitAttackMoving()
	{
		transform.position 			= new Vector3(targetObject.transform.position.x,
													  targetObject.transform.position.y,
		                                              targetObject.transform.position.z+  offsetTargetPosZ );
		isFinding					= true;
		addxdelta 					= 0.0f;
		addzdelta 					= 0.0f;
		ChaseSpeedRate 				= ChaseSpeedUpRate;
		ChaseRateUpTime				= 0.0f;
		OldTargetPos				= targetObject.transform.position;
		if(sidePosition == eSidePosition.Left)
		{
			xdir = -1.0f;
			zdir = -1.0f;
		}
		else
		{
			xdir = 1.0f;
			zdir = 1.0f;
		}
	}

	void ReturnBaseMoving(Vector3 mTargetDir)
	{
		float distToObj 			= Vector3.Distance(returnObject.transform.position, transform.position);

		// Speed grows with distance but never falls below MinBackSpeed. Example: 800 units away
		// moves at 800 per second, 200 away at 500.
		float speed = Mathf.Max( MinBackSpeed ,distToObj);

		float targetDistance		= Vector3.Distance(returnObject.transform.position, transform.position);
		
		// Inside 45 units the object snaps to its parent offset and rotation.
		if(targetDistance < 45.0f)
		{
			transform.position 		= followTransform.position + position;
			transform.rotation		= followTransform.rotation;
		}
		else
		{
			mTargetDir.Normalize();
			transform.position 		= oldPos + mTargetDir * Time.smoothDeltaTime * speed;
		}
	}
	/// <summary>
	/// Ramps the speed up: the rate starts at ChaseSpeedUpRate and doubles each time more than
	/// ChaseSpeedUpTime has passed, capped at 1. Example with defaults: 0.5 times 1300 gives 650
	/// per second, and after just over 0.1 s the rate reaches 1 for the full 1300.
	/// </summary>
	void ChaseMoving(Vector3 mTargetDir)
	{
		if(ChaseRateUpTime>ChaseSpeedUpTime)
		{
			ChaseSpeedRate = ChaseSpeedRate*ChaseSpeedUpRateMultiply;
			ChaseRateUpTime = 0.0f;
		}
		else
		{
			ChaseRateUpTime += Time.smoothDeltaTime;
		}
		ChaseSpeedRate 				= Mathf.Min( 1.0f, ChaseSpeedRate );

		float speed					= ChaseSpeed*ChaseSpeedRate;
			
			
		mTargetDir.Normalize();
		transform.position 			= oldPos + mTargetDir * Time.smoothDeltaTime * speed;
	}

	Vector3		xdelta;
	Vector3		zdelta;	
	float		addxdelta;
	float		addzdelta;
	float		xdir;
	float		zdir;
	float		ChaseSpeedRate;
	float		ChaseRateUpTime;
	
	
	/// <summary>
	/// Each frame adds the per-second speeds times the frame time to the offsets and reverses an
	/// axis once its offset passes plus or minus its max depth. Example with 0.02 s frames: x moves
	/// 2 units a frame and turns after passing 50, about 25 frames; z moves 0.6 a frame and turns
	/// after passing 20.
	/// </summary>
	void AttackAddMoving(Vector3 mTargetDir)
	{
		xdelta					= new Vector3(1.0f,0.0f,0.0f) * Time.smoothDeltaTime * xdeltaSpeed;
		zdelta					= new Vector3(0.0f,0.0f,-1.0f) * Time.smoothDeltaTime * zdeltaSpeed;
		addxdelta 				= addxdelta+(xdelta.x*xdir);
		addzdelta 				= addzdelta+(zdelta.z*zdir);

		if(addxdelta>xmaxdepth || addxdelta < xmaxdepth*-1.0f)
			xdir = xdir*-1.0f;
		
		if(addzdelta>zmaxdepth || addzdelta < zmaxdepth*-1.0f)
			zdir = zdir*-1.0f;
		
		transform.position 		= new Vector3(targetObject.transform.position.x+addxdelta,
											  targetObject.transform.position.y,
											  targetObject.transform.position.z+ offsetTargetPosZ +addzdelta );

		// If the weave point falls outside the world bounds, the object keeps its previous
		// position this frame.
		if(!IsIn(gameObject))
		{
			transform.position 		= oldPos;
		}
		

		OldTargetPos				= targetObject.transform.position;
	}
	//////////////////////////////////////////////////////////////////

	public void Init()
	{
		// Without a sub ship hunting is never enabled.
		if(Global.PlayerInfo.GameInfo.CurrentSubShip == null) return;

		if(Global.PlayerInfo.GameInfo.CurrentSubShip.Detail.SubType == SUB_TYPE.Trooper)
		{
			targetFollow = true;
		}

		if(targetFollow)
		{
			// The anchor children are looked up two seconds later.
			Invoke("FindPosition",2.0f);
		}
	}

	void UpdateFollow()
	{
		if(null != followTransform)
		{
			// position is the offset from the parent captured in Start.
			transform.position 			= followTransform.position + position;
			transform.rotation			= followTransform.rotation;				
			followTransform.rotation.SetLookRotation(new Vector3(0.0f, 0.0f, 1.0f), new Vector3(0.0f, 1.0f, 0.0f));
			transform.Rotate(new Vector3(1.0f,0.0f,0.0f));
			transform.Rotate(new Vector3(0.0f,0.0f,1.0f));
			if(inverse)
				transform.Rotate(new Vector3(0.0f,0.0f,1.0f) * 180.0f);
		}

		if(null != child)
		{
			child.transform.position	= Vector3.zero;
			child.transform.localPosition 		= Vector3.zero;
		}

		// The final position comes from the player transform plus offset, replacing the
		// parent-based one set above.
		Vector3 poss = playerTransform.position + offset;
		transform.position = poss;

		oldPos = transform.position;
	}

	public void AttachSub(GameObject dstObj, GameObject copy,SUB_TYPE sub_type)
	{
		if(null==dstObj)
			return ;

		if(copy == null)
			return ;

		// The clone is parented here; its world position is set last, so it ends at the world
		// origin.
		child = Instantiate(copy) as GameObject;
		if(null==child)
			return ;
		
		child.transform.parent 	= transform;
		child.transform.localRotation 	= Quaternion.identity;
		child.transform.rotation 		= Quaternion.identity;
		child.transform.localPosition 	= new Vector3(0.0f,0.0f,0.0f);//기체의 위치
		child.transform.position 		= new Vector3(0.0f,0.0f,0.0f);

		GameObject loadResourceObj = AddObject(sub_type);


		if( loadResourceObj != null)//시스템 상의 예외처리
		{
			GameObject nobj = (GameObject)Instantiate(loadResourceObj);
			nobj.transform.parent	= child.transform;
			nobj.transform.localPosition	= new Vector3(0.0f,0.0f,0.0f);
		}
	}

	/// <summary>
	/// Returns an effect prefab for Phantom2 only; other types get null and no effect is added.
	/// </summary>
	GameObject AddObject(SUB_TYPE subType)
	{
		GameObject returnObj;
		switch(subType)
		{
		///팬텀
		case SUB_TYPE.Phantom2:
			returnObj = Global.PrefabMgr.preloader.GradeR_PhamtomEffect;
			return returnObj;
		default:
			return null;
		}
	}

	GameObject SeekTarget()
	{
		// Gathers active enemies inside the world bounds; with none the anchor is returned so the
		// object heads home.
		GameObject[] objArray = GameObject.FindGameObjectsWithTag("Enemy");

		List< GameObject > targetList = new List< GameObject >();
		foreach(GameObject obj in objArray)
		{
			if(false==obj.active)
				continue;

			GameObject findTagetObj = obj;
			GameObject enemyBone = GuidedBullet.GetEnemyBone(obj);//보스처리
			if(null!=enemyBone)
			{
				findTagetObj = obj;
			}
				
			if(!IsIn(findTagetObj))
				continue;
////////////////박스(월드) 안의 오브젝트가 아닐경우 예외처리/////////////////////
			targetList.Add(findTagetObj);

		}
		
		if(targetList.Count==0)
		{
			return returnObject;	
		}

		// Within FindNearbyTargetSize of its parent the object prefers an enemy farther than that
		// from the parent, otherwise a nearer one. Example: 150 from the parent picks among
		// enemies over 200 away.
		if(Vector3.Distance(followTransform.position, transform.position) < FindNearbyTargetSize)
		{
			return FindTarget(targetList,1);	
		}
		else
		{
			return FindTarget(targetList,-1);
		}
	}
	
	/// <summary>
	/// Tries up to ten random picks for one on the wanted side of FindNearbyTargetSize, else
	/// returns any random enemy; SeekTarget returns early for an empty list, so the list here
	/// always has an entry.
	/// </summary>
	GameObject FindTarget(List<GameObject> mObjectList, int OutPosition)
	{
		GameObject _target = null;
		if(mObjectList.Count == 1)
			return mObjectList[0];

		for(int i = 0; i < 10; ++i)
		{
			int nIndex = UnityEngine.Random.Range(0, mObjectList.Count);
			if(OutPosition > 0)
			{
				if(Vector3.Distance(mObjectList[nIndex].transform.position, followTransform.position) > FindNearbyTargetSize)
				{
					return _target = mObjectList[nIndex];
				}
			}
			else
			{
				if(Vector3.Distance(mObjectList[nIndex].transform.position, followTransform.position) < FindNearbyTargetSize)
				{
					return _target = mObjectList[nIndex];
				}
			}
		}

		if(_target == null)
		{
			int nIndex = UnityEngine.Random.Range(0, mObjectList.Count);
			return mObjectList[nIndex];
		}

		return returnObject;
	}

	GameObject FindNearbyTarget(List<GameObject> mObjectList, Vector3 mPosition)
	{
		GameObject _target = null;
		
		if(mObjectList.Count == 1)
			return mObjectList[0];
		
		for(int i = 0; i < mObjectList.Count - 1; ++i)
		{
			if(Vector3.Distance(mObjectList[i].transform.position, mPosition) < Vector3.Distance(mObjectList[i+1].transform.position, mPosition) )
			{
				_target = mObjectList[i];
			}
			else
			{
				_target = mObjectList[i+1];
			}
		}
		if(_target == null)
		{
			return returnObject;
		}

		return _target;
	}


	/// <summary>
	/// Checks x and z only, with the edges counting as inside; height is ignored. Example: with
	/// bounds x from -300 to 300, x 300 is in and 300.5 is out.
	/// </summary>
	bool IsIn(GameObject target)
	{
	    if(
			bound.max.z < target.transform.position.z ||
			bound.max.x < target.transform.position.x ||
			bound.min.z > target.transform.position.z ||
			bound.min.x > target.transform.position.x)
			return false;
		return true;
	}
}
