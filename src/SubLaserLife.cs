/*
 * Times a beam by swapping its parent's tag. The parent stays Untagged except on the single frame
 * after beamTime elapses, when its saved tag is restored. Once tickTime passes life, the tag is
 * restored, state is reset and the parent is despawned through EnemyDespawn.
 */
using UnityEngine;

[AddComponentMenu("Game/Player/SubLaserLife")]
public class SubLaserLife : MonoBehaviour
{
	public float beamTime = 0.05f;
	public float life = 1f;
	
	float tickTime ;
	
	string myTag;
	bool hitDamage;

	void Start ()
	{
		Awake();
	}

	void Awake ()
	{
		tickTime = 0.0f;
		hitDamage = false;
		myTag = transform.parent.gameObject.tag;
	}

	void Update ()
	{
		// After hitDamage is set, every later frame falls to the else branch, so the own tag lasts
		// one frame.
		if (beamTime < tickTime && !hitDamage) {
			hitDamage = true;
			transform.parent.gameObject.tag = myTag;
		} else {
			transform.parent.gameObject.tag = "Untagged";
		}
		
		if (life < tickTime) {
			transform.parent.gameObject.tag = myTag;

			tickTime = 0.0f;
			hitDamage = false;
			Global.PrefabMgr.EnemyDespawn(gameObject.transform.parent.gameObject);
		}
		else {
			tickTime += Time.smoothDeltaTime;
		}
	}
}
