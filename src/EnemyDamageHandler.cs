/*
 * Handles hit feedback and death for a regular enemy. OnDamaged spawns a hit particle chosen by
 * hitParticleType at a limited rate, restarts a flash value that Update writes to targetRenderers,
 * and raises the player's gauge. OnHitDestroy raises the gauge again and calls DestroyShip.
 * DestroyShip counts a kill, spawns a type-specific explosion, broadcasts rewards and plays one of
 * two sounds. Outside stream mode it also records sweep history and checks for a quick shot. It
 * then invokes OnEnemyDestroyed and despawns the object.
 */
using UnityEngine;

/// <summary>
/// 敵を倒した時の挙動を管理するクラス
/// </summary>
[AddComponentMenu("Game/Damage/EnemyDamageHandler")]
public class EnemyDamageHandler : MonoBehaviour
{

	/// <summary>
	/// ヒットパーティクルのタイプ
	/// </summary>
	public enum Hit_Particle_Type
	{
		/// <summary>
		/// The hit particle separates only Rider and Rocket; Mine, Crack and RocketRider share the
		/// rocket-rider particle. DestroyShip separates Mine and Crack for the explosion.
		/// </summary>
		Rider,			// ライダー
		RocketRider,	// ミサイルライダー
		Mine,			// 機雷
		Rocket,			// ミサイル
		Crack,			// クラック
	}

	/// <summary>
	/// 自身の持つRendererリスト
	/// ジェネレーターで生成した際、
	/// ここには必要なRendererが入らないのでInspector上で設定する。
	/// </summary>
	public Renderer[] targetRenderers;

	/// <summary>
	/// 最後に被弾してからの時間
	/// </summary>
	private float latestHitTime;

	/// <summary>
	/// ダメージを受けた段階で変更するシェーダーの時間
	/// </summary>
	private float damagedShaderTime;

	/// <summary>
	/// ヒットパーティクルのタイプ
	/// </summary>
	public Hit_Particle_Type hitParticleType;

    /// <summary>
    /// コンボ対象
    /// trueならコンボ対象
    /// </summary>
    public bool IsCombo = true;


	/// <summary>
	/// ヒットパーティクルプレハブを返す
	/// </summary>
	/// <value>The hit particle prefab.</value>
	private GameObject HitParticlePrefab
	{
		// For example, Mine falls through to the final branch and gets RocketRiderHitParticle.
		get
		{
			if (Hit_Particle_Type.Rider == hitParticleType)
			{
				return Global.PrefabMgr.preloader.RiderHitParticle;
			}
			else if (Hit_Particle_Type.Rocket == hitParticleType)
			{
				return Global.PrefabMgr.preloader.RocketMissileParticle;
			}
			else
			{
				return Global.PrefabMgr.preloader.RocketRiderHitParticle;
			}
		}
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () 
	{
        damagedShaderTime = 0f;
		// An empty inspector array is filled once with all child renderers. Unlike the boss part
		// handler, it is not refreshed later.
		if (targetRenderers.Length == 0)
		{
			targetRenderers = GetComponentsInChildren<Renderer>();
		}
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
		// 最後に被弾してからの時間
		latestHitTime = Mathf.Max(0f, latestHitTime - Time.smoothDeltaTime);

		// 被弾したときにパーツを点滅させるためにシェーダーを切り替えているので、
		// ここで補完する。
		if (0 < targetRenderers.Length)
		{
			foreach (Renderer renderers in targetRenderers)
			{
				// シェーダーパラメータのセット
				if (null != renderers)
				{
					renderers.material.SetFloat("_DamagedTime", damagedShaderTime);
				}
			}
		}
			
		// The flash decays at 20 times real time, so 0.6 reaches 0 after 0.03 seconds.
		damagedShaderTime = Mathf.Max(0f, damagedShaderTime - Time.smoothDeltaTime *20);
	}

	/// <summary>
	/// ダメージ時処理
	/// </summary>
	/// <param name="damageResult">DamageResult.</param>
	void OnDamaged(DamageInfo.DamageResult damageResult)
	{
		// ヒットパーティクルの生成
		if (null != HitParticlePrefab && latestHitTime <= 0f)
		{
			// The cooldown is 0.05 seconds here, half the boss part's, allowing up to about 20
			// particles per second.
			latestHitTime = 0.05f;
				

			Vector3 HitPosition = damageResult.hitPosition;

			GameObject fx = Global.PrefabMgr.ParticleSpawn(HitParticlePrefab.transform);
			if (null != fx )
			{
				fx.transform.position = Global.UtilFunction.GetHitPositionCheckLaserTypeBullet(damageResult, gameObject);
			}
		}
			

		// Restarts the flash on every hit, even while the particle is on cooldown.
		damagedShaderTime = 0.6f;
		
		// ダメージを与えた場合プレイヤーのゲージをすすめる
		GameObject target = GameObject.FindGameObjectWithTag("Player");
		if (null != target)
		{
			PlayerBombInfo playerBomb = target.GetComponent<PlayerBombInfo>();
			playerBomb.IncreaseBp(damageResult);
		}
		
		
	}
	
	/// <summary>
	/// 破壊時呼ばれる
	/// </summary>
	/// <param name="damageResult">DamageResult.</param>
	void OnHitDestroy(DamageInfo.DamageResult damageResult)
	{
		// The killing blow raises the gauge here as well, using the same damage result.
		GameObject target = GameObject.FindGameObjectWithTag("Player");
		if (null != target)
		{
			PlayerBombInfo playerBomb = target.GetComponent<PlayerBombInfo>();
			playerBomb.IncreaseBp(damageResult);
		}

		DestroyShip();
	}


	// //////////////////////
	// ローカルメソッド

	/// <summary>
	/// 破壊時呼ばれる
	/// </summary>
	protected void DestroyShip()
	{
		// Unity's overloaded null check returns early when this object has already been destroyed.
		if (null == gameObject)
		{
			return;
		}
		
        // Enemies with IsCombo false still explode and drop rewards but do not add to the kill
        // count.
        if (IsCombo)
        {
            // キルをプラス（リザルトで使用）
            Global.PlayerInfo.GameInfo.Kill++;
        }
        
        // まずはExplosionAnimationをスポーンして爆発
		Transform target = GetComponent<Transform>();
		// The default explosion, replaced below for Mine and Crack.
		GameObject fx = Global.PrefabMgr.preloader.EnemyDestructParticle;
		
		// タイプによってエフェクトを設定する
		if(Hit_Particle_Type.Mine == hitParticleType)
		{
			fx = Global.PrefabMgr.preloader.MineDestructionEffect;
		}
		else if(Hit_Particle_Type.Crack == hitParticleType)
		{
			fx = Global.PrefabMgr.preloader.CrackBulletDestroyParticle;
		}
		
		if (null != fx)
		{
			GameObject spawn = Global.PrefabMgr.ParticleSpawn(fx.transform);
			if (null != spawn)
			{
				spawn.transform.position = target.position;
				spawn.transform.rotation = target.rotation;
			}
		}
		
		// Rewards are broadcast only when an explosion prefab was found. They go to this object
		// and its children with its position, and a missing receiver is allowed.
		if(null != fx)
        {
            // モデルに付いている報酬を子達に伝播
            gameObject.BroadcastMessage("MakeRewards", target.position,
               SendMessageOptions.DontRequireReceiver);
        }
		
		// 爆発時のサウンドを鳴らす
		if (0 == Random.Range(0, 2))
		{
			QSoundMgr.Get.Play( "Sound/Sound/SlaveDamage_Obj", false );
		}
		else
		{
			QSoundMgr.Get.Play( "Sound/Sound/SlaveDamage2_Obj", false );
		}

        EnemyBaseBehavior component = gameObject.GetComponent<EnemyBaseBehavior>();
		// Stream mode, or a missing EnemyBaseBehavior, skips both the sweep history and the
		// quick-shot check.
		if( null != component && !Global.PlayerInfo.GameInfo.IsStreamMode)
		{
			///////////////////////////
			//// Quick排出の実装のために履歴に積む

			// スコア
			int score = gameObject.GetComponent<EnemyInfo>().EnemyAbility.Score;

			// ナンバー
			int spawnID = component.GetEnemySpawnID();

			// 最大出現数
			int maxcount = component.GetEnemyMaxCount();

			// 価値指標
			int originScore = gameObject.GetComponent<RewardInfo>().OriginScore;
			// Records spawn ID, maximum count, position, score and origin score in the sweep
			// manager's history.
			SpawnEnemyMgr.Get.SweepMgr.AddEnemySweepItem(spawnID, maxcount, component.transform.position, score,originScore);
		
			///////////////////////////
			// Quick処理
			
			// Quickを起動するか判定
			float riderQuickTime = component.GetQuickShotTime();
			float appearTime = component.GetAppearTime();	

			// Quickフラグがたったので出現させる
			if(0 != riderQuickTime)
			{
				// A quick time of 0 means no quick shot. Any other value is checked against the
				// enemy's appear time.
				SpawnEnemyMgr.Get.CheckQuickShot(riderQuickTime, appearTime);
			}
		}
        if (Global.PlayerInfo.GameInfo.OnEnemyDestroyed != null)
        {
            // Subscribers are called before the despawn, so they still receive the live object.
            Global.PlayerInfo.GameInfo.OnEnemyDestroyed(gameObject);
        }
		// Despawn comes last, after every effect, reward and callback that reads this object.
		Global.PrefabMgr.Despawn(gameObject);
	}

}
