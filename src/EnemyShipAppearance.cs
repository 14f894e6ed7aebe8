/*
 * Plays the appearance animation on the first child at the enemy's speed rate, then despawns the
 * enemy through the prefab manager once the scaled clip length has elapsed.
 */
using UnityEngine;

public class EnemyShipAppearance : MonoBehaviour
{
	public Transform shipPrefab;
	public AnimationClip animationClip;

	public GameObject child;

	public float leftAnimTime;

	public bool isPlaying;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (child) {
			isPlaying = child.GetComponent<Animation> ().isPlaying;
		}

		if (leftAnimTime <= 0.0f) {
			Global.PrefabMgr.EnemyDespawn (gameObject);
		} else {
			leftAnimTime -= Time.deltaTime;
		}
		
	}

	void AfterSpawned ()
	{
		Animation anim = transform.GetChild (0).GetComponent<Animation> ();
		if (anim) {
	
                EnemyInfo myInfo = GetComponent<EnemyInfo>();
                anim[animationClip.name].speed = myInfo.SpeedRate;
                // Clip length is divided by the speed rate, e.g. a 2 s clip at SpeedRate 2 lasts 1
                // s; a rate of 0 gives an infinite time.
                leftAnimTime = anim[animationClip.name].length/GetComponent<EnemyInfo>().SpeedRate;

                anim.Stop(animationClip.name);
                anim.Rewind(animationClip.name);
                anim.Play(animationClip.name, PlayMode.StopAll);
				
		} 
	
	}


}
