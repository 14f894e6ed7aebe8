using UnityEngine;

/// <summary>
/// Spins the assigned boss around its y axis at one turn per second.
/// </summary>
public class BossRotation : MonoBehaviour {
	private GameObject boss_object;

    public void set_roation_boss(GameObject boss)
	{
		boss_object = boss;
	}
	
	// Use this for initialization
	void Start () 
	{

	}

    // Update is called once per frame
	void Update () 
	{
		// Unity object truthiness, so a destroyed boss stops the rotation.
		if(boss_object)
		{
			boss_object.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f), 360.0f * Time.smoothDeltaTime);
		}
	}
}
