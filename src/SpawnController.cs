/*
 * Runs a coroutine that spawns from child ports Spawn1 to Spawn5 in shuffled batches, shortening
 * the wait after each spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour
{
	private List<int> spawnPorts = new List<int>();

	public float spawnInterval = 3f;
	public float increseShipInterval = -0.05f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator StartSpawn()
	{
		yield return new WaitForSeconds(2.5f);

		// After a 2.5 second delay the loop never ends. Ports are refilled once all five are used,
		// each DoSpawn takes one, and the interval drops by 0.05 to a floor of 0.1, so from 3
		// seconds it reaches 0.1 after 58 spawns.
		while(true)
		{
		if( spawnPorts.Count == 0)
		{
			spawnPorts.Add(1);
			spawnPorts.Add(2);
			spawnPorts.Add(3);
			spawnPorts.Add(4);
			spawnPorts.Add(5);
			
			for(int i = 0 ; i < 5 ; i ++)
			{
				int dstIndex = Random.Range(0,4);
				int srcIndex = Random.Range(0,4);
				int temp = spawnPorts[srcIndex];
				spawnPorts[srcIndex] = spawnPorts[dstIndex];
				spawnPorts[dstIndex] = temp;
			}
		}
	
		DoSpawn();
		yield return new WaitForSeconds(spawnInterval);
		
		spawnInterval = Mathf.Max(spawnInterval + increseShipInterval, 0.1f);
		}
	}

	void DoSpawn()
	{
		int portIndex = spawnPorts[0];
		spawnPorts.RemoveAt(0);

		Transform spwanPort = transform.FindChild(string.Format("Spawn{0}",portIndex));
		BossSpawner spawn = spwanPort.gameObject.GetComponent<BossSpawner>();
		// The chosen port's BossSpawner is told to spawn by message name.
		spawn.SendMessage("____DoSpawn");
	}
}
