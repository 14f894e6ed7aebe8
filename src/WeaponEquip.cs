/*
 * Keeps one main weapon instance on the player ship and rebuilds it whenever the attack mode or
 * weapon level changes. Start caps the level and subscribes to the player play and death events.
 * OnPlayerPlay activates the component and builds the first weapon, and OnPlayerDied deactivates
 * it and unsubscribes. The super shot, risk shot and power-up handlers update flags or weapon
 * data, then call CreateWeapon, which removes the old instance through RemoveCurrentWeapon, spawns
 * the prefab at WeaponPos and configures its Weapon component.
 */
using UnityEngine;

public class WeaponEquip : MonoBehaviour
{
    public GameObject WeaponObject;
    int startWeaponLevel;
    int maxWeaponLevel;

    GameObject currentWeapon;
    GameObject riskshotEffect;
    public Transform WeaponPos;
    public bool RiskShot;
    public bool WeaponActive;
    public QDataUpGradeWeapon WeaponData;
    public MainShipInfo CurrentMainShipData;
    public bool GetMaxPowerUpItem;
    SafeBoolean superShot = new SafeBoolean();
    /// <summary>
    /// The flag is stored in a SafeBoolean as 1 or 0 and reads as true only when GetSafty returns
    /// 1.
    /// </summary>
    public bool SuperShot { get {return superShot.GetSafty() == 1? true:false;} set {superShot.Set(value? 1 : 0);} }

    void Start()
    {
        // The level cap is three above the installed parts level and never above 30: PartsLevel 10
        // gives 13, and PartsLevel 28 gives 30.
        maxWeaponLevel = Mathf.Min(30, (WeaponData.PartsLevel + 3));

        if (Global.PlayerInfo.GameInfo != null)
        {
            Global.PlayerInfo.GameInfo.OnPlayerPlay += new System.Action(OnPlayerPlay);
            Global.PlayerInfo.GameInfo.OnPlayerDied += new System.Action(OnPlayerDied);
        }
    }
    private void CreateWeapon(Weapon.WEAPON_ATTACK_TYPE attackType)
    {
        // An active super shot mode in the main game, or installed super shot parts in the lobby,
        // overrides the requested attack type and adds a SuperShot buff lasting at least 999.
        if (Global.PlayerInfo.GameInfo != null
            && Application.loadedLevelName == "MainGameScene"
            && Global.PlayerInfo.GameInfo.InGamePartsInfo != null
            && Global.PlayerInfo.GameInfo.InGamePartsInfo.IsSuperShotMode)
        {
            BuffInfo buff2 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot);
            buff2.duration = Mathf.Max(buff2.duration, 999);
            attackType = Weapon.WEAPON_ATTACK_TYPE.SuperShot;
        }

		if (Application.loadedLevelName == "RenewalLobbyScene")
		{
			if (Global.PlayerInfo.CurrentMainShip.HasInstalledSuperShotParts())
			{
				BuffInfo buff2 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot);
				buff2.duration = Mathf.Max(buff2.duration, 999);
				attackType = Weapon.WEAPON_ATTACK_TYPE.SuperShot;
			}
		}

        // When the current laser may not be replaced, nothing is rebuilt and the existing weapon
        // stays.
        if (!RemoveCurrentWeapon())
            return;

        QDataUpGradeWeapon weaponData = this.WeaponData;
        currentWeapon = Global.PrefabMgr.Spawn(WeaponObject.transform);
        if (currentWeapon != null && WeaponPos != null)
        {
            currentWeapon.transform.parent = this.gameObject.transform;
            currentWeapon.transform.position = WeaponPos.transform.position;
            // The local rotation is zeroed so the weapon faces the same way as this object, and
            // the Weapon component is configured before SetWeaponState starts it.
            currentWeapon.transform.localEulerAngles = new Vector3(0, 0, 0);
            
            Weapon currentWeaponInfo = currentWeapon.GetComponent<Weapon>() as Weapon;
            currentWeaponInfo.weaponLevel = weaponData.PartsID;
            currentWeaponInfo.WeaponAttackType = attackType;
            currentWeaponInfo.CurrentWeaponInfo = WeaponData;
            currentWeaponInfo._currentMainShip = CurrentMainShipData;
            currentWeapon.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY);
        }
    }

    /// <summary>
    /// Returns false only for a laser whose attack type is SuperShot while the SuperShot flag is
    /// still on. In every other case, including when there is no current weapon, it releases the
    /// delegates, despawns the instance, clears the reference and returns true.
    /// </summary>
    private bool RemoveCurrentWeapon()
    {
        if (currentWeapon != null)
        {
			//증폭체와 레이저는 레이저 모델 조정이 어려워서 그냥 Despawn으로 처리.... 큰 문제 없을 듯.
			if(IsWeaponType(Weapon.WEAPON_FIRE_TYPE.Laser))
			{
				//회전 초고속 상황에서는 레이저를 바꾸면 안된다 
				if(currentWeapon.GetComponent<Weapon>().WeaponAttackType == Weapon.WEAPON_ATTACK_TYPE.SuperShot)
				{
					
					if(SuperShot == true)
					{
						return false;
					}
				}		
				
				Weapon currentWeaponInfo = currentWeapon.GetComponent<Weapon>() as Weapon;
				currentWeaponInfo.DeleteDelegate();
				Global.PrefabMgr.Despawn(currentWeapon);
			}
			else
			{
				Weapon currentWeaponInfo = currentWeapon.GetComponent<Weapon>() as Weapon;
				currentWeaponInfo.DeleteDelegate();
				Global.PrefabMgr.Despawn(currentWeapon);
			}
		
            currentWeapon = null;
        }
        return true;
    }

    /// <summary>
    /// Reads the component from currentWeapon directly, so callers must check that currentWeapon is
    /// not null first.
    /// </summary>
    private bool IsWeaponType(Weapon.WEAPON_FIRE_TYPE weaponType)
    {
        if (currentWeapon.GetComponent<Weapon>().weaponType == weaponType)
            return true;
        return false;
    }

    public GameObject CurrentWeapon { get { return currentWeapon; } }

    /// <summary>
    /// Calls made while inactive or with an unchanged state are ignored. With isAutoDespawn the
    /// weapon is only removed, not replaced; otherwise it is rebuilt with the new attack type.
    /// </summary>
    public void OnSupershot(bool enable, bool isAutoDespawn=false)
    {
        if (!WeaponActive)
            return;
        if (SuperShot == enable)
            return;
       
        SuperShot = enable;

        if(isAutoDespawn)
        {
            RemoveCurrentWeapon();
        }
        else
        {
            CreateWeapon(GetWeaponAttackState());
            currentWeapon.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY);
        }
    }

    private void OnRiskShot(bool enable)
    {
        if (!WeaponActive)
            return;
        // While super shot is on, turning risk shot on only records the flag: no effect is spawned
        // and the weapon is not rebuilt until a later CreateWeapon.
        if(SuperShot && enable)
        {
            RiskShot = enable;
            return;
        }
        RiskShot = enable;
        if (RiskShot)
        {
            riskshotEffect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.RiskShotEffect.transform);
            riskshotEffect.transform.parent = this.gameObject.transform;
            riskshotEffect.transform.localPosition = Vector3.zero;
        }
        else
        {
            if(riskshotEffect)
                Global.PrefabMgr.EnemyDespawn(riskshotEffect);
            
        }
		
        CreateWeapon(GetWeaponAttackState());
        if (currentWeapon != null)
        {
			
            currentWeapon.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY);
        }
    }

    private Weapon.WEAPON_ATTACK_TYPE GetWeaponAttackState()
    {
        // Risk shot takes precedence over super shot, which takes precedence over the plain
        // attack.
        return RiskShot ? Weapon.WEAPON_ATTACK_TYPE.RiskShot : SuperShot ? Weapon.WEAPON_ATTACK_TYPE.SuperShot : Weapon.WEAPON_ATTACK_TYPE.None;
    }

    private void OnPowerUp()
    {
        if (!WeaponActive)
            return;

        // At the level cap, or when there is no different next weapon (id 0 or the same id), a
        // power-up becomes 1000 points instead of an upgrade.
        if (maxWeaponLevel <= Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail.PartsLevel)
        {
            GetMaxPowerUpItem = true;
            Global.PlayerInfo.GameInfo.CurrentScore += 1000;
            RewardInfo.MakeItemText("1000", this.gameObject.transform.position);
            return;
        }
        int currentWeaponId = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Id;
        int nextWeaponId = Global.PlayerInfo.GameInfo.NextWeaponId;
        if (nextWeaponId == 0 || currentWeaponId == nextWeaponId)
        {
            Global.PlayerInfo.GameInfo.CurrentScore += 1000;
            RewardInfo.MakeItemText("1000", this.gameObject.transform.position);
            return;
        }

        Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.PowerUpTextEffect.transform, this.gameObject.transform.position, Quaternion.identity);
        // Switching the weapon id and reading Detail again makes WeaponData describe the new
        // weapon before it is rebuilt.
        Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Id = nextWeaponId;
        WeaponData = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail;

        CreateWeapon(GetWeaponAttackState());
        currentWeapon.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY);
    }

    private void OnPlayerPlay()
    {
        WeaponActive = true;
        CreateWeapon(Weapon.WEAPON_ATTACK_TYPE.None);
    }

    private void OnPlayerDied()
    {
        WeaponActive = false;
        // Removing a new delegate works because delegates compare equal by target and method;
        // OnDestroy repeats the removal, which has no effect once the handlers are gone.
        Global.PlayerInfo.GameInfo.OnPlayerPlay -= new System.Action(OnPlayerPlay);
        Global.PlayerInfo.GameInfo.OnPlayerDied -= new System.Action(OnPlayerDied);
    }

    private void OnDestroy()
    {
        if (Global.PlayerInfo.GameInfo != null)
        {
            Global.PlayerInfo.GameInfo.OnPlayerPlay -= new System.Action(OnPlayerPlay);
            Global.PlayerInfo.GameInfo.OnPlayerDied -= new System.Action(OnPlayerDied);
        }
    }
}
