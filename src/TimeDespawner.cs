using UnityEngine;

/// <summary>
/// 풀오브젝트
/// 시간이 지나면 자동으로 Despawn 해준다..
/// </summary>
public class TimeDespawner : MonoBehaviour {

	private float updateTime;

	public float despawnTime = 5.0f;			//처리 시간.

	// Use this for initialization
	void Start () 
	{
		updateTime = despawnTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		updateTime -= Time.deltaTime;
		// The timer is set again before despawning, so an object reused from the pool
		// counts down the full time once more.
		if(updateTime <= 0)
		{
			updateTime = despawnTime;
			Global.PrefabMgr.Despawn(gameObject);
		}
	}
}
