using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool keyed by prefab name. Entries and Pool share one index per prefab, and only the first
/// createdCount slots are used.
/// </summary>
public class ObjectPool {
    public class ObjectPoolEntry
    {
        public GameObject Prefab;
        public int Count;
    }

    public class ObjectContainer
    {
        public GameObject gameObject;
        public ParticleSystem particleSystem;
    }

    int createdCount = 0;

    // 총 obj.pool[생성된수][실체사이즈] *생성수  이다. 그러니 최대 예쌍 실체 숫자보다 크게 선언하자

    public int entrySize = 300;

    public ObjectPoolEntry[] Entries;

    [HideInInspector]
    public List<ObjectContainer>[] Pool;

    public ObjectPool()
    {    
        Start();
    }

    // Preload all the prefabs
    public void Start() {
        Pool = new List<ObjectContainer>[entrySize];
        Entries = new ObjectPoolEntry[entrySize];

        for (int i = 0; i < entrySize; i++) {
            Pool[i] = new List<ObjectContainer>();

            Entries[i] = new ObjectPoolEntry();

        }
    }

    // We don't have Dictionaries so we iterate through the values to find the game object
    public GameObject GetRecycleObject(GameObject obj) {
      
        // Find the object pool of the object
        for (int i = 0; i < createdCount; i++) {
            ObjectPoolEntry value = Entries[i];

            // Matching is by name, so two prefabs with the same name share one pool.
            if (value.Prefab.name == obj.name) {

                // Check if it can be recycled
                for (int k = 0; k < Pool[i].Count; k++) {
                    var container = Pool[i][k];
                    var particle = container.particleSystem;
                    // Only objects with a particle system that is no longer alive are reused
                    if (particle == null || particle.IsAlive()) {
                        continue;
                    }
                    particle.Play();
                    return container.gameObject;
                }
                // Names are unique among entries, so the search stops at the first match even when
                // nothing in it is free.
                break;
            }
        }

        return null;
    }

    public bool IsPooledObject(GameObject obj)
    {
        // Find the object pool of the object
        for (int i = 0; i < createdCount; i++)
        {
            ObjectPoolEntry value = Entries[i];

            if (value.Prefab.name == obj.name)
            {
                return true;
            }
        }

        return false;
    }

    int GetEntryIndex(GameObject obj) {
        for (int i = 0; i < createdCount; i++) {
            ObjectPoolEntry value = Entries[i];

            if (value.Prefab.name == obj.name) {
                return i;
            }
        }
        return -1;
    }

    // This will be called when a new object is spawned for the first time,
    // and adds to the list of the number of spawnable objects
	
	//pool객체를 엔트리 배열에 In
    void PoolEntry(GameObject obj) {
		
		Entries[createdCount].Prefab = obj;
        createdCount++;
       
    }

    // Create the object in the pool
    GameObject PoolObject(GameObject obj) {

        // not found the entry.. Error cases..
        int entryIndex = GetEntryIndex(obj);
        if (entryIndex == -1) {

            Debug.Log("pool wrongObject");
            
            return null;
        }

        // Create the object, and add it to the pool
        GameObject go = (GameObject)Object.Instantiate(obj);
		

		
        var container = new ObjectContainer() { gameObject = go };
        container.particleSystem = go.GetComponent<ParticleSystem>();
        // Item_Take_Fx has no ParticleSystem at its root, so its liveness is tracked on the
        // Coin_Take child.
        if(container.particleSystem == null && obj.name == "Item_Take_Fx" && null != go.transform.FindChild("Coin_Take") )
        {
            GameObject childGo = go.transform.FindChild("Coin_Take").gameObject;
            container.particleSystem = childGo.GetComponent<ParticleSystem>();
        }

      Pool[entryIndex].Insert(Pool[entryIndex].Count, container);
      Entries[entryIndex].Count = Pool[entryIndex].Count;

      return go;
    }

    // An inspector accessible function to instantiate an object at a given location
    public GameObject GetObject(GameObject obj, Vector3 position, Quaternion rotation) {
        
      // PoolObject can return null for an unknown entry, and this code does not check for it.
      var go = GetObject(obj);
      go.transform.position = position;
      go.transform.rotation = rotation;
      return go;
    }
    // Returns the Next free object in the pool, or spawns a new one.

    public GameObject GetObject(GameObject obj) {

        // The first request for a prefab only registers it, then falls through to make a new
        // instance.
        GameObject retObj = null;

         // 해당 오브젝트 객체가 풀안에있는지 확인
        // If the pool doesn't exist yet, create a entry and a pool
        if (!IsPooledObject(obj)) {

            
            // Create the entry
            PoolEntry(obj);
        }
        else
        {
            retObj = GetRecycleObject(obj);
        }

    

        // We have an object, return it
        if (retObj != null) {

            return retObj;
        }

        // Found nothing, just return a new copy of the object
        return PoolObject(obj);
    }

    /// <summary>
    /// Registers an existing instance for reuse. Count in the entry is not updated here, unlike
    /// PoolObject.
    /// </summary>
    public void AddObject(GameObject obj) {

        // If the pool doesn't exist yet, create a entry and a pool
        if (!IsPooledObject(obj)) {

            // Create the entry
            PoolEntry(obj);
        }

        int entryIndex = GetEntryIndex(obj);
        if (entryIndex == -1) { return; }

        var container = new ObjectContainer() { gameObject = obj };
        container.particleSystem = obj.GetComponent<ParticleSystem>();
        Pool[entryIndex].Add(container);
    }
}
