/*
 * Escort enemy that turns through its handler every frame and, when an attack starts, fires the
 * fixed spread from MissileTargetToFixed with no wind-up. It also offers an aimed volley that
 * heads every missile off the player's current bearing.
 */
using UnityEngine;

public class EscortABehavior : EnemyBaseBehavior
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        // The rotation runs before base.Update moves the unit, and it needs MoveHandler to exist.
        base.MoveHandler.AngleRotate();
        base.Update();
    }

    public override void AfterSpawned()
    {
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        // A zero-delay Invoke hands FireReady, and then FireRocket, to Unity's invoke scheduling
        // instead of calling them within this call.
        Invoke("FireReady", 0.0f);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0.0f);
    }

    public override void FireRocket()
    {
        MissileTargetToFixed();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }

    public void GuideMissileTargetToPlayer()
    {
        EnemyInfo info = this.gameObject.GetComponent<EnemyInfo>();
        for (int i = 0; i < AttackCount; i++)
        {
            GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
            ApplyMissileSpeed(missile);
            missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
            GameObject pobj = GameObject.FindGameObjectWithTag("Player");
            if (pobj == null)
            {
                // With no object tagged Player, the loop stops early, any missiles already spawned
                // stay, and the ReadyBack clip is skipped.
                return;
            }
            Vector3 direction = pobj.transform.position - this.transform.position;
            Quaternion look = Quaternion.LookRotation(direction);
            // Every missile gets the same heading: the player's bearing plus AttackCount × 10
            // degrees, so a count of 2 gives two missiles at bearing + 20.
            missile.transform.eulerAngles = new Vector3(0, look.eulerAngles.y + (AttackCount * 10), 0);

            if (info != null)
            {
                missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
            }
            else
            {
                missile.GetComponent<DamageInfo>().damage = 1;
            }
            missile.BroadcastMessage("AfterSpawned");
        }
        PlayAnim(AnimationSet.Attack_ReadyBack);
    }
}
