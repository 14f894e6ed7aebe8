/*
 * Plays a boss's death sequence. ShowEffect is the entry point: it schedules each death effect by
 * name through Invoke, clears enemy bullets and enemies, and schedules DestroyBoss after
 * animStartTime. When the spawner reports every boss destroyed, it also schedules the hunting
 * effect and the stage-bonus UI. DestroyBoss hides and moves the boss, starts its scaling and sets
 * the flags that Update reads to spin, rotate and move it, then schedules ClearEffect and
 * DespawnBoss after clearTime. Behaviour branches on mode level 2 and on whether the boss counts
 * as a hell mode boss.
 */
using UnityEngine;
using System.Collections.Generic;

//갯제 효과, 클리어 
public class BossDestroyEffect : MonoBehaviour
{
	public List<float> destroyTimeList;					//지연 시간
	public List<GameObject> destroyEffectList;			//이펙트
	public List<GameObject> destroyPositionList;		//갯제되는 위치
	
	private PlayerBehavior playerBehavior;
	
	public GameObject bossObject;					//보스 오브젝트
	private BossAttackBehavior bossBehavior;		//보스 오브젝트의 Behavior
	

	private bool RotateAction;
	private bool destroyAction;
	public bool moveDestroyPos;						//갯제될때 위치 이동(갯제시 슉~ 이동)
	
	public Vector3 destroyScale = new Vector3(0.5f, 0.5f, 0.5f);			//갯제 시 작아지는 크기	//보스  사망시 애니매이션 때문에 트리거는 그전에
	public float destroyScaleTime = 3.0f;									//갯제 시 작아지는 시간	//보스  사망시 애니매이션 때문에 트리거는 그전에
	public Vector3 destroyRotation = new Vector3(0, 0, 0);					//갯제 시 회전하는 각도(방향도 됨)
	public float destroyRotateTime = 3.0f;									//갯제 시 회전하는 시간
	private Vector3 dstRotation = Vector3.zero;								//갯제 시 회전하는 각
	public float rotationAcc = 0.1f;										//보스 사망시 회전 감속
	public Vector3 destroyPos =new Vector3(0, 0, 0);						//갯제 시 이동하는 위치(지점)
	public float destroyMoveTime = 10.0f;									//갯제 시 이동하는 시간
	private Vector3 dstMovePos = Vector3.zero;								//보스 사망시 이동(지점)
	public Color changeColor;												//갯제할때 색 바꾸는 거
	public float colorChangeTime;											//갯제할때 색 바꾸는 시간
	
	public float clearTime = 3.0f;											//클리어(엘핀)앞의 시간
	public GameObject clearEffect;											//클리어(엘핀) 이펙트
	public float animStartTime = 2.0f;

	private float rotateUpdate = 0.0f;
	private float posUpdateTime = 0.0f;


	/// <summary>
	/// Stays true when no object named BossSpawner is found, so a lone boss counts as the last one.
	/// </summary>
	private bool bossAllDestroy = true;	//한 스테이지에서 보스가 뭉터기로 들어오는  스테이지인지
	BossSpawner bossSpawner;
	
	
	private void Start()
	{
		GameObject trackingObj = GameObject.FindWithTag("Player");
		
		if( null != trackingObj )
		{
			playerBehavior = trackingObj.GetComponent<PlayerBehavior>();
		}
		
		if( null != bossObject )
		{
			bossBehavior = bossObject.GetComponent<BossAttackBehavior>();
		}

		GameObject bossGo = GameObject.Find("BossSpawner");
		if(bossGo != null)
			bossSpawner = bossGo.GetComponent<BossSpawner>();
	}
	
	
	public void ShowEffect()
	{
		destroyAction = false;
		float longTime = 0;
		
		// Each index i is scheduled as the method OnEffect{i}, so the wrappers below cover indices
		// 0 through 10; null entries are skipped, but their delay is still read.
		for(int i=0; i<destroyEffectList.Count; i++)
		{
			float effectTime = GetEffectTime(i);
			
			if(null == destroyEffectList[i])
				continue;
			
			string funcName = "OnEffect";
			funcName +=  i.ToString();
			Invoke(funcName, effectTime);
			
			if( effectTime > longTime )
				longTime = effectTime;
		}
		
		Invoke("DestroyBoss", animStartTime);

		if( null != playerBehavior )
		{
			ClearBullet();
			playerBehavior.ClearEnemy();
		}
		else
		{
			GameObject playerObj = GameObject.FindWithTag("Player");
			if( null != playerObj )
				playerBehavior = playerObj.GetComponent<PlayerBehavior>();
			
			if( null != playerBehavior )
			{
				ClearBullet();
				playerBehavior.ClearEnemy();
			}
		}	


		if( bossSpawner != null )
			bossAllDestroy = bossSpawner.is_destroy_all_boss();


		//이 부분 받침.. 클리어시 트랙킹에 사용됨..
		if( bossAllDestroy )
		{
			if( null != bossBehavior && bossBehavior.IsBoss == true )
			{
				if( SetupDataInfo.Get.ModeLevel == 2 )
				{
					if( Global.UtilFunction.IsHellModeBoss( bossObject ) )
						Global.GoNextStageClearTime = true;
				}
				else
				{
					Global.GoNextStageClearTime = true;
				}
			}
			
			if( SetupDataInfo.Get.ModeLevel == 2 )
			{
				if( Global.UtilFunction.IsHellModeBoss( bossObject ) )
					Invoke("ShowHuntingEffect", 1.0f);
			}
			else
			{
				Invoke("ShowHuntingEffect", 1.0f);
				Invoke("ShowUI", 2.0f);
			}
		}
	}

	public void ClearBullet()
	{	//보스 갯제시 주위 탄환 클리어
		GameObject[] objs 	= GameObject.FindGameObjectsWithTag("EnemyBullet");
		// Every tagged enemy bullet leaves a Core item at its position before it is told to clear
		// itself.
		foreach (GameObject foo2 in objs)
		{
			INGAME_ITEM_ID item_id = INGAME_ITEM_ID.Core;
			RewardInfo.CreateItem( foo2.transform.position, item_id );

			foo2.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver );

		}
	}
	
	public void OnEffect0()
	{		
		OnEffect(0);
	}
	public void OnEffect1()
	{
		OnEffect(1);
	}
	public void OnEffect2()
	{
		OnEffect(2);
	}
	public void OnEffect3()
	{
		OnEffect(3);
	}
	public void OnEffect4()
	{
		OnEffect(4);
	}
	public void OnEffect5()
	{
		OnEffect(5);
	}
	public void OnEffect6()
	{
		OnEffect(6);
	}
	public void OnEffect7()
	{
		OnEffect(7);
	}
	public void OnEffect8()
	{
		OnEffect(8);
	}
	public void OnEffect9()
	{
		OnEffect(9);
	}
	public void OnEffect10()
	{
		OnEffect(10);
	}
	
	public void DestroyBoss() 
	{
		if(bossObject == null)
			return;
		//보상 표기 해라.
		bossObject.SendMessage("MakeRewards" , base.transform.position , SendMessageOptions.DontRequireReceiver);

		QSoundMgr.Get.Play("Sound/Sound/BossDie_Obj");
		
		if( SetupDataInfo.Get.ModeLevel != 2 )
			BackGroundControlMgr.Get.FadeIn();
		
		if( null != bossBehavior )
			bossBehavior.HideBody( true );
		
		float vOffsetY = 0.0f;
		
		// The parent of this object decides the branch. A hell mode boss spins through Update with
		// RotateAction and scales to 0.7 over four times destroyScaleTime, while other bosses use
		// destroyAction for the scripted rotation and move.
		if( Global.UtilFunction.IsHellModeBoss( base.gameObject.transform.parent.gameObject ) )
		{
			RotateAction = true;

			Vector3 vChangeScale = new Vector3(0.7f, 0.7f, 0.7f);

			if( vChangeScale.magnitude != 1.0f && destroyScaleTime > 0 )
			{
				iTween.ScaleTo(bossObject, vChangeScale, destroyScaleTime*4);
			}

			vOffsetY -= 200.0f;
		}
		else
		{
			destroyAction = true;
		
			// A target scale with a magnitude of exactly 1, or a non-positive time, skips the
			// tween; the default (0.5, 0.5, 0.5) has a magnitude of about 0.87 and scales.
			if( destroyScale.magnitude != 1.0f && destroyScaleTime > 0 )
			{
				iTween.ScaleTo(bossObject, destroyScale, destroyScaleTime);
			}	
		}
		
		Vector3 position = bossObject.transform.position;
		// The boss is dropped to y = -150, or to -350 for a hell mode boss after the -200 offset.
		position.y = -150.0f+vOffsetY;
		bossObject.transform.position = position;
		
		rotateUpdate = destroyRotateTime;
		dstRotation = destroyRotation;
		// A zero rotation or zero move vector sets its timer to 0, which turns that phase off in
		// Update.
		if( destroyRotation.magnitude == 0 )
			rotateUpdate = 0.0f;
		
		
		posUpdateTime = destroyMoveTime;
		// dstMovePos is a total offset spread over destroyMoveTime, not an absolute point; without
		// moveDestroyPos the boss slides 700 units toward negative z.
		if( moveDestroyPos == false )
		{
			dstMovePos = new Vector3(0, 0, -700);
		}
		else
		{
			dstMovePos = destroyPos;
		}
		if( dstMovePos.magnitude == 0 )
			posUpdateTime = 0.0f;
		
		
		// bossBehavior is checked here, like the lines around it.
		if( null != bossBehavior )
			bossBehavior.ChangeSmokeEffect();
		Invoke("ClearEffect", clearTime);
		
		// A boss flagged IsBoss despawns one second after the clear effect; other bosses despawn
		// with it.
		if( null != bossBehavior && bossBehavior.IsBoss == true )
			Invoke("DespawnBoss", clearTime+1.0f);
		else
			Invoke("DespawnBoss", clearTime);
		
		//Loop Stop
		QBgmMgr.Get.PlayGameBGM();
	}

	public void ShowUI()
	{
		if( null != bossBehavior && bossBehavior.IsBoss == true )
		{	// UI 생성 (스테이지 Bonus ) 
			GameObject ingameUi = Global.UtilFunction.GetChild_AtMainGame("IngameStageBonus");
			if( null == ingameUi )
				return;
			NGUITools.SetActive(ingameUi, true);
			ingameUi.BroadcastMessage( "StartAnimation" , SendMessageOptions.DontRequireReceiver );
			
			tk2dTextMesh textMesh = ingameUi.GetComponentInChildren<tk2dTextMesh>();
			// The doubled boss score passes through the stage leveling, and the part above the
			// doubled OriginScore goes to LevelBonusScore; a returned 2600 against an OriginScore
			// of 1000 adds 600.
			int vScore =SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingScore( bossBehavior.Score*2 );

			if(null != textMesh)
			{
				textMesh.text = vScore.ToString();
				textMesh.Commit();
			}
			Global.PlayerInfo.GameInfo.CurrentScore += vScore;

			RewardInfo rewardInfo = bossObject.GetComponent< RewardInfo >();
			if( rewardInfo != null )
				Global.PlayerInfo.GameInfo.LevelBonusScore += vScore - rewardInfo.OriginScore*2;
		}
	}

	public void ShowHuntingEffect()
	{
		if( null != bossBehavior && bossBehavior.IsBoss == true )
		{
			if( Global.PrefabMgr.preloader.huntingComplete != null )
			{
				GameObject hu = Global.PrefabMgr.EnemySpawn( Global.PrefabMgr.preloader.huntingComplete.transform );
				// localPosition is set last, so the effect ends at its parent's origin; with no
				// parent that is the world origin.
				hu.transform.position = Vector3.zero;
				hu.transform.localPosition = Vector3.zero;
			}
			
			QSoundMgr.Get.Play("Sound/Sound/HuntingComplete_Obj");
		}
	}
	
	public void ClearEffect()
	{
		if( null != clearEffect )
		{
			GameObject effectGo = Global.PrefabMgr.ParticleSpawn( clearEffect.transform );
			
			if( null != effectGo )
			{
				effectGo.transform.position = bossObject.transform.position;
			}
		}
	}
	
	public void DespawnBoss() 
	{
		// IsBoss bosses notify the spawner only when all bosses are down, and outside mode level 2
		// they advance the boss destroy count, looking up the player again if it was not found
		// earlier. Other bosses reset GoNextStageClearTime when they are the last.
		if( null != bossBehavior && bossBehavior.IsBoss == true )
		{	//최종 보스 처리.
			if( bossAllDestroy )
			{	//보스 다 잡음.
				// An object tagged BossSpawner is notified when one exists.
				GameObject bossMgrGo = GameObject.FindGameObjectWithTag( "BossSpawner" );
				if( null != bossMgrGo )
					bossMgrGo.BroadcastMessage( "BossDisappeared" , SendMessageOptions.DontRequireReceiver );
			}
			
			if( SetupDataInfo.Get.ModeLevel != 2 )
			{
				if( null != playerBehavior )
				{	//다음 스테이지 이동		
					PlayerBehavior.IncreaseBossDestroyCount( bossAllDestroy );
				}
				else
				{
					GameObject playerObj = GameObject.FindWithTag("Player");
					if( null != playerObj )
						playerBehavior = playerObj.GetComponent<PlayerBehavior>();
					
					if( null != playerBehavior )
					{	//다음 스테이지 이동
						PlayerBehavior.IncreaseBossDestroyCount( bossAllDestroy );
					}
				}
			}
			
		}
		else if( bossAllDestroy )
		{	//보스 다 잡음.
			Global.GoNextStageClearTime = false;
			
			GameObject bossMgrGo = GameObject.FindGameObjectWithTag( "BossSpawner" );
			if( null != bossMgrGo )
				bossMgrGo.BroadcastMessage( "BossDisappeared" , SendMessageOptions.DontRequireReceiver );			
		}
		// Every path ends by telling the boss object to despawn itself.
		bossObject.SendMessage( "DespawnSelf" , SendMessageOptions.DontRequireReceiver );
	}
	
	
	private void OnEffect(int index)
	{
		// ShowEffect schedules only indices with a non-null effect, so the prefab here is expected
		// to exist.
		GameObject go = Global.PrefabMgr.ParticleSpawn( destroyEffectList[ index ].transform );
		
		if( null != go )
		{
			go.transform.position = GetEffectPos(index);
			go.transform.rotation = GetEffectRotation(index);
		}
	}
	
	private float GetEffectTime( int index )
	{
		// A missing delay means the effect plays at once; missing positions fall back to this
		// object's position and rotation in the two helpers below.
		if( index >= destroyTimeList.Count )
		{
			return 0.0f;
		}
		
		return destroyTimeList[index];
	}
	
	
	private Vector3 GetEffectPos(int index)
	{
		if( index >= destroyPositionList.Count
		   	|| null == destroyPositionList[index] )
		{
			return base.transform.position;
		}
		
		return destroyPositionList[index].transform.position;
	}
	
	private Quaternion GetEffectRotation(int index)
	{
		if( index >= destroyPositionList.Count
		   || null == destroyPositionList[index] )
		{
			return base.transform.rotation;
		}
		
		return destroyPositionList[index].transform.rotation;
	}
	
	
	private void Update()
	{
		if(RotateAction == true)
		{
			// RotateAction spins the boss at 8 degrees per second about (1, 0, -1) and runs
			// independently of destroyAction.
			bossObject.transform.Rotate(new Vector3(1, 0, -1) * 8.0f * Time.smoothDeltaTime );
		}	
		
		
		if( destroyAction == false )
			return;
		
		if( rotateUpdate > 0.0f )
		{
			rotateUpdate -= Time.deltaTime;
			
			// Each frame turns the boss by dstRotation times delta over destroyRotateTime. The
			// next line grows dstRotation by the factor 1 + delta × rotationAcc, so the spin
			// speeds up; with rotationAcc 0.1 it is about 35% faster after 3 s.
			bossObject.transform.Rotate(new Vector3(
				(dstRotation.x * Time.deltaTime / destroyRotateTime),
				(dstRotation.y * Time.deltaTime / destroyRotateTime),
				(dstRotation.z * Time.deltaTime / destroyRotateTime))
			);   
			
			dstRotation += dstRotation*Time.deltaTime*rotationAcc;
		}
		
		if( posUpdateTime > 0.0f )
		{
			posUpdateTime -= Time.deltaTime;
			
			// At 50 frames per second, the default -700 z offset over 10 s moves the boss 1.4
			// units per frame.
			bossObject.transform.position += new Vector3(
				(dstMovePos.x  * Time.deltaTime / destroyMoveTime) ,
				(dstMovePos.y  * Time.deltaTime / destroyMoveTime) ,
				(dstMovePos.z  * Time.deltaTime / destroyMoveTime) );
		}
	}
}
