/*
 * Mine bullet that moves along dir (set to -z at Start) at m_speed per second. It destroys itself
 * once explosion_time passes or z drops below -80, and its OnDestroy then bursts it into three
 * bullets plus an effect.
 */
using UnityEngine;

public class SpreadMineBullet : BulletBase {

	public GameObject explosion_bullet;
	public GameObject destroy_effect;
	
	float elasped_time;

	public float	m_speed = 10;           //총알 속도.
	public float    explosion_time = 1;    //폭발하는 시간.
	
	// Use this for initialization
	protected override void Start () {
		elasped_time = 0;
		dir = new Vector3(0, 0, -1);
	}
	
	// Update is called once per frame
	protected override void Update () {
		Vector3 pos = this.transform.position;
	
		pos += dir * m_speed * Time.smoothDeltaTime;
	
		base.gameObject.transform.position = pos;
	
		//폭발하는 시간 초과시
		elasped_time += Time.smoothDeltaTime;
		// With explosion_time 1 and m_speed 10, the mine travels about 10 units before bursting.
		if(elasped_time >= explosion_time || pos.z < -80)
		{
			Destroy (this.gameObject);
		}
	}
	
	void Explosion()
	{
		//초기화.
		float nStartAngle = Random.Range(-360f, 360f);
		// Three bullets 120 degrees apart cover the full 360 degrees evenly from a random start
		// angle.
		float  dcAddAngle = 120;
		DamageInfo damage_info = gameObject.GetComponent<DamageInfo>();
		//풀에서 꺼내올 총알
		if(null != damage_info)
		{
			// The burst happens only when the mine has its own DamageInfo, which supplies the
			// fragments' damage.
			for(int j = 0; j < 3; ++j)
			{
				GameObject go = Global.PrefabMgr.EnemySpawn(explosion_bullet.transform);
				if(null != go)
				{
					go.transform.position = gameObject.transform.position;		
					go.transform.Rotate(new Vector3(0.0f , 1.0f , 0.0f) * (nStartAngle + (j * dcAddAngle)));

					//속도 지정
					MissileBullet bullet = go.GetComponent<MissileBullet>();
					if(null != bullet)
					{
						// Fragments fly along their rotated forward direction at twice the mine's
						// speed.
						bullet.dir = go.transform.forward;
						bullet.m_speed = m_speed * 2;
					}
					
					//총알 데미지 지정
					DamageInfo bulletDamageInfo = go.GetComponent<DamageInfo>();
					if(null != bulletDamageInfo)
					{
						bulletDamageInfo.damage = damage_info.damage;
					}
				}
			}
			
			//폭발 이펙트
			GameObject goEffect = Global.PrefabMgr.Spawn(destroy_effect.transform);
			if(null != goEffect)
			{
				goEffect.transform.position = gameObject.transform.position;
			}
		}
	}

	/// <summary>
	/// Unity calls OnDestroy on any destruction, so the burst happens however the mine is removed.
	/// </summary>
	void OnDestroy()
	{
		//삭제 됐을 땐 폭발
		Explosion();
	}
}
