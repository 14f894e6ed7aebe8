/*
 * Escort enemy with the same stay-then-leave timer as EscortBBehavior but a default stay of 15
 * seconds. Its attack runs through a zero-delay Invoke chain to a volley that fans aimed missiles
 * out from the player's bearing.
 */
using UnityEngine;

public class EscortHBehavior : EnemyBaseBehavior
{
    private float StayTime = 0f;
    public float MaxStayTime = 15f;
	private bool isStay = true;
    
    public override void Start()
    {
        StayTime = Time.time;
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (isStay)
        {
            base.MoveHandler.AngleRotate();
            // Once isStay is false, both the turning and this check stop, so the leave call
            // happens only once.
            if (Time.time - StayTime > MaxStayTime)
            {
                base.MoveHandler.SetbStateMove(true);
                base.MoveHandler.MoveToDisAppear();
                isStay = false;
            }
        }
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
        GuideMissileTargetToPlayer();
    }

    public void GuideMissileTargetToPlayer()
    {
        EnemyInfo info = this.gameObject.GetComponent<EnemyInfo>();
        for (int i = 0; i < AttackCount; i++)
        {
            GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
            ApplyMissileSpeed(missile);
            missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
            // The player is looked up again for each missile; if none is found, the method returns
            // mid-volley without playing ReadyBack.
            GameObject pobj = GameObject.FindGameObjectWithTag("Player");
            if (pobj == null)
            {
                return;
            }
            // The direction is measured from the unit's position rather than the gun's, and only
            // its yaw is used.
            Vector3 direction = pobj.transform.position - this.transform.position;
            Quaternion look = Quaternion.LookRotation(direction);
            // Missile i is offset by i × 30 degrees, so a count of 3 gives 0, 30 and 60 degrees: a
            // fan that opens to one side of the player rather than centred on them.
            missile.transform.eulerAngles = new Vector3(0, look.eulerAngles.y +(i*30), 0);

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
    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }
}
