/*
 * Spawns laser enemies at child transforms named Spawn1, Spawn2 and so on, taking ports in random
 * order. Start collects ports until a number is missing. Each spawn call reshuffles an index list
 * and takes ports from its front, so enemies from one SpawnEnemies call never share a port. Each
 * enemy that carries LaserShooterBehavior gets the given damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserSpawner : MonoBehaviour 
{
	public GameObject laserEnemy;

	private List<Transform> spawnPorts;
	private List<int> spawnPortIndex = new List<int>();

	// Use this for initialization
	void Start () 
	{
		spawnPorts = new List<Transform>();
		int i = 1;
		while( true)
		{
			// Numbering stops at the first gap: with Spawn1, Spawn2 and Spawn4, only two ports are
			// found.
			Transform port = transform.FindChild(string.Format("Spawn{0}",i++));
			if( port == null)
				break;

			spawnPorts.Add(port);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void fillSpawningQueue()
	{
		spawnPortIndex.Clear();
		for( int i=0; i<spawnPorts.Count; i++)
			spawnPortIndex.Add(i);

		// As many random swaps as there are ports reorder the indices; a swap of an index with
		// itself changes nothing.
		for( int i=0; i<spawnPortIndex.Count; i++)
		{
			int dstIndex = Random.Range(0, spawnPortIndex.Count);
			int srcIndex = Random.Range(0, spawnPortIndex.Count);
			int temp = spawnPortIndex[srcIndex];
			spawnPortIndex[srcIndex] = spawnPortIndex[dstIndex];
			spawnPortIndex[dstIndex] = temp;
		}
	}

	void SpawnEnemy(int damage)
	{
		fillSpawningQueue();
		int portIndex = spawnPortIndex[0];
		spawnPortIndex.RemoveAt(0);
		
		Transform spwanPort = spawnPorts[ portIndex ];
		GameObject enemy = Global.PrefabMgr.EnemySpawn(laserEnemy.transform);
		enemy.transform.position = spwanPort.position;
 	
		LaserShooterBehavior behavior = enemy.GetComponent<LaserShooterBehavior>();
		if( behavior)
			behavior.damage = damage;
	}

	public void SpawnEnemies(int SpawCount, int damage)
	{
		fillSpawningQueue();
		// SpawCount must not exceed the number of ports, since each spawn removes one index from
		// the queue.
		for(int i = 0; i <SpawCount ; i++)
		{
			int portIndex = spawnPortIndex[0];
			spawnPortIndex.RemoveAt(0);
			
			Transform spwanPort = spawnPorts[ portIndex ];
			GameObject enemy = Global.PrefabMgr.EnemySpawn(laserEnemy.transform);
			enemy.transform.position = spwanPort.position;
			
			LaserShooterBehavior behavior = enemy.GetComponent<LaserShooterBehavior>();
			if( behavior)
				behavior.damage = damage;
		}
	}
}
