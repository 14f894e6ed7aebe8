/*
 * Enemy that alternates between tracking, where its handler turns it each frame, and a shooting
 * phase, where it spins at a fixed rate while firing a burst. HuntingShotMissile reschedules
 * itself until AttackCount shots are out, spreading them evenly across the handler's fire delay.
 * It then returns to tracking and reverses the spin direction for the next burst.
 */
using UnityEngine;

public class HuntingCBehavior : EnemyBaseBehavior
{
    private int CurrentCount = 0;
    enum HuntingCState
    {
        Target,
        shoot,
    }
    HuntingCState state;
    float ShootDir = 1f;
    float ShootMultiplyRotSpeed = 100f;
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        if (state == HuntingCState.Target)
        {
            MoveHandler.AngleRotate();
        }
        else
        {
            ShootRotate();
        }
        base.Update();
    }
    public override void AfterSpawned()
    {
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        Invoke("FireReady", 0.0f);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0.0f);
    }

    public override void FireRocket()
    {
        HuntingShotMissile();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }

    public void HuntingShotMissile()
    {
        state = HuntingCState.shoot;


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
            // Each shot starts at full speed along the unit's current facing; because the unit
            // spins during the burst, successive shots leave at different angles.
            missilebehavior.targetDir = this.transform.forward;
            missilebehavior.DataAutoSetting = false;
        }
        
        CurrentCount++;


        if (CurrentCount < AttackCount)
        {
            // Example: a fire delay of 1.5 s becomes 150; with AttackCount 3 each gap is 50 × 0.01
            // = 0.5 s, so the burst fills the cooldown. The int cast drops anything finer than
            // 0.01 s.
            float shottime = (int)(MoveHandler.GetFireDelayTime() * 100);
            float time = shottime / AttackCount;
            Invoke("HuntingShotMissile", time * 0.01f);
            
        }
        else
        {
            CurrentCount = 0;
            state = HuntingCState.Target;
			ShootDir *= -1;
        }
    }
    public void ShootRotate()
    {

        // Spins at 100 degrees per second in the direction of ShootDir, scaled by smoothed frame
        // time.
        transform.Rotate(new Vector3(0, 1f, 0) * Time.smoothDeltaTime * ShootDir * ShootMultiplyRotSpeed);
    }
}
