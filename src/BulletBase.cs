/*
 * Base for pooled bullets: Init copies the world bounds and widens them by 40 units on x and z,
 * and each frame Update hands the object back to the prefab manager once its position leaves that
 * box. The trigger hooks are empty virtuals for subclasses to fill.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    Bounds m_BulletBounds;
    public Vector3 shot_pos;
    public Vector3 dir;

    virtual public bool IsInfinite
    {
        get { return false; }
    }

    protected virtual void Start()
    {

    }

    public void Init()
    {
        m_BulletBounds = Global.WorldBound.GetBound();

        // Only x and z are padded, e.g. a max x of 500 becomes 540, while y keeps the world
        // bound's height.
        m_BulletBounds.max = new Vector3(m_BulletBounds.max.x + 40f, m_BulletBounds.max.y, m_BulletBounds.max.z + 40f);
        m_BulletBounds.min = new Vector3(m_BulletBounds.min.x - 40f, m_BulletBounds.min.y, m_BulletBounds.min.z - 40f);
    }

	// Update is called once per frame
	protected virtual void Update () {
        if(Global.UtilFunction.OutOfBound(m_BulletBounds, transform.position))
        {
            Global.PrefabMgr.Despawn(this.gameObject);
        }
	}

    protected virtual void OnTriggerEnter(Collider other)
    {
    }

    protected virtual void OnTriggerStay(Collider other)
    {
    }

    protected virtual void OnTriggerLeave(Collider other)
    {
    }

    protected virtual void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(this.gameObject);
    }
}
