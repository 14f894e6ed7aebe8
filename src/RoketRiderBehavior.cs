/*
 * Enemy that carries a visible missile child, shows it on spawn and hides it at the moment of
 * firing, when a separate missileObject is spawned in its place. Each attack plays the ready clip,
 * then the gun clip, fires halfway through the gun clip and ends on the ReadyBack clip.
 */
using UnityEngine;

public class RoketRiderBehavior : EnemyBaseBehavior
{
    GameObject missile;

    public override void Start()
    {
        base.Start();
        // The search runs once at Start, so the child must be active then to be found.
        missile = FindObject(gameObject, "Enemy_B_Missile");
    }

    /// <summary>
    /// Depth-first search by exact name that skips inactive objects together with their whole
    /// subtree, and returns the first match or null.
    /// </summary>
    public static GameObject FindObject(GameObject parentObject, string name)
    {
        if (!parentObject.active)
            return null;

        if (parentObject.name == name)
            return parentObject;

        for (int i = 0; i < parentObject.transform.childCount; ++i)
        {
            GameObject obj = parentObject.transform.GetChild(i).gameObject;
            GameObject result = FindObject(obj, name);
            if (null != result)
                return result;
        }
        return null;
    }

    public void HideMissile(bool hide)
    {
        if (null == missile)
            return;
        missile.SetActiveRecursively(!hide);
    }

    /// <summary>
    /// Runs when an OnSpawned message reaches this object, making the carried missile visible
    /// again.
    /// </summary>
    void OnSpawned()
    {
        HideMissile(false);
    }
    


    public override void Update()
    {
        base.Update();
    }

    public override void AfterSpawned()
    {
        PlayAnim(AnimationSet.Idle);
        base.AfterSpawned();
    }


    public override void TransformAttackReady()
    {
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
        HideMissile(true);

        // Speed and damage are left as the prefab sets them, since neither ApplyMissileSpeed nor
        // DamageInfo is used here.
        GameObject missile = Global.PrefabMgr.EnemySpawn(missileObject.transform);
        missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
        missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);
        missile.BroadcastMessage("AfterSpawned");

        PlayAnim(AnimationSet.Attack_ReadyBack);
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }
}
