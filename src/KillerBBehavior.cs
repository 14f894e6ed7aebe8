/*
 * Enemy that stops tracking as soon as an attack begins and fires a rapid burst along its frozen
 * facing. KillerMissileTargetToPlayer spawns one missileList[0] missile per call and re-invokes
 * itself every 0.1 s until AttackCount shots are out. It then waits another 0.1 s before
 * ChangeStateTarget lets the handler turn it again.
 */
using UnityEngine;

public class KillerBBehavior : EnemyBaseBehavior
{
    private int CurrentCount = 0;
    enum KillerBState
    {
        Target,
        shoot,
    }
    KillerBState state;
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        if (state == KillerBState.Target)
        {
            MoveHandler.AngleRotate();
        }
        base.Update();
    }
    public override void AfterSpawned()
    {       
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        // Setting the state first stops AngleRotate in Update, so every shot in the burst leaves
        // along the same heading.
        state = KillerBState.shoot;
        Invoke("FireReady", 0.0f);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0.0f);
    }

    public override void FireRocket()
    {
        KillerMissileTargetToPlayer();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }

    public void KillerMissileTargetToPlayer()
    {

        GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
        ApplyMissileSpeed(missile);
        missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
        missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

        EnemyInfo info = this.gameObject.GetComponent<EnemyInfo>();
        if (info != null)
        {
            missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
        }
        else
        {
            missile.GetComponent<DamageInfo>().damage = 1;
        }
        EnemyMissileBehavior missilebehavior = missile.GetComponent<EnemyMissileBehavior>();
        if (missilebehavior != null)
        {
            missilebehavior.curSpeed = missilebehavior.missileSpeed;
            // The missile's travel direction comes from the unit's forward vector, not from the
            // 180-degree rotation set above.
            missilebehavior.targetDir = this.transform.forward;
            missilebehavior.DataAutoSetting = false;
        }

        // The counter lives on the instance: a burst of 4 makes four calls 0.1 s apart, then
        // resets to 0 for the next attack.
        CurrentCount++;

        if (CurrentCount < AttackCount)
        {
            Invoke("KillerMissileTargetToPlayer", 0.1f);
            
        }
        else
        {
            CurrentCount = 0;
            Invoke("ChangeStateTarget", .1f);

        }
    }
    void ChangeStateTarget()
    {
        state = KillerBState.Target;
    }
}
