/*
 * Creates and removes game objects either through a SpawnPool or by plain instantiation, chosen by
 * the useObjectPool flag. Init looks up the scene objects named ObjectPool and preloader, so both
 * must exist when the manager is built or when its preloader is first read. Spawned objects are
 * activated before being returned. Despawn mirrors Spawn: pooled objects go back to the pool, and
 * other objects are notified and destroyed.
 */
using UnityEngine;

public class QPrefabMgr
{
    private SpawnPool prefabPool;
    private readonly bool useObjectPool;

    	
    public QPrefabMgr()
    {
        Init();    
	}
    
    private Preloader _preloader;
    public Preloader preloader
    {
        // 초기화 시 미리 초기화가 되지 않는다.?
        get 
        {
            // A missing preloader triggers Init again, which also looks up the pool again.
            if (null == _preloader) Init();
            return _preloader;
        }
        set { _preloader = value; }
    }

    public void Init()
    {
        // GameObject.Find returns null when the name is absent, and GetComponent then throws
        // NullReferenceException.
        prefabPool = GameObject.Find("ObjectPool").GetComponent<SpawnPool>();
        preloader = GameObject.Find("preloader").GetComponent<Preloader>(); 
    }

    public GameObject EnemySpawn(Transform t)
    {
        return Spawn(t);
    }

    public GameObject Spawn(Transform t)
    {
        Transform clone;
        try
        {
            if (useObjectPool)
            {
                clone = prefabPool.Spawn(t);
            }
            else
            {
                clone = ((GameObject)Object.Instantiate(t.gameObject)).transform;
                // Instantiated copies get an OnSpawned message sent to all their components and
                // children; objects with no receiver are allowed.
                clone.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (MissingReferenceException)
        {
            // If instantiation hits a destroyed prefab reference, the pool is used instead.
            clone = prefabPool.Spawn(t);
        }

        GameObject slave = clone.gameObject; 
        slave.active = true;
        return slave;
    }

    public GameObject Spawn(GameObject go, Vector3 pos, Quaternion rot)
    {
        Transform clone;
        try
        {
            if (useObjectPool)
            {
                clone = prefabPool.Spawn(go.transform, pos, rot);
            }
            else
            {
                clone = ((GameObject)Object.Instantiate(go)).transform;
                clone.position = pos;
                clone.rotation = rot;
                clone.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (MissingReferenceException)
        {
            // The pool fallback spawns at the prefab's own placement, so position and rotation are
            // set afterwards.
            clone = prefabPool.Spawn(go.transform);
            clone.position = pos;
            clone.rotation = rot;
        }

        GameObject slave = clone.gameObject;
        slave.active = true;
        return slave;
    }

    public GameObject ParticleSpawn(Transform t)
    {
        // Particles always come from the pool whatever useObjectPool says; a null result returns
        // null.
        Transform clone = prefabPool.Spawn(t);
        if (null == clone) return null;
        GameObject sl = clone.gameObject;
        if (sl == null)
        {
            return null;
        }

        sl.active = true;

        ParticleObject pt = sl.GetComponent<ParticleObject>();
        if (null == pt)
        {
            // In debug builds this warns when a child already carries a ParticleObject, but it
            // still adds one to the root.
            if (Debug.isDebugBuild &&
                sl.GetComponentInChildren<ParticleObject>() != null)
                Debug.LogWarning(string.Format("Particle:{0}, already has ParticleObject component", t.gameObject.name));
            sl.AddComponent<ParticleObject>();
        }
        return sl;

    }

    public GameObject ParticleSpawn(Transform t, Vector3 pos, Quaternion rot)
    {
        GameObject pObj = ParticleSpawn(t);
        // Position and rotation are set only when the spawn succeeded.
        if (pObj)
        {
            pObj.transform.position = pos;
            pObj.transform.rotation = rot;
        }
        return pObj;
    }

    public void EnemyDespawn(GameObject target)
    {
        Despawn(target);
    }

    public void Despawn(GameObject target)
    {
        if (target == null)
        {
            return;
        }

        // Objects tracked by the pool are deactivated and returned to it. Untracked objects are
        // destroyed only when pooling is off; otherwise they are left untouched.
        if (prefabPool.IsSpawned(target.transform))
        {
            // 초기화 후 despawn 시 애니메이션에 따라 mesh 보임 문제 해결
            Animation animation = target.GetComponent<Animation>();
            if (animation)
            {
                animation.Stop();
                animation.Rewind();
            }

            target.active = false;
            prefabPool.Despawn(target.transform);
        }
        else if (!useObjectPool)
        {
            // Sends OnDespawned first so components can clean up before Destroy removes the object
            // at the end of the frame.
            target.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            Object.Destroy(target);
        }
    }
}
