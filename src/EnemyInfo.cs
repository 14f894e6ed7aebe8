/*
 * Pushes an enemy's ability data into the DamageInfo on the same object: HP is passed through
 * SpawnEnemyMgr's stage leveling, and body damage is copied unchanged. Init runs at Start and
 * again each time EnemyAbility is assigned.
 */
using UnityEngine;



public class EnemyInfo : MonoBehaviour
{
    public QDataEnemyAbility DataEnemyAppear;
    public float SpeedRate;
    public QDataEnemyAbility EnemyAbility
    {
        get { return DataEnemyAppear; }
        set { DataEnemyAppear = value; Init(); }
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        DamageInfo info = gameObject.GetComponent<DamageInfo>();
        // An object without a DamageInfo is left unchanged.
        if ( info)
        {
            info.maxHp = SpawnEnemyMgr.Get.SpawnstageLeveling.AddEnemyLevelingHp(DataEnemyAppear.HP);
            info.damage = DataEnemyAppear.BodyDamage;
        }
    }

    void Update()
    {
    }
}
