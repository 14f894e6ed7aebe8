/*
 * A beam bullet whose head moves forward along +z while a child quad stretches back toward the
 * firing point. Start builds the quad from a material copy, records shot_pos and runs Init; Update
 * then advances the head and resizes the quad.
 */
using UnityEngine;

public class BeamObject : BulletBase 
{
    public Material targetMaterial;

    GameObject plane;

    public float offset;
    public float speed = 1f;


	protected override void Start()
	{
        plane = ObjectHelper.CreateMesh("plane", new Material(targetMaterial));
        
        plane.transform.parent = gameObject.transform;
        plane.transform.localPosition = new Vector3(0f, 0f, -1f);
        plane.transform.localScale = new Vector3(1f, 1f, 1f);

		shot_pos = gameObject.transform.position;
		Init();
	}

	protected override void Update()
	{
		// The step is speed half-world-depths per second. Example: speed 1 with a world depth of
		// 1280 moves 640 units per second.
		Vector3 curpos = gameObject.transform.position + (Time.smoothDeltaTime * new Vector3(0f, 0f, speed * (Global.WorldBound.worldBound.size.z / 2f)));
		
        // Once the next position would pass the world depth, the head and quad stay where they
        // are.
        if (Global.WorldBound.worldBound.size.z < curpos.z)
		{
		}
		else
		{
            gameObject.transform.position = curpos;
            float dist = (curpos - shot_pos).magnitude;

            // The quad's centre sits half the travelled distance behind the head, and its z scale
            // follows that half-distance.
            plane.transform.localPosition = new Vector3(0f, 0f, -dist * 0.5f);
            plane.transform.localScale = new Vector3(1f, 1f, dist * 0.5f);
		}
	}

    /// <summary>
    /// Reports the beam as infinite to BulletBase users.
    /// </summary>
    public override bool IsInfinite
    {
        get
        {
            return true;
        }
    }
}
