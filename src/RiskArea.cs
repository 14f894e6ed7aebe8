/*
 * Tracks the colliders tagged as risk objects that are inside a sphere trigger, and reports when
 * that set becomes empty or non-empty. The trigger callbacks add and remove colliders by instance
 * id. Update drops entries whose collider is gone, disabled or inactive, then sends OnRiskShot
 * upward on each change and records how long risk lasted. The sphere radius comes from the current
 * main ship and grows at 1 HP when RiskSensor is active.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RiskArea : MonoBehaviour {

    /// <summary>
    /// Keyed by collider instance id, so a collider that enters again while already tracked adds no
    /// second entry.
    /// </summary>
    private Dictionary<int, System.WeakReference> riskyObjects = new Dictionary<int, System.WeakReference>();
    public string[] riskTags = new string[] {
        "Enemy","EnemyBullet","Boss"
    };

    private bool IsRiskObject( string tag )
    {
        foreach(string val in riskTags)
        {
            if( val == tag )
                return true;
        }
        return false;
    }

    public bool IsInRisk
    {
        get { return riskyObjects.Count > 0; }
    }

    private void Start()
    {
        fDurTime = 0;
        float fColliderSize = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.RiskColliderSize;
        SphereCollider sphereCodllider = this.GetComponent(typeof(SphereCollider)) as SphereCollider;
        if (sphereCodllider != null)
        {
            sphereCodllider.radius = fColliderSize;
        }

        var damageInfo = this.GetComponent<DamageInfo>();
        if (damageInfo != null)
        {
            damageInfo.ChangeHPHandler = OnHPChanged;
        }
    }

    void OnDisable()
    {
        gameObject.SendMessageUpwards("OnRiskShot", false, SendMessageOptions.DontRequireReceiver);
    }

    private bool bHasRisk = false;
    private float fDurTime = 0;

    private bool oldRiskState = false;

    void Update () {
        // 사라지는 Enemy는 대상에서 제외
        riskyObjects = riskyObjects.Where( p => (p.Value.Target != null && (p.Value.Target as Collider) != null && (p.Value.Target as Collider).enabled && (p.Value.Target as Collider).gameObject.active)).ToDictionary(x=>x.Key, x=>x.Value);
        
        // The XOR is true only when the state changes, so OnRiskShot goes out once per change
        // rather than every frame, and OnBeginRiskShot fires only when risk begins.
        if (oldRiskState ^ IsInRisk)
        {
            gameObject.SendMessageUpwards("OnRiskShot", IsInRisk);
            if (IsInRisk && Global.PlayerInfo.GameInfo.OnBeginRiskShot != null)
            {
                Global.PlayerInfo.GameInfo.OnBeginRiskShot();
            }
        }
        oldRiskState = IsInRisk;

        // bHasRisk lags one frame, so time is counted from the frame after risk begins. fDurTime
        // is reset only in Start, so it sums all risk periods, and RiskShootTime gets that running
        // total on every frame without risk.
        if( true == bHasRisk )
        {
            fDurTime += Time.deltaTime;
        }

        if( true == IsInRisk )
        {
            bHasRisk = true;
        }
        else
        {
            bHasRisk = false;
            Global.PlayerInfo.GameInfo.RiskShootTime = fDurTime;
        }
	}


    void OnTriggerEnter(Collider other)
    {
        if( IsRiskObject(other.tag) && riskyObjects.ContainsKey(other.GetInstanceID()) == false )
        {
            riskyObjects.Add(other.GetInstanceID(), new System.WeakReference(other));
        }
    }

    void OnTriggerExit(Collider other)
    {
        if( IsRiskObject(other.tag) && riskyObjects.ContainsKey(other.GetInstanceID()) == true )
        {
            riskyObjects.Remove(other.GetInstanceID());
        }
    }

    private void OnHPChanged(int currentHp)
    {
        var collider = GetComponent<SphereCollider>();
        if (collider == null) return;
        float RiskColliderSize = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.RiskColliderSize;
        if( 1 == currentHp && Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.RiskSensor))
        {
            QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.RiskSensor);
            // The sensor adds a tenth of the item's value: a value of 50 adds 5 to the radius.
            RiskColliderSize += (data.Value / 10.0f);
        }
        collider.radius = RiskColliderSize;
    }
}
