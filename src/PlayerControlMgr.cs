/*
 * Spawns the player's ship and sets the camera zoom when the game starts, and respawns the ship
 * when the player continues. Start creates the ship only when boss data exists for the
 * best-continue boss index and its stage is not 32. CreateMainShip instantiates the prefab that
 * matches the current ship's plane type at PlayerSpawnPos and gives it the weapon data.
 * ContinueGame reuses CreateMainShip, adds a shield, and 0.1 s later runs the appear effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerControlMgr : MonoBehaviour 
{
	public GameObject PlayerShip { get; private set; }
	
    public List<GameObject> playerPrefabList;


    /// <summary>
    /// The orthographic size is fCameraSize / fBaseWHRatio * height / width. It equals 512 on a 3:2
    /// portrait screen and grows on taller screens; for example, 1920x1080 gives about 607.
    /// </summary>
    float fCameraSize = 512.0f;
    float fBaseWHRatio = 3.0f/2.0f;

    // Use this for initialization
    void Start() 
    {
        Debug.Log("PlayerControllerAwake");


        int bossIndex = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();

        QDataBossApper bossData = Global.GameDataMgr.FindBossAppearData(bossIndex);
        if (bossData != null)
        {
            int stage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(bossData.Stage);

            // When the boss data is found but the stage is 32, no ship is created at start.
            if (stage != 32)
            {
                CreateMainShip();
            }
        }

        //폰 세로해상도/가로해상도 => 비율 가져오기.
        float screenResolutionRatio = ((float)Screen.height / (float)Screen.width) ;

        //카메라 줌 설정
        Camera.main.orthographicSize = fCameraSize / fBaseWHRatio * screenResolutionRatio;


        // After this subscription, each continue event creates another ship through ContinueGame.
        Global.PlayerInfo.GameInfo.OnContinueGame += ContinueGame;
    }

    GameObject CreateMainShip()
    {
        Debug.Log(string.Format("PlayerInfo:{0}", Global.PlayerInfo));
        Debug.Log(string.Format("GameInfo:{0}", Global.PlayerInfo.GameInfo));
        Debug.Log(string.Format("CurrentMainShip:{0}", Global.PlayerInfo.GameInfo.CurrentMainShip));

        int bossIndex = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();

        QDataBossApper bossData = Global.GameDataMgr.FindBossAppearData(bossIndex);
        if (bossData != null)
        {
            int stage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(bossData.Stage);

            if ( stage == 1 )
            {
                // Both branches set the fight guide step to Done.
                Global.PlayerInfo.FightGuideStep = (int)GuideBootStep.Step.Done;
            }
            else
            {
                Global.PlayerInfo.FightGuideStep = (int)GuideBootStep.Step.Done;
            }
        }

        MainShipInfo mainShipInfo = Global.PlayerInfo.GameInfo.CurrentMainShip;

        // This block only logs: it prints the plane type of an existing Player-tagged ship and the
        // current ship's plane type.
        if (null != GameObject.FindWithTag("Player"))
        {
            Debug.LogError("A:  " + GameObject.FindWithTag("Player").GetComponent<PlayerBehavior>().planeType);
            Debug.LogError("B:  " + mainShipInfo.Detail.PlaneType);
        }

        // List.Find returns the first prefab whose PlayerBehavior planeType matches, or null if
        // none matches. Each listed prefab is expected to carry a PlayerBehavior.
        GameObject playerShipPrefab = playerPrefabList.Find(go => go.GetComponent<PlayerBehavior>().planeType == mainShipInfo.Detail.PlaneType);

        Debug.Log(string.Format("playerShipPrefab:{0}", playerShipPrefab));
     
        // #main.player 플레이어 생성 위치
        PlayerShip = Instantiate(playerShipPrefab) as GameObject;

        Debug.Log( string.Format("playership:{0}", PlayerShip));
        Debug.Log(string.Format("PlayerSpawnPos:{0}", GameObject.Find("PlayerSpawnPos")));

        // This needs an object named PlayerSpawnPos in the scene.
        PlayerShip.transform.position = GameObject.Find("PlayerSpawnPos").transform.position;

        Debug.Log(string.Format("CurrentMainShip.Weapon:{0}", Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon));
        Debug.Log(string.Format("CurrentMainShip.Weapon.Id:{0}", Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Id));


        Debug.Log(PlayerShip.GetComponent<WeaponEquip>());

        // The instantiated prefab is expected to carry both WeaponEquip and SubWeaponEquip.
        PlayerShip.GetComponent<WeaponEquip>().WeaponData = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail;

        Debug.Log(string.Format("SubWeaponEquip:{0}", PlayerShip.GetComponent<SubWeaponEquip>()));

        PlayerShip.GetComponent<SubWeaponEquip>().WeaponAddShotdata = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.AddShotData;

        return PlayerShip;
    }

	void ContinueGame()
	{
        Global.PlayerInfo.isContinueRebirth= true;
        Global.PlayerInfo.GameInfo.Combo = 0;
		
		 GameObject go = CreateMainShip();

        // The new ship gets four seconds of ItemShield.
        BuffInfo.AddBuff(go, BuffInfo.Buff_Type.ItemShield).duration = 4f;
	
		Global.PlayerInfo.isContinueAppear = true;
		
		StartCoroutine(OnDealy());
    }

	
	IEnumerator OnDealy()
	{
		yield return new WaitForSeconds(0.1f);
		
		BackGroundControlMgr.Get.streamGround.StartHyperBoostEffect();
		
		// The ship is found by tag after the delay, so SetAppear goes to whichever Player-tagged
		// object FindWithTag returns.
		GameObject _Plane = GameObject.FindWithTag("Player");
		
		if(null != _Plane)
		{
			_Plane.GetComponent<InputController>().SetAppear();
		}
	}
	
	// Update is called once per frame
	void Update() 
    {
    }
}
