/*
 * Runs a pooled bomb explosion that lasts lifeTime seconds. Every tick seconds it refreshes its
 * damage from the current main ship plus its bomb and clears the InstantBombDamage record.
 * OnSpawned caches both components and resets both countdowns, and Update despawns the object once
 * the lifetime runs out.
 */
using UnityEngine;

public class PlayerBombExplosion : MonoBehaviour 
{
	public float lifeTime = 3.0f;
    public int tickDamage = 10;
	
	public float tick = 0.5f;
    public Vector3 offset = Vector3.zero;

    private float updateTickTime = 0.0f;
    private float updateLifeTime = 0.0f;
    private InstantBombDamage bombDamage;
    private DamageInfo damageInfo;
	
	void Start () 
	{
		FirstBombDamage();
	}

    void OnSpawned()
    {
        if ( null == damageInfo )
        {
            damageInfo = GetComponent<DamageInfo>();
        }

        if(null == bombDamage)
        {
            bombDamage = GetComponent<InstantBombDamage>();
        }

        updateLifeTime = lifeTime;
        updateTickTime = tick;

        // The offset is added on every spawn, so it shifts the object relative to wherever the
        // pooled object was just placed.
        transform.position = transform.position + offset;
    }

    void FirstBombDamage()
    {
        bombDamage.Clear();
    }

    void Update()
    {
        updateLifeTime -= Time.smoothDeltaTime;
        if (updateLifeTime < 0.0f)
        {
            Global.PrefabMgr.Despawn(gameObject);
            return;
        }
        // If either component is missing, the lifetime still counts down and the object despawns,
        // but no ticks run.
        if (null == bombDamage || null == damageInfo)
        {
            return;
        }
        

        // With the defaults of tick 0.5 and lifeTime 3.0, a refresh happens about every half
        // second until the object despawns just after 3 seconds.
        updateTickTime -= Time.smoothDeltaTime;
        if (updateTickTime < 0.0f)
        {
            damageInfo.damage = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BombTicDamage + Global.PlayerInfo.GameInfo.CurrentMainShip.Bomb.Detail.AddBombTickDamage;
            bombDamage.Clear();
            updateTickTime = tick;
            damageInfo.BPChargeRate = 0.0f;
        }
    }
}
