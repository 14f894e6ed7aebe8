/*
 * Runs a scripted demonstration battle with three player planes. When the boss in the saved
 * continue info maps to stage group 32, Start builds the planes from the player control prefabs,
 * hides the pause button and the bomb UI off-screen, and starts a chain of timed Invoke calls by
 * method name. The planes enter together, then control passes from plane 0 to plane 1 to plane 2,
 * with each hand-over taking input, collision and firing from the outgoing plane and giving them
 * to the incoming one. The small-boss-finished event schedules the later steps: the joint bomb
 * run, the boss exit and the load of the lobby scene. Every timed step indexes planeList[0..2]
 * directly, so all three planes must have been created before any of them runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowStageManager : MonoBehaviour
{
	#region Member
		/// <summary>
		/// Moved off-screen at Start by setting its local x to -1122.5; nothing in this class moves
		/// it back.
		/// </summary>
		public GameObject mNormalBombRoot;				//巧힙 寮딜스곗
		/// <summary>
		/// Pushed off-screen at Start and again in ChangePlane8; OnUseBombGuide1 returns it to the
		/// position held in mPlayerBombRootV3.
		/// </summary>
		public GameObject mPlayerBombRoot;				//땍屢곗
		/// <summary>
		/// Only its collider is used here: ChangePlane7 switches it off so the button stops
		/// receiving input during the finale.
		/// </summary>
		public GameObject mPlayerBombBtn;				//땍屢객큐
		public GameObject mContinuePanel;				//паможача
		public GameObject mButtonPause;					//럭界객큐
		/// <summary>
		/// Shown when plane 0 is handed to the player in BeginFight and hidden again 12 seconds
		/// later.
		/// </summary>
		public GameObject mMoveGuideEffect;				//盧땡瞳哨렷겉痰刊쪽격景貢
		
		/// <summary>
		/// Local position of mButtonPause saved before it is pushed off-screen; BeginFight restores
		/// it.
		/// </summary>
		private Vector3 Pausev3;						//럭界객큐role貢
		/// <summary>
		/// Last on-screen local position of mPlayerBombRoot. OnUseBombGuide1 restores it, so it has
		/// to be captured before each off-screen move.
		/// </summary>
		private Vector3 mPlayerBombRootV3;				//땍屢곗Pos
		private PlayerControlMgr playerCtrMgr;
		private int nCurCtrPlaneIndex;
		/// <summary>
		/// The three demo planes in creation order: ship indices 7, 14 and 17 become entries 0, 1
		/// and 2.
		/// </summary>
		private List<GameObject> planeList = new List<GameObject>();
	#endregion
	#region primary
		//--------------싱죄줄珂----------------
		static ShowStageManager m_instance = null;
		/// <summary>
		/// Singleton accessor set in Awake; it returns null until an instance has woken.
		/// </summary>
		public static ShowStageManager Get {
			get { return m_instance;}
		}
	
		//--------------블End-------------------
		// Use this for initialization
		void Awake ()
		{
			m_instance = this;
		}
	
		// Use this for initialization
		void Start ()
		{
			// The demo plays only when this boss's stage resolves to group 32. In any other case
			// nothing is spawned or scheduled.
			int nCurBossIndex = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();
			QDataBossApper appearData = Global.GameDataMgr.FindBossAppearData(nCurBossIndex);
			if(appearData!=null)
			{
				int nCurGroup = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(appearData.Stage);
				if(nCurGroup == 32)
				{
					// Planes are built only if the PlayerControlMgr object and component both
					// exist, because the prefabs come from its playerPrefabList.
					GameObject CtrMgrObj = GameObject.Find("PlayerControlMgr");
					if(CtrMgrObj!=null)
					{
						playerCtrMgr = CtrMgrObj.GetComponent<PlayerControlMgr>();
						if(playerCtrMgr!=null)
						{
							// The order of these calls fixes the list index, so ship 7 becomes
							// planeList[0], the first plane the player controls.
							CreateShowStagePlane(7,0);
							CreateShowStagePlane(14,1);
							CreateShowStagePlane(17,2);
							// Placement waits 0.1 seconds; until then the new instances sit at z
							// -10000, out of view.
							Invoke("CreatePlaned",0.1f);
						}
					}
					mContinuePanel.SetActive(false);
					// OnSmallBossEnd schedules everything from ChangePlane4 onward, so the second
					// half of the script depends on this event firing.
					Global.PlayerInfo.GameInfo.OnSmallBossFinish += OnSmallBossEnd;
					// Saves the pause button position for BeginFight, then pushes the button and
					// both bomb roots to x -1122.5 for the intro.
					Pausev3 = mButtonPause.transform.localPosition;
					Vector3 v3 = mButtonPause.transform.localPosition;
					v3.x = -1122.5f;
					mButtonPause.transform.localPosition = v3;
					mPlayerBombRootV3 = mPlayerBombRoot.transform.localPosition;
					v3 = mPlayerBombRoot.transform.localPosition;
					v3.x = -1122.5f;
					mPlayerBombRoot.transform.localPosition = v3;
					v3 = mNormalBombRoot.transform.localPosition;
					v3.x = -1122.5f;
					mNormalBombRoot.transform.localPosition = v3;
					mMoveGuideEffect.SetActive(false);
					// Both delays count from Start and do not depend on the small boss event: the
					// bomb guide fires at 37 s and the first swap at 41 s.
					Invoke("OnUseBombGuide1",37);
					Invoke("ChangePlane1",41);
				}
			}
		}
		
		//뚤蹶션쩌슥빳쵠茄학彊
		void CreateShowStagePlane(int nPlaneIndex,int nPosIndex)
		{
			// Sets the global current main ship to nPlaneIndex and the sub ship to 0, so that the
			// ship and weapon data read below belong to that plane. The global selection is left
			// on the last plane created.
			if(playerCtrMgr!=null)
			{
				Global.PlayerInfo.GameInfo.CurrentMainShipIdx = nPlaneIndex;
				Global.PlayerInfo.GameInfo.CurrentSubShipIdx = 0;
				Global.PlayerInfo.FightGuideStep = 5;
			
				MainShipInfo mainShipInfo = Global.PlayerInfo.GameInfo.CurrentMainShip;
				// Picks the prefab whose PlayerBehavior planeType matches the ship's plane type;
				// List.Find returns null if there is no match.
				GameObject playerUnitObj = playerCtrMgr.playerPrefabList.Find((go)=>{
					return go.GetComponent<PlayerBehavior>().planeType == mainShipInfo.Detail.PlaneType;				
				});
			
				GameObject instance = Instantiate(playerUnitObj) as GameObject;
				// Parked far out of view until CreatePlaned positions it.
				instance.transform.position = new Vector3(0, 0, -10000);
			
				WeaponEquip weaponEquip = instance.GetComponent<WeaponEquip>();
				weaponEquip.WeaponData = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail;
				weaponEquip.CurrentMainShipData = mainShipInfo;
			
				//init subweaponData
				SubWeaponEquip subWeaponEquip = instance.GetComponent<SubWeaponEquip>();
				subWeaponEquip.currentMainSHip = mainShipInfo;
				subWeaponEquip.WeaponAddShotdata = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.AddShotData;
				subWeaponEquip.InitSubWeaponData();
			
				InputController inputController = instance.GetComponent<InputController>();
				// Input stays off, so the player cannot steer this plane until its turn.
				inputController.enabled = false;
			
				PlayerBombInfo bombInfo = instance.GetComponent<PlayerBombInfo>();
				bombInfo.Reset();
				planeList.Add(instance);
			}
		}
	
		/// <summary>
		/// Places each plane on the ShowStageSpawnPos marker with the same index, or at the origin
		/// if the marker is missing. It then starts the plane's entry with its collider off, firing
		/// paused and MaxHp set to 9999.
		/// </summary>
		void CreatePlaned()
		{
			for(int i=0;i<planeList.Count;i++)
			{
				// The marker name is built from the index; for example, i = 2 looks up
				// ShowStageSpawnPos2.
				GameObject tempObj = GameObject.Find("ShowStageSpawnPos"+i);
				if(tempObj!=null)
				{
					planeList[i].transform.position = tempObj.transform.position;
				}
				else
				{
					planeList[i].transform.position = Vector3.zero;
				}
			
				planeList[i].collider.enabled = false;
				planeList[i].GetComponent<PlayerDirection>().PlaneEnterStage(1f,730f);
				
				PlayerBehavior playerBehavior = planeList[i].GetComponent<PlayerBehavior>();
				playerBehavior.OnStopShot(600);
				DamageInfo id = planeList[i].GetComponent<DamageInfo>();
				id.MaxHp = 9999;
			}
			// The formation splits 1.5 s later.
			Invoke("ResetBasePosStart",1.5f);
		}
	
		/// <summary>
		/// Keeps plane 0 and sends plane 1 off to the left and plane 2 off to the right, each move
		/// lasting 1.5 s. BeginFight follows 2 s later, once the moves have finished.
		/// </summary>
		void ResetBasePosStart()
		{
			planeList[0].GetComponent<PlayerDirection>().ResetBasePos(1.5f);
			planeList[0].collider.enabled = false;
			
			planeList[1].GetComponent<PlayerDirection>().LeftLeaveStage(1.5f);
			planeList[1].collider.enabled = false;
			
			planeList[2].GetComponent<PlayerDirection>().RightLeaveStage(1.5f);
			planeList[2].collider.enabled = false;
			
			Invoke("BeginFight",2);
		}
	
		/// <summary>
		/// Hands plane 0 to the player by turning on its input and firing and setting the DaZhao
		/// button to its bomb type. Planes 1 and 2 are then deactivated.
		/// </summary>
		void BeginFight()
		{
			planeList[0].collider.enabled = true;
			planeList[1].collider.enabled = true;
			planeList[2].collider.enabled = true;
			
			InputController inputCtr = planeList[0].GetComponent<InputController>();
			inputCtr.enabled = true;
		
			PlayerBehavior playerBehavior = planeList[0].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();
			//碟땡瞳
			DaZhaoMgr daZhaoMgr = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/DaZhao").GetComponent<DaZhaoMgr>();
			daZhaoMgr.SetDaZhaoButtonByPlaneBomeType((DaZhaoMgr.EM_DaZhao)playerBehavior.n_BombType);
			
			planeList[1].SetActive(false);
			planeList[2].SetActive(false);
			
			if(Global.PlayerInfo.GameInfo.OnShowStageChangePlane != null)
				Global.PlayerInfo.GameInfo.OnShowStageChangePlane();
			
			mButtonPause.transform.localPosition = Pausev3;
			mMoveGuideEffect.SetActive(true);
			Invoke("DelayHidMoveGuideEffect",12);
		}
	
		/// <summary>
		/// First swap, 41 s after Start. Plane 0 loses input, collision and firing and returns to
		/// its base position. Plane 1, still inactive, is moved to spawn marker 0, and talk 0 is
		/// raised.
		/// </summary>
		void ChangePlane1()
		{
			InputController inputCtr = planeList[0].GetComponent<InputController>();
			inputCtr.enabled = false;
		
			planeList[0].collider.enabled = false;
			PlayerBehavior playerBehavior = planeList[0].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			planeList[0].GetComponent<PlayerDirection>().ResetBasePos(2f);
			
			Vector3 spawnV3 = GameObject.Find("ShowStageSpawnPos0").transform.position;
			planeList[1].transform.position = spawnV3;
			
			if(Global.PlayerInfo.GameInfo.OnShowStageTalk != null)
				Global.PlayerInfo.GameInfo.OnShowStageTalk(0);
			
			Invoke("ChangePlane2",2.5f);
		}
	
		/// <summary>
		/// Plane 0 leaves to the right while plane 1 is reactivated and flies in with its collider
		/// off.
		/// </summary>
		void ChangePlane2()
		{
			planeList[0].GetComponent<PlayerDirection>().RightLeaveStage(1);
			
			planeList[1].SetActive(true);
			planeList[1].collider.enabled = false;
			planeList[1].GetComponent<PlayerDirection>().PlaneEnterStage(1,550f);
			Invoke("ChangePlane3",1.5f);
		}
	
		/// <summary>
		/// 1.5 s later, gives plane 1 input, firing and the bomb button. SmallBossUseBomb fires its
		/// bomb 5 s after that.
		/// </summary>
		void ChangePlane3()
		{
			planeList[0].collider.enabled = true;
			planeList[0].SetActive(false);
			InputController inputCtr = planeList[1].GetComponent<InputController>();
			inputCtr.enabled = true;
		
			PlayerBehavior playerBehavior = planeList[1].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();		
			//碟땡瞳
			DaZhaoMgr daZhaoMgr = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/DaZhao").GetComponent<DaZhaoMgr>();
			daZhaoMgr.SetDaZhaoButtonByPlaneBomeType((DaZhaoMgr.EM_DaZhao)playerBehavior.n_BombType);
			planeList[1].collider.enabled = true;
			
			if(Global.PlayerInfo.GameInfo.OnShowStageChangePlane != null)
				Global.PlayerInfo.GameInfo.OnShowStageChangePlane();
			
			Invoke("SmallBossUseBomb",5);
		}
	
		/// <summary>
		/// Second swap, 35 s after the small boss ends. It repeats ChangePlane1 for planes 1 and 2,
		/// with talk index 1.
		/// </summary>
		void ChangePlane4()
		{
			InputController inputCtr = planeList[1].GetComponent<InputController>();
			inputCtr.enabled = false;
		
			planeList[1].collider.enabled = false;
			
			PlayerBehavior playerBehavior = planeList[1].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			planeList[1].GetComponent<PlayerDirection>().ResetBasePos(2f);
			
			Vector3 spawnV3 = GameObject.Find("ShowStageSpawnPos0").transform.position;
			planeList[2].transform.position = spawnV3;
			
			if(Global.PlayerInfo.GameInfo.OnShowStageTalk != null)
				Global.PlayerInfo.GameInfo.OnShowStageTalk(1);
			
			Invoke("ChangePlane5",2.5f);
		}
	
		void ChangePlane5()
		{
			// Plane 1 leaves to the left, the opposite side from plane 0 in ChangePlane2.
			planeList[1].GetComponent<PlayerDirection>().LeftLeaveStage(1);
			
			planeList[2].SetActive(true);
			planeList[2].collider.enabled = false;
			planeList[2].GetComponent<PlayerDirection>().PlaneEnterStage(1,550f);
			Invoke("ChangePlane6",1.5f);
		}
	
		/// <summary>
		/// Completes the hand-over to plane 2; unlike ChangePlane3, no automatic bomb follows.
		/// </summary>
		void ChangePlane6()
		{
			planeList[1].collider.enabled = true;
			planeList[1].SetActive(false);
			InputController inputCtr = planeList[2].GetComponent<InputController>();
			inputCtr.enabled = true;
			
			PlayerBehavior playerBehavior = planeList[2].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();	
			//碟땡瞳
			DaZhaoMgr daZhaoMgr = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/DaZhao").GetComponent<DaZhaoMgr>();
			daZhaoMgr.SetDaZhaoButtonByPlaneBomeType((DaZhaoMgr.EM_DaZhao)playerBehavior.n_BombType);
			planeList[2].collider.enabled = true;
			
			if(Global.PlayerInfo.GameInfo.OnShowStageChangePlane != null)
				Global.PlayerInfo.GameInfo.OnShowStageChangePlane();
		}
	
		/// <summary>
		/// Reached only through AllPlaneEnter, 65 s after the small boss ends. It takes control
		/// away from plane 2 and disables the bomb button's collider before raising talk 2.
		/// </summary>
		void ChangePlane7()
		{
			InputController inputCtr = planeList[2].GetComponent<InputController>();
			inputCtr.enabled = false;
		
			PlayerBehavior playerBehavior = planeList[2].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			planeList[2].GetComponent<PlayerDirection>().ResetBasePos(2f);
			
			planeList[2].collider.enabled = false;
			
			mPlayerBombBtn.collider.enabled = false;
			
			if(Global.PlayerInfo.GameInfo.OnShowStageTalk != null)
				Global.PlayerInfo.GameInfo.OnShowStageTalk(2);
			
			Invoke("ChangePlane8",2.5f);
		}
	
		/// <summary>
		/// 2.5 s later, saves and re-hides the bomb root, then flies planes 0 and 1 in at markers 1
		/// and 2 alongside plane 2.
		/// </summary>
		void ChangePlane8()
		{
			mPlayerBombRootV3 = mPlayerBombRoot.transform.localPosition;
			Vector3 v3 = mPlayerBombRoot.transform.localPosition;
			v3.x = -1122.5f;
			mPlayerBombRoot.transform.localPosition = v3;
			
			Vector3 spawnV3 = GameObject.Find("ShowStageSpawnPos1").transform.position;
			
			planeList[0].SetActive(true);
			planeList[0].transform.position = spawnV3;
			planeList[0].GetComponent<PlayerDirection>().PlaneEnterStage(1,550f);
			planeList[0].collider.enabled = false;
			
			spawnV3 = GameObject.Find("ShowStageSpawnPos2").transform.position;
			
			planeList[1].SetActive(true);
			planeList[1].transform.position = spawnV3;
			planeList[1].GetComponent<PlayerDirection>().PlaneEnterStage(1,550f);
			planeList[1].collider.enabled = false;
			Invoke("ChangePlane9",1.5f);
		}
	
		/// <summary>
		/// Joint finale: all three planes fire and bomb, and plane 2 also starts an air bombing
		/// run. Every Enemy-tagged object that has DamageInfo but no BossAttackBehavior gets MaxHp
		/// 1, and the boss's attack behaviour is disabled.
		/// </summary>
		void ChangePlane9()
		{
			PlayerBehavior playerBehavior = planeList[2].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();
			playerBehavior = planeList[0].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();
			playerBehavior = planeList[1].GetComponent<PlayerBehavior>();
			playerBehavior.PlayShot();
			
			PlayerBomb playerBomb = planeList[0].GetComponent<PlayerBomb>();
			playerBomb.OnPlayerBomb();
			playerBomb = planeList[1].GetComponent<PlayerBomb>();
			playerBomb.OnPlayerBomb();
			playerBomb = planeList[2].GetComponent<PlayerBomb>();
			playerBomb.OnPlayerBomb();
			playerBomb.OnAirBombing();
			
			GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject go in enemy)
			{
				BossAttackBehavior bossAttackBehavior = go.GetComponent<BossAttackBehavior>();
				if(bossAttackBehavior==null)
				{
					DamageInfo dm = go.GetComponent<DamageInfo>();
					if(dm!=null)
					{
						dm.MaxHp = 1;
					}
				}
			}
			
			StopBossAction(true);//silence boss
			
			// Plane 2 makes two more air bombing runs, 2.5 s apart.
			Invoke("DelayAirBombFirst",2.5f);
		}
	
		void DelayAirBombFirst()
		{
			PlayerBomb playerBomb = planeList[2].GetComponent<PlayerBomb>();
			playerBomb.OnAirBombing();
			
			Invoke("DelayAirBombSecond",2.5f);
		}
	
		void DelayAirBombSecond()
		{
			PlayerBomb playerBomb = planeList[2].GetComponent<PlayerBomb>();
			playerBomb.OnAirBombing();
		}
	
		/// <summary>
		/// Delays count from the small boss event: plane 2 takes over at 35 s, the planes regroup
		/// at 65 s and the boss leaves at 75 s. Traced: ChangePlane8 runs at 67.5 s, ChangePlane9
		/// at 69 s, and the air bombs at 71.5 s and 74 s, all before the exit.
		/// </summary>
		void OnSmallBossEnd()
		{
			Invoke("ChangePlane4",35f);
			Invoke("AllPlaneEnter",65f);
			Invoke("BossLeaveStage",75);
		}
	
		/// <summary>
		/// Runs 37 s after Start, 4 s before the first swap. It returns the bomb root to its saved
		/// position and raises the bomb guide event with step 0.
		/// </summary>
		void OnUseBombGuide1()
		{
			mPlayerBombRoot.transform.localPosition = mPlayerBombRootV3;
			if(Global.PlayerInfo.GameInfo.OnShowStageUseBomb != null)
				Global.PlayerInfo.GameInfo.OnShowStageUseBomb (0);
		}
	
		void AllPlaneEnter()
		{
			ChangePlane7();
		}
	
		/// <summary>
		/// Enables or disables the first BossAttackBehavior found under BossSpawner; it does
		/// nothing if either one is missing.
		/// </summary>
		void StopBossAction(bool bStop)
		{
			GameObject bossObj = GameObject.Find("BossSpawner");
			if(bossObj!=null)
			{
				BossAttackBehavior bossAttackBehavior = bossObj.GetComponentInChildren<BossAttackBehavior>();
				if(bossAttackBehavior!=null)
					bossAttackBehavior.enabled = !bStop;
			}
		}
	
		/// <summary>
		/// Moves the spawner 500 units along z over 5 s, with y forced to 0, and raises
		/// OnBossDestoryed with this manager's object. Firing stops after 6 s, once the move is
		/// over.
		/// </summary>
		void BossLeaveStage()
		{
			GameObject bossObj = GameObject.Find("BossSpawner");
			if(bossObj!=null)
			{
				Vector3 goalPos = new Vector3(bossObj.transform.position.x,0,bossObj.transform.position.z  + 500);
				iTween.MoveTo(bossObj,iTween.Hash("position",goalPos,"easetype",iTween.EaseType.linear,"time",5f));
			}
		
			if(Global.PlayerInfo.GameInfo.OnBossDestoryed != null)
				Global.PlayerInfo.GameInfo.OnBossDestoryed(this.gameObject);
		
			Invoke("PlaneStopShot",6);
		}
	
		/// <summary>
		/// Pauses firing on all three planes and raises talk 3; the exit starts 2.5 s later.
		/// </summary>
		void PlaneStopShot()
		{
			PlayerBehavior playerBehavior = planeList[0].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			playerBehavior = planeList[1].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			playerBehavior = planeList[2].GetComponent<PlayerBehavior>();
			playerBehavior.OnStopShot(600);
			if(Global.PlayerInfo.GameInfo.OnShowStageTalk != null)
				Global.PlayerInfo.GameInfo.OnShowStageTalk(3);
			Invoke("PlaneLeaveStage",2.5f);
		}
	
		/// <summary>
		/// Input is turned back on only so SetStateCompete can be called on each plane; the lobby
		/// loads 3 s later.
		/// </summary>
		void PlaneLeaveStage()
		{
			InputController inputCtr = planeList[0].GetComponent<InputController>();
			inputCtr.enabled = true;
			inputCtr.SetStateCompete();
			inputCtr = planeList[1].GetComponent<InputController>();
			inputCtr.enabled = true;
			inputCtr.SetStateCompete();
			inputCtr = planeList[2].GetComponent<InputController>();
			inputCtr.enabled = true;
			inputCtr.SetStateCompete();
			Invoke("OnChangeSceneToLoby",3);
		}
	
		/// <summary>
		/// Marks the demonstration tutorial as complete and calls UpdateLocalInfo, then loads the
		/// lobby scene with the hangar panel selected.
		/// </summary>
		void OnChangeSceneToLoby()
		{
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
			Global.PlayerInfo.isCompDemonstrationTut = true;
			Global.PlayerInfo.UpdateLocalInfo();
			Application.LoadLevel("RenewalLobbyScene");
		}

		/// <summary>
		/// Fires plane 1's bomb 5 s after it takes control in ChangePlane3.
		/// </summary>
		void SmallBossUseBomb()
		{
			PlayerBomb playerBomb = planeList[1].GetComponent<PlayerBomb>();
			playerBomb.OnPlayerBomb();
		}
	
		void DelayHidMoveGuideEffect()
		{
			mMoveGuideEffect.SetActive(false);
		}
	#endregion
}
