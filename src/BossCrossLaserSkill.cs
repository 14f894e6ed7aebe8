/*
 * Fires two angled lasers from one boss part in a fixed timed sequence. Init records the skill and
 * which side the part is on. Start turns the part toward 30 degrees, negative on the left, over
 * two seconds while charge effects play. ShotLaser then spawns the lasers with their colliders on,
 * DisableCollider turns the colliders off two seconds later, and EndSkill removes the object one
 * second after that. OnDestroy cancels pending calls and despawns the lasers and the charge
 * effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossCrossLaserSkill : MonoBehaviour 
{
	public GameObject m_LaserBullet;
    public GameObject m_ChargeEffect;

	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	/// <summary>
	/// Defaults to false, so a part without BossPartBehavior is handled as the right side.
	/// </summary>
	private bool m_bLeft;

    /// <summary>
    /// Holds the lasers spawned by ShotLaser; with two slots, PointCount / 2 must not exceed 2.
    /// </summary>
    private GameObject[] m_CloneBullet = new GameObject[2];
    private List<GameObject> effect_list = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
		// Init has to run before the first frame; otherwise the skill removes itself.
		if(null == m_BossSkill || null == m_ParentObj)
		{
			Destroy(gameObject);
			return;
		}
		
		PrepareLaser();
	}

	public void Init(int SkillID, GameObject parentObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;

		BossPartBehavior tBossPartInfo = m_ParentObj.GetComponent<BossPartBehavior>();
		if (null != tBossPartInfo)
		{
			m_bLeft = tBossPartInfo.IsLeft;
		}
	}

	private void PrepareLaser()
	{
		float fAngle = -30.0f;
		if (false == m_bLeft)
		{
			fAngle = 30.0f;
		}

		// Left parts turn to -30 degrees around z and right parts to 30; the two-second tween
		// matches the delay before ShotLaser.
		iTween.RotateTo(m_ParentObj, new Vector3(-90.0f, 0.0f, fAngle), 2.0f);

        int ParticleStart = 0;
        // Each side uses half of the points: with ShotPoint 1 and PointCount 4, the left part uses
        // ShotPos1 and ShotPos2 and the right part uses ShotPos3 and ShotPos4. ShotLaser picks the
        // same half.
        int ParticleCount = m_BossSkill.PointCount / 2;
        if (m_bLeft)
        {
            ParticleStart = m_BossSkill.ShotPoint;
        }
        else
        {
            ParticleStart = m_BossSkill.ShotPoint + ParticleCount;
        }

        for (int i = ParticleStart; i < ParticleStart + ParticleCount; i++)
        {
            string tTarget = "ShotPos" + i.ToString();

            GameObject tPos = Global.UtilFunction.GetChild(m_ParentObj, tTarget);
            if (null != tPos)
            {
                GameObject tFlash = Global.PrefabMgr.Spawn(m_ChargeEffect, tPos.transform.position, Quaternion.identity);
                tFlash.transform.parent = tPos.transform;
                effect_list.Add(tFlash);
            }
        }

		Invoke("ShotLaser", 2.0f);
	}

	private void ShotLaser()
	{
		int StartIndex = 0;
		int LaserCount = m_BossSkill.PointCount / 2;

		float fAngle = -30.0f;
		if (m_bLeft)
		{
			StartIndex = m_BossSkill.ShotPoint;
		}
		else
		{
			StartIndex = m_BossSkill.ShotPoint + LaserCount;
			fAngle = 30.0f;
		}

		for (int i = 0, j = StartIndex; j < StartIndex + LaserCount; i++, j++)
		{
			string tTarget = "ShotPos" + j.ToString();

			GameObject tPos = Global.UtilFunction.GetChild(m_ParentObj, tTarget);
			if (null != tPos)
			{
				m_CloneBullet[i] = Global.PrefabMgr.Spawn(m_LaserBullet.transform);

				// The laser sits at y 0 under its shot point, so it follows the part, and it is
				// yawed by the same angle the part turned to.
				m_CloneBullet[i].transform.position = new Vector3(tPos.transform.position.x, 0, tPos.transform.position.z);
				m_CloneBullet[i].transform.parent = tPos.transform;

				m_CloneBullet[i].transform.Rotate(new Vector3(0,1,0) * fAngle);
				CapsuleCollider tCollider = m_CloneBullet[i].GetComponent<CapsuleCollider>();
				if(null != tCollider)
				{
                    tCollider.enabled = true;
				}

				DamageInfo tDamageInfo = m_CloneBullet[i].GetComponent<DamageInfo>();
				if(null != tDamageInfo)
				{
					tDamageInfo.damage = m_BossSkill.Damage;
				}
			}
		}

		// Damage can only land during the two seconds the colliders stay enabled.
		Invoke("DisableCollider", 2.0f);
	}

    void DisableCollider()
    {
        for (int i = 0; i < 2; i++)
        {
            if (null != m_CloneBullet[i])
            {
                CapsuleCollider tCollider = m_CloneBullet[i].GetComponent<CapsuleCollider>();
                if(null != tCollider)
                {
                    tCollider.enabled = false;
                }
            }
        }

        Invoke("EndSkill", 1.0f);
    }

	void EndSkill()
	{
		Destroy(gameObject);
	}
	
	void Update () 
	{
	}

    private void OnDestroy()
    {
        CancelInvoke();

        for (int i = 0; i < 2; i++)
        {
            Global.PrefabMgr.Despawn(m_CloneBullet[i]);
        }

        foreach (var tFlashObj in effect_list)
        {
            if (null != tFlashObj)
            {
                Global.PrefabMgr.Despawn(tFlashObj);
            }
        }
    }
}
