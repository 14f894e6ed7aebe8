/*
 * Applies a bomb to everything inside one area. Clear damages Enemy-tagged objects and then clears
 * EnemyBullet-tagged ones, dropping a Core item where each cleared bullet was. Both passes use
 * CheckPosition, which tests each object against an area chosen by patern. The area is a circle
 * around this object, or a round-ended strip or a box reaching height along +z. Each test widens
 * the area by the object's sphere collider radius.
 */
using UnityEngine;

public class InstantBombDamage : MonoBehaviour {
	// ダメージコンポーネント
	private DamageInfo damageInfo;
	// 即死ボムの判定パターン
	public SplashDamageCheckPatern patern;
	// 範囲
	public float radius = 260f;	// サークル、カプセルの半径、ボックスの横幅
	public float height = 1024f;	// カプセル、ボックスの奥行き
	
	// Use this for initialization
	void Start () {
		if (damageInfo == null) {
			damageInfo = GetComponent<DamageInfo>();
		}
	}

	/// <summary>
	///範囲内の敵にダメージを与え、敵弾を消し去る。
	/// </summary>
	public void Clear() {
		ClearEnemy();
		ClearBullet();
	}

	/// <summary>
	/// 範囲内の敵に対して爆弾のダメージを与える。
	/// </summary>
	private void ClearEnemy() {
		if (damageInfo == null) {
			damageInfo = GetComponent<DamageInfo>();
		}
		// 対象のタグを持つオブジェクト検索
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

		// 座標による当たり判定
		int damage = 0;
		damage = damageInfo.damage;
		// The stored damage is scaled by fHurtRatio for this blast and restored afterwards, so
		// repeated bombs do not compound it. Damage 100 with ratio 1.5 hits for 150, and that
		// scaled value also goes to the boss HP bar.
		damageInfo.damage = (int)(damageInfo.damage * Global.PlayerInfo.fHurtRatio);
		foreach (GameObject go in enemys) {
			// 範囲外の敵は対象外
			if (!CheckPosition(go)) {
				continue;
			}
			// 敵が持つダメージ処理コンポ取得
			DamageInfo info = go.GetComponent<DamageInfo>();
			// Enemies without a DamageInfo on the tagged object itself are skipped, even when in
			// range.
			if (info == null) {
				continue;
			}
			// 敵にダメージを与える
			info.OnDamage(damageInfo, go.transform.position);
			Global.UtilFunction.ReceiveDamageBossHPBar(damageInfo.damage, go);
		}
		damageInfo.damage = damage;
	}
	
	/// <summary>
	/// ボムを打ったときの範囲内の弾を消す
	/// </summary>
	public void ClearBullet() {
		// 対象のタグを持つオブジェクト検索
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
		
		// 座標による当たり判定
		foreach (GameObject go in bullets) {
			// 範囲内に存在する弾じゃないと対象外
			if (!CheckPosition(go)) {
				continue;
			}

			// The Core item is dropped at the bullet's position before the bullet handles
			// OnClearBullet.
			DropScoreItem ( go.transform.position );

			// 処理を同じにする
			go.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
		}
	}


	// 核弾発動処理で、消した敵弾の位置にコアアイテムをドロップさせます。
	private void DropScoreItem( Vector3 bulletPos ) {
		INGAME_ITEM_ID nID = INGAME_ITEM_ID.Core;
		//ここで核弾道命中時のドロップ制御
		RewardInfo.CreateItem( bulletPos ,  nID );
	}
	
	/// <summary>
	/// 座標による当たり判定の分岐
	/// </summary>
	/// <returns><c>true</c>：dstは範囲内にいる、<c>false</c>：dstは範囲内にいない。</returns>
	/// <param name="dst">判定を取りたいゲームオブジェクト</param>
	private bool CheckPosition(GameObject dst) {
		if (null == dst) {
			return false;
		}
		// パターンによって判定法分岐
		switch (patern) {
		// サークル
		case SplashDamageCheckPatern.Circle:
			return CheckCirlce(dst);
		// カプセル
		case SplashDamageCheckPatern.Capsule:
			return CheckCapsule(dst);
		// ボックス
		case SplashDamageCheckPatern.Box:
			return CheckBox(dst);
		}
		// dst を判別できないので、false返して範囲内にいる扱いにしない
		return false;
	}

	/// <summary>
	/// パターンがサークルの時の当たり判定
	/// </summary>
	private bool CheckCirlce(GameObject dst) {
		SphereCollider sc = dst.GetComponentInChildren<SphereCollider>();
		float rad = 0f;
		if (null != sc) {
			rad = sc.radius;
		}
		// 半径と自身との距離の比較
		if ( (dst.transform.position - transform.position).magnitude - rad > radius) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// パターンがカプセルの時の当たり判定
	/// </summary>
	private bool CheckCapsule(GameObject dst) {
		SphereCollider sc = dst.GetComponentInChildren<SphereCollider>();
		float rad = radius;
		if (null != sc) {
			rad += sc.radius;
		}

		// ボムの座標
		Vector3 pos1 = transform.position;
		// ボムの直線
		Vector3 pos2 = pos1;
		pos2.z += height;
		// 相手の座標
		Vector3 pos3 = dst.transform.position;

		// ボムの座標を基準とした相手の座標の位置（線分上の最近点から）
		Vector3 seg = pos2 - pos1;
		// t is the target's projection onto the segment, clamped to 0..1, so the nearest point
		// lies on the segment. With height 0 the segment is a point and t is 0.
		float t = (seg.sqrMagnitude > 0f) ? Mathf.Clamp01(Vector3.Dot(pos3 - pos1, seg) / seg.sqrMagnitude) : 0f;
		Vector3 vec = pos3 - (pos1 + seg * t);

		// ボムの線分から相手までの距離を上方向を除いて比較
		if (Vector3.Cross(Vector3.up, vec).magnitude > rad) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// パターンがボックスの時の当たり判定
	/// </summary>
	private bool CheckBox(GameObject dst) {
		SphereCollider sc = dst.GetComponentInChildren<SphereCollider>();
		float rad = radius;
		if (null != sc) {
			rad += sc.radius;
		}

		// X座標比較
		if (dst.transform.position.x < transform.position.x - rad) {
			return false;
		}
		// X座標比較
		if (dst.transform.position.x > transform.position.x + rad) {
			return false;
		}
		// Z座標比較
		if (dst.transform.position.z < transform.position.z - rad) {
			return false;
		}
		// Z座標比較
		if (dst.transform.position.z > transform.position.z + height + rad) {
			return false;
		}
		
		return true;
	}
}
