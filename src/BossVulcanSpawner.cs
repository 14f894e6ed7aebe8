/*
 * Fires a boss skill's bullets one at a time in a sweep: it faces the start angle, spawns a bullet
 * along its forward direction, waits nextShotTime, turns by addAngle and repeats, then destroys
 * itself after the last shot. SetBossSkill loads the skill row and resets the sweep; until a skill
 * is set, Shot returns without firing. Counts, angles, speed and damage all come from the skill
 * row.
 */
using UnityEngine;

public class BossVulcanSpawner : MonoBehaviour
{
    public GameObject bulletObject;

    private float updateTime;
    private float startAngle = 30.0f;
    private float addAngle = 5.0f;
    private float shotAngle;
    private int bulletCount = 10;
    private float nextShotTime = 0.1f;
    private int summonCount = 1; //한번에 소환되는 총알의 수
    public bool inverse = false;	//기믹 보스들 길막 구간과 길막구간의 시점과 끝점 위치가 바뀌어잇으니
    //이 수치는 그대로 유지할 것 (손대지 말기)

    QDataBossSkill bossSkill;
    int Damage;

    // 코드 흐름 변경에 따른 임시 변수
    int RepeatCount;

    void Start()
    {
        OnSpawned();
    }

    public void SetBossSkill(int skillID)
    {
        bossSkill = Global.GameDataMgr.FindBossSkillData(skillID);
        Damage = bossSkill.Damage;

        Init();
        updateTime = 0;
        shotAngle = startAngle;
        RepeatCount = 0;

        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0, 1.0f, 0) * startAngle);
    }

    private void Init()
    {
        if (bossSkill == null)
        {
            return;
        }
        bulletCount = bossSkill.BulletCount;
        summonCount = bossSkill.SummonCount;
        if (!inverse)
        {
            startAngle = bossSkill.StartAngle;
            // Spreads the sweep evenly so the first and last bullets land on StartAngle and
            // EndAngle. Example: 30 to 70 with 5 bullets gives steps of 10.
            addAngle = (bossSkill.EndAngle - startAngle) / (bulletCount - 1);
        }
        else
        {
            // Inverse mirrors the sweep: it starts at 360 minus StartAngle and turns the other
            // way.
            startAngle = 360 - bossSkill.StartAngle;
            addAngle = -(bossSkill.EndAngle - bossSkill.StartAngle) / (bulletCount - 1);
        }

        if (summonCount <= 0)
        {
            summonCount = 1;
        }

        if (summonCount > 1)
        {
            // Done after addAngle is computed, so the angle step still uses the per-angle count
            // while each angle fires summonCount bullets.
            bulletCount *= summonCount;
        }

        // The whole sweep takes SkillTime/100 seconds split over all shots. Example: SkillTime 200
        // and 10 shots give 0.2 per shot.
        nextShotTime = (bossSkill.SkillTime / 100.0f) / bulletCount;
    }

    void Update()
    {
        updateTime -= Time.deltaTime;
        if (updateTime <= 0)
        {
            Shot();
        }
    }

    void OnSpawned()
    {
        Init();
        updateTime = 0;
        shotAngle = startAngle;
        RepeatCount = 0;
        //Quaternion.identity에 저장해 놓치 않으면 computer마다 각도가 다르게 저장된다.
        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0, 1.0f, 0) * startAngle);
        Shot();
    }

    private void Shot()
    {
        if (bossSkill == null)
        {
            return;
        }

        if (null == bulletObject)
        {
            Destroy(gameObject);
            return;
        }
        GameObject spawnedObj = Global.PrefabMgr.EnemySpawn(bulletObject.transform);
        if (null != spawnedObj)
        {
            spawnedObj.transform.position = transform.position;
            spawnedObj.transform.rotation = transform.rotation;

            MissileBullet missile = spawnedObj.GetComponent<MissileBullet>();
            if (null != missile)
            {
                missile.dir = transform.forward;
                missile.m_speed = bossSkill.BulletSpeed;
            }

            // 미사일 Prefab 자체에 DamageInfo가 붙어 있어서 bullet 객체에서 찾는다
            DamageInfo dmg = spawnedObj.GetComponent<DamageInfo>();
            if (null != dmg)
                dmg.damage = Damage;
        }
        RepeatCount++;
        // RepeatCount is compared with the multiplied count, so the spawner destroys itself after
        // the last bullet of the last angle.
        if (RepeatCount >= bulletCount)
        {
            Destroy(gameObject);
            return;
        }


        updateTime = nextShotTime;

        int leftSummonCountToShot = RepeatCount % summonCount;
        // The spawner turns only after every summonCount shots. Example: summonCount 2 fires two
        // bullets per angle before turning.
        if (leftSummonCountToShot == 0)
        {
            transform.Rotate(new Vector3(0, 1.0f, 0) * addAngle);
            shotAngle += addAngle;
        }
    }
}
