/*
 * Returns an effect object to the pool through Global.PrefabMgr.EnemyDespawn once its particle
 * systems have stopped or a time limit has run out. Start derives the limit from the live particle
 * systems under this object, and OnSpawned restarts the clock each time the object is reused.
 */
using UnityEngine;


public class ParticleObject : MonoBehaviour 

{	

	public GameObject target = null;

	float maxLifeTime;
	float elaspedTime;

	// Use this for initialization
	void Start () 
	{
		ParticleSystem[] PSes = gameObject.GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem PS in PSes)
		{
			if(PS.IsAlive(true))
			{
				if(PS.duration > maxLifeTime)
				{
					maxLifeTime = PS.duration;
				}
			}
		}

		// The limit is one second past the longest live duration. For example, durations of 1.5
		// and 2.0 give a limit of 3.0 seconds.
		maxLifeTime = maxLifeTime + 1.0f;
	}

	void OnSpawned()
	{
		elaspedTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		GameObject TargetGameObject = this.gameObject;

		if (target != null)
		{
			TargetGameObject = target;
		}

		elaspedTime = elaspedTime + Time.deltaTime;

		// A live system keeps the object only while it is under the limit. Once the limit is
		// reached, it despawns whether or not systems are alive.
		if (maxLifeTime > elaspedTime)
		{
			ParticleSystem[] PSes = TargetGameObject.GetComponentsInChildren<ParticleSystem>();

			foreach(ParticleSystem PS in PSes)
			{
				if(PS.IsAlive(true))
				{
					return;
				}
			}
		}

		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}
}
