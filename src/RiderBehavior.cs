/*
 * Enemy that, when told to attack, can first become immortal under a shield, then fires on a
 * repeating timer taken from its handler's fire delay. Each FireOn plays the ready clip, then the
 * gun clip after the ready clip's length, and fires aimed or fixed missiles by AttackType halfway
 * through the gun clip.
 */
using UnityEngine;

public class RiderBehavior : EnemyBaseBehavior
{
    public bool isBuffShield = false;
    public override void OnBuffShield()
    {
        if (isBuffShield)
        {
            DamageInfo info = gameObject.GetComponent<DamageInfo>();
            // The immortal flag is set on the unit's own DamageInfo, and the shield is parented at
            // the unit's origin so it moves with the unit.
            info.Imotal = true;
            GameObject gObj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ProtectShield.transform);
            gObj.transform.parent = gameObject.gameObject.transform;
            gObj.transform.localPosition = Vector3.zero;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void AfterSpawned()
    {
        // The unit starts at identity rotation, but base.AfterSpawned then turns it 180 degrees
        // when a handler exists.
        this.transform.rotation = Quaternion.identity;
        PlayAnim(AnimationSet.Idle);
        base.AfterSpawned();
    }


    public override void TransformAttackReady()
    {
        OnBuffShield();
        gameObject.BroadcastMessage("OnAppearPos", SendMessageOptions.DontRequireReceiver);
        // The repeat starts at once and continues until CancelFire stops it.
        base.InvokeRepeating("FireOn", 0, base.MoveHandler.GetFireDelayTime());
    }
    void CancelFire()
    {
        CancelInvoke("FireOn");
    }
    public void FireOn()
    {
        // Shots are skipped while the unit's Z is below 350, but the repeating timer keeps
        // running.
        if (gameObject.transform.position.z < 350f)
            return;
        PlayAnim(AnimationSet.Attack_Ready);
        float time = animComponent[AnimationSet.Attack_Ready.ToString()].length;
        Invoke("FireReady", time);
    }
    public override void FireReady()
    {
        PlayAnim(AnimationSet.Attack_Gun);
        float time = animComponent[AnimationSet.Attack_Gun.ToString()].length * 0.5f;
        Invoke("FireRocket", time);
    }

    public override void FireRocket()
    {
        if (AttackType == 1)
        {
            MissileTargetToPlayer();
        }
        else if (AttackType == 2)
        {
            MissileTargetToFixed();
        }
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }
}
