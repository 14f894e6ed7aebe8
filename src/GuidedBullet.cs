/*
 * Moves a bullet straight along +Z, then after a delay steers it on the X-Z plane toward the
 * nearest enemy ahead of it. It speeds up as it flies and removes itself after lifeTime, or when
 * it touches a collider that carries no friend tag. Update drives all of it: one timer first gates
 * the start of guidance, then paces repeated calls to SeekTarget, which picks a target through
 * GetEnemyBone. The heading is kept in currentAngle and turned at a fixed rate toward the target;
 * dir is rebuilt from it, and the same heading sets the transform's Y rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidedBullet : BulletBase {
	public float m_speed = 10.0f;
	public List<string> friendTags;
	public List<string> enemyTags;

	// A planeのTransform
	private Transform child_transform;

	[Header("近い敵を探す頻度")]
	public float newTargetFindTime = 0.1f;
	[Header("弾の生存時間")]
	public float lifeTime = 2.0f;
	[Header("誘導を開始する時間")]
	public float guidStartTime = 0.5f;
	[Header("弾が加速する速さ")]
	public float accelSpeed = 10.0f;
	[Header("角度の変化量")]
	public float changeAngle = 90.0f;

	// ロックオン対象
	private GameObject targetObject;
	// 敵探索したときの時間
	private float updateTime = 0.0f;
	// 弾の生存時間
	private float currentLifeTime = 0.0f;
	// 追尾開始したか
	private bool guid = false;
	// 現在の弾の向き（角度）
	private float currentAngle = 0.0f;

	protected override void Start () {
		// Faces the child plane along dir as inherited from BulletBase, before dir is overwritten
		// below; a missing child is skipped.
		child_transform = transform.FindChild ("SimplePlane");
		if (child_transform != null) {
			child_transform.localRotation = Quaternion.LookRotation (dir);
		}

		// 誘導を開始する時間が経過してたら
		if (guidStartTime <= 0.0f) {
			// 敵を探す
			SeekTarget ();
		}

		// Every bullet then starts heading along +Z, which matches currentAngle 0, and keeps that
		// heading until a target is found.
		dir = new Vector3 (0.0f, 0.0f, 1.0f);
	}

	// 角度を整える
	private float GetRealAngle(float angle) {
		float returnAngle = angle;
		// Wraps one turn only: 370 becomes 10 and -20 becomes 340, so inputs from -360 to 720 land
		// in 0..360, and 360 itself stays 360.
		if (returnAngle > 360.0f) {
			returnAngle -= 360.0f;
		} else if (returnAngle < 0.0f) {
			returnAngle += 360.0f;
		}
		return returnAngle;
	}

	protected override void Update () {
		// updateTime first measures the delay before guidance, then, once guid is set, the time
		// since the last search. Speed grows in the else branch, so it also grows during the
		// delay, skipping only the frame guidance starts.
		updateTime += Time.smoothDeltaTime;

		// 誘導開始時間を超え、まだ誘導をしていない時
		if (!guid && guidStartTime < updateTime) {
			// 時間をリセット
			updateTime = 0.0f;
			guid = true;
			// 敵を探す
			SeekTarget ();
		} else {
			// 新しい敵を探す時間間隔になったら
			if (guid && updateTime > newTargetFindTime) {
				// 敵を探す
				SeekTarget ();
				updateTime = 0.0f;
			}
			// 加速
			m_speed += accelSpeed * Time.smoothDeltaTime;
		}

		// ターゲットオブジェクトが存在するなら
		if (null != targetObject) {
			// 向きベクトルを求める
			dir = targetObject.transform.position - transform.position;
			// ターゲットの角度を求める
			float angle = StreamModePlane.GetAngle (
				new Vector2( dir.x ,
							 dir.z ));
			// Planeの角度とターゲット角度の差を求める
			float dif = GetRealAngle (currentAngle - angle);

			// dif becomes the signed shortest turn. With current 10 and target 350, 10-350=-340
			// wraps to 20, so the heading turns negative through 0. With current 350 and target
			// 10, 340 becomes -20, so it turns positive.
			if(dif > 180.0f) {
				dif = -(360.0f - dif);
			}

			// 左回転の方が早い
			if (dif > 0) {
				// Turns at a fixed changeAngle degrees per second, whatever the size of dif.
				currentAngle += -changeAngle * Time.deltaTime;
			}
			// 右回転の方が早い
			else {
				currentAngle += changeAngle * Time.deltaTime;
			}

			// Converts degrees to radians; Sin and Cos then map 0 degrees to +Z and 90 to +X, the
			// same sense as the Y rotation applied below.
			float nDegree = 0.0174532924f * currentAngle;

			// 向きベクトルを求め直す
			dir.x = Mathf.Sin (nDegree);
			dir.y = 0.0f;
			dir.z = Mathf.Cos (nDegree);
			dir.Normalize ();
		}

		// 角度を設定
		transform.rotation = Quaternion.identity;
		// Rotation is rebuilt from identity each frame, so the heading is absolute and is not
		// added to the previous rotation.
		transform.Rotate (new Vector3 (0.0f, 1.0f, 0.0f) * currentAngle);

		// 移動
		Vector3 pos = transform.position;
		// With no target, dir keeps its last value, so a bullet that loses its target flies
		// straight on.
		pos += dir * m_speed * Time.deltaTime;
		transform.position = pos;

		// 生存時間を経過していたら破棄する
		currentLifeTime += Time.deltaTime;
		if (currentLifeTime >= lifeTime) {
			Destroy (gameObject);
		}
	}

	#region EnemyBone

	/// <summary>
	/// 自身と子孫からEnemyBoneタグのオブジェクトを再帰的に探す
	/// </summary>
	public static GameObject GetEnemyBone(GameObject parentObject) {
		// Searches depth-first: an inactive object ends the search of its whole subtree, and the
		// first EnemyBone met in child order wins.
		if (!parentObject.active) {
			return null;
		}
		// 親タグがEnemyBoneなら 
		if (parentObject.tag == "EnemyBone") {
			return parentObject;
		}
		// 親オブジェクトのタグが異なるなら
		// 子のタグ確認へ
		for(int ii = 0; ii < parentObject.transform.childCount; ii++) {
			GameObject childObject = parentObject.transform.GetChild(ii).gameObject;

			// 子オブジェクトに対して再帰
			GameObject HPObject = GetEnemyBone(childObject);
			if(null != HPObject) {
				return HPObject;
			}
		}
       
		return null;
    } 

	#endregion

	/// <summary>
	/// 敵を探す
	/// </summary>
	private void SeekTarget() {
		// シーン中に存在している敵オブジェクトを取得
		GameObject[] enemyObjectArray = GameObject.FindGameObjectsWithTag ("Enemy");
		List<GameObject> enemyArray = new List<GameObject> ();

		// 敵をリストに追加していく
		foreach (GameObject obj in enemyObjectArray) {
			if (!obj.active) {
				continue;
			}
			// An enemy with no active EnemyBone inside it is aimed at directly.
			GameObject enemyObejct = GetEnemyBone (obj);
			if (null != enemyObejct) {
				enemyArray.Add (enemyObejct);
			} else {
				enemyArray.Add (obj);
			}
		}

		// Cleared first so the bullet stops steering when no enemy qualifies. The starting
		// distance of 2000 below also rules out enemies 2000 units or more away.
		targetObject = null;
		// 近い敵を探す
		if (enemyArray.Count > 0) {
			// 現在の距離
			float dist = 2000;
			// 全ての敵
			for (int i = 0; i < enemyArray.Count; i++) {
				// ターゲット候補
				GameObject targetCandidateObject = enemyArray [i];
				// 自分の後ろにいる敵は対象外
				if(targetCandidateObject.transform.position.z < transform.position.z) {
					// The test uses world z, not the bullet's heading, so only candidates at or
					// beyond the bullet's z count.
					continue;
				}
				// 距離を取得
	            float targetDist = (targetCandidateObject.transform.position - transform.position).magnitude;
				// 自分より近い
	            if (dist > targetDist) {
					// ターゲットを更新
	                targetObject = targetCandidateObject;
					// 距離を更新
	                dist = targetDist;
	            }
	        }
	    }
	}

	/// <summary>
	/// タグを比較して敵かどうか調べる
	/// </summary>
	private bool IsEnemy(GameObject target) {
		// Returns true only when target is active and matches every tag in enemyTags, so an empty
		// list accepts any active object.
		if (!target.active) {
			return false;
		}
		foreach (string tag in enemyTags) {
			if(!target.CompareTag(tag)) {
				return false;
			}
		}
		Debug.Log (target.name + target.tag);
		return true;
	}

	// 何かに衝突判定を起こしたら
	protected override void OnTriggerEnter(Collider other) {
		// あたったオブジェクトのタグを調べ
		// 味方ならすり抜ける
		foreach(string tag in friendTags) {
			// A friend tag lets the bullet pass through with no effect.
			if(other.gameObject.CompareTag(tag)) {
				return;
			}
		}
		// The hit effect is spawned at the bullet's position and destroyed half a second later;
		// the bullet is then passed to EnemyDespawn rather than Destroy.
		GameObject blink = Global.PrefabMgr
			.EnemySpawn(Global.PrefabMgr.preloader.RocketMissileParticle.transform);
		if(blink != null) {
			blink.transform.position = gameObject.transform.position;
		}
		Destroy(blink, 0.5f);

		// 弾を消す
		Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
