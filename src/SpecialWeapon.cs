/*
 * Spawns special-attack visuals and projectiles at two anchors: warning, charge and beam particles
 * at LaserPosition, and a row of bombs at BombPosition, all through Global.PrefabMgr. The methods
 * share no state, so the caller decides the order of warning, charge and shot. Shot(int) reuses
 * Shot() and then writes the damage into the beam's child DamageInfo.
 */
using UnityEngine;

public class SpecialWeapon : MonoBehaviour
{
    public Transform LaserPosition;
    public Transform BombPosition;

    public GameObject WarnigObject;
    public GameObject chargeParticle;
    public GameObject beamParticle;
    public GameObject BombObject;
    public GameObject BombShotEffect;

    public void Warnig()
    {
        Global.PrefabMgr.ParticleSpawn(WarnigObject.transform, LaserPosition.position, Quaternion.identity);
    }

    public void PrepareShot()
    {
        Global.PrefabMgr.ParticleSpawn(chargeParticle.transform, LaserPosition.position, Quaternion.identity);
    }

    /// <summary>
    /// Spawns the beam first, then moves it to LaserPosition with no rotation and sends it
    /// PrepareLaser. A null spawn is returned as it is.
    /// </summary>
    public GameObject Shot()
    {
        GameObject newLaser = Global.PrefabMgr.ParticleSpawn(beamParticle.transform);
        if (null != newLaser)
        {
            newLaser.transform.position = LaserPosition.position;
            newLaser.transform.rotation = Quaternion.identity;
            newLaser.SendMessage("PrepareLaser");
        }
        return newLaser;
    }

    public void Shot(int damage)
    {
        GameObject newLaser = Shot();
        DamageInfo damageInfo = newLaser.GetComponentInChildren<DamageInfo>();
        if (damageInfo)
        {
            damageInfo.damage = damage;
        }
    }

    public void CreateBomb(int damage, int Count, int hp,
                            float speed = 0, int addspeed = 0)
    {
        // Bombs spread along x: indices below Count / 2 go left and the rest go right. Count 4
        // gives offsets -200, -100, 0, +100, and Count 5 gives -200 to +200.
        int BombeHalf = Count / 2;
        int sideGap = 100;
        // Beyond eight bombs the gap shrinks by 5 for each extra bomb: Count 10 gives 90, and
        // Count 28 gives 0.
        if (Count > 8) {
            sideGap -= (Count - 8) * 5;
        }
        for (int i = 0; i < Count; ++i)
        {
            GameObject newBomb = Global.PrefabMgr.EnemySpawn(BombObject.transform);
            GameObject newEffect = Global.PrefabMgr.ParticleSpawn(BombShotEffect.transform);
            if (null != newEffect)
            {
                newEffect.transform.position = BombPosition.position;
            }
            Vector3 newPosition = BombPosition.position;
            if (i < BombeHalf)
                newPosition.x -= (BombeHalf - i) * sideGap;
            else
                newPosition.x += (i-BombeHalf) * sideGap;

            newBomb.transform.position = newPosition;
            newBomb.transform.localRotation = Quaternion.identity;

            DamageInfo damageInfo = newBomb.GetComponent<DamageInfo>();
            if (damageInfo)
            {
                damageInfo.damage = damage;
                damageInfo.MaxHp = hp;
                damageInfo.currentHp = hp;
            }

            // A speed of 0 keeps the prefab's own movement values.
            if (speed != 0.0f)
            {
                BombObject bomb_Data = newBomb.GetComponent<BombObject>();
                if (bomb_Data != null)
                {
                    bomb_Data.moveSpeed = speed;
                    bomb_Data.addmoveMaxSpeed = addspeed;
                }
            }
            QSoundMgr.Get.Play("Sound/Sound/FireBoom_Obj", false);
        }
    }
}
