// Stand-in for PoolManager's SpawnPool: Spawn hands out a copy of a prefab (reusing one that was
// despawned, else instantiating a new one), parents it under the pool, activates it and sends it
// "OnSpawned"; Despawn sends "OnDespawned" and deactivates it for reuse; IsSpawned tells whether an
// instance is out of this pool now.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	readonly Dictionary<Transform, Transform> m_spawned = new Dictionary<Transform, Transform>();
	readonly Dictionary<Transform, List<Transform>> m_despawned = new Dictionary<Transform, List<Transform>>();

	public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		Transform inst = null;
		List<Transform> free;
		if (m_despawned.TryGetValue(prefab, out free))
		{
			free.RemoveAll(t => t == null);
			if (free.Count > 0) { inst = free[0]; free.RemoveAt(0); }
		}
		if (inst == null) inst = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
		else { inst.position = pos; inst.rotation = rot; }
		m_spawned[inst] = prefab;
		inst.parent = transform;
		inst.gameObject.SetActive(true);
		inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return inst;
	}

	public void Despawn(Transform instance)
	{
		Transform prefab;
		if (instance == null || !m_spawned.TryGetValue(instance, out prefab))
		{
			Debug.LogError(string.Format("SpawnPool {0}: {1} is not a spawned instance of this pool.", name, instance));
			return;
		}
		m_spawned.Remove(instance);
		List<Transform> free;
		if (!m_despawned.TryGetValue(prefab, out free)) m_despawned[prefab] = free = new List<Transform>();
		free.Add(instance);
		instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		instance.gameObject.SetActive(false);
	}

	public bool IsSpawned(Transform instance) { return instance != null && m_spawned.ContainsKey(instance); }
}
