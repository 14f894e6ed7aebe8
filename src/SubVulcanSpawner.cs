/*
 * Fires a fan of bullets. Init spreads bulletCount angles from startShotAngle to endShotAngle.
 * Each shot spawns the prefab chosen by subType, aims it along the spawner's forward and copies
 * speed, damage and charge rate onto it. The spawner turns about Y after every summonCount shots
 * and despawns itself after the last one.
 */
using UnityEngine;

public class SubVulcanSpawner : MonoBehaviour {
	public GameObject bulletObject1;
	public GameObject bulletObject2;
    
    private float nextShotTime;
	private float startAngle = 30.0f;
	private float addAngle = 5.0f;
	public float endShotAngle;

	public int bulletCount = 8;
	public float endShotTime;
	public bool inverse;
	
	public float startShotAngle = 30.0f;
	public float shotSpeed = 300.0f;
    private float updateTime;
	private float shotAngle;
	public int Damage;
	private string strBulletName;

	public float  BPChargeRate;
	public int summonCount = 1;
	private int totalShotCount;

	public SUB_TYPE subType;
	// Use this for initialization
	void Start () {
			OnSpawned ();
	}
	
	public void SetBullet(string bulletStr)
	{
		strBulletName = bulletStr;		
		
	}	
	
	void Init()
	{

			if (!inverse) {
					startAngle = startShotAngle;			
					// Steps are evenly spaced, e.g. 30 to 60 with 7 bullets gives 5 degrees, while
					// inverse starts at 330 and steps by -5. A bulletCount of 1 divides by zero
					// and gives an infinite or NaN step.
					addAngle = (endShotAngle - startAngle) / (bulletCount - 1);
			} else {
					startAngle = 360 - startShotAngle;
					addAngle = -(endShotAngle - startShotAngle) / (bulletCount - 1);
			}

			if (summonCount <= 0) {
					summonCount = 1;
			}

			totalShotCount = bulletCount;
			if (summonCount > 1) {
					totalShotCount = bulletCount * (summonCount);
			}

			// Shots share endShotTime evenly, e.g. 8 bullets with summonCount 3 make 24 shots
			// spaced 0.1 s apart over 2.4 s.
			nextShotTime = endShotTime / totalShotCount;
	}
	
	// Update is called once per frame
	void Update () {
		updateTime -= Time.deltaTime;
		if(updateTime <= 0)
		{
			Shot();
		}
					
	}
    

	int RepeatCount = 0;
    void OnSpawned()
    {
				Init();

				// A zero delay makes the first Update fire at once.
				updateTime = 0.0f;
				shotAngle = startAngle;
				RepeatCount = 0;
				transform.rotation = Quaternion.identity;
				transform.Rotate(new Vector3(0, 1, 0) * (startAngle));
    }

	public Transform CheckSubType()
	{
		if(subType == SUB_TYPE.Phantom)
		{
			return bulletObject1.transform;	
		}
		else if(subType == SUB_TYPE.Phantom2)
		{
			return bulletObject2.transform;	
		}
			
		
		Debug.LogWarning("incorrect Phantom SUB_TYPE ");
		return bulletObject1.transform;	
		
	}
    void Shot()
    {
			
		 Transform bulletTransform = CheckSubType();
		// Changes the sprite on the chosen prefab object itself before that object is spawned.
		tk2dSprite t = bulletTransform.gameObject.transform.FindChild("Sub_BeamBullet_fx").GetComponent<tk2dSprite>();
		if(t)
		{
			string bulletName = strBulletName;
			t.spriteId = t.GetSpriteIdByName(bulletName);
		}
			if (null == bulletTransform)
			{
					Destroy(gameObject);
					return;	
			}

			GameObject obj = Global.PrefabMgr.EnemySpawn(bulletTransform);

			if (null != obj)
			{ 
					obj.transform.position = transform.position;
					obj.transform.rotation = transform.rotation;
					
					MissileBullet missileBullet = obj.GetComponent <MissileBullet>();
					if (null != missileBullet)
					{

							missileBullet.dir = transform.forward;
							missileBullet.m_speed = shotSpeed;
					}
					
					DamageInfo di = obj.GetComponent<DamageInfo>();
					if (null != di)
					{
							di.damage = Damage;
							di.BPChargeRate = BPChargeRate;
					}
			}
		RepeatCount ++;
		if (RepeatCount >= totalShotCount)
        {
			
			Global.PrefabMgr.EnemyDespawn(gameObject);
            return;
        }
		
		updateTime = nextShotTime;
		
		// The angle advances only when RepeatCount is a multiple of summonCount, so each direction
		// gets summonCount bullets; e.g. with 2, the first two shots share 30 degrees.
		int addAngleNum = RepeatCount % summonCount;
		if(addAngleNum == 0)
		{
			transform.Rotate(new Vector3(0, 1, 0) * (addAngle));
			shotAngle += addAngle;
		}
		
    }

	
}
