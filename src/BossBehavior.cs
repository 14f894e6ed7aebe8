/*
 * Moves a boss object with iTween from a spawn point to an appear point and back. Both points are
 * child transforms found by name under the parent or, without a parent, under the scene object
 * named BossSpawner. Prepare places the boss and calls FirstMove, Update tweens it while in
 * APPEAR, OnAppeared sets PLAY, and DisappearSelf returns it before DespawnSelf removes it.
 */
using UnityEngine;
using System.Collections;

public class BossBehavior : MonoBehaviour
{
    /** 登場状態 */
    public enum BOSS_STATE
    {
        APPEAR = 0,
        PLAY,
        DISAPPEAR,
    }
    /** 状態 */
    BOSS_STATE bossState;
    /// <summary>
    /// Looked up again on every access; without a parent, an object named BossSpawner must exist,
    /// or reading its transform throws.
    /// </summary>
    Transform SpawnPosition
    {
        get
        {
            Transform Result = null;
            if (transform.parent)
            {
                Result = transform.parent.FindChild("Spawn Position");
            }
            else
            {
                Result = GameObject.Find("BossSpawner").transform.FindChild("Spawn Position");
            }
            return Result;
        }
    }
    Transform AppearPosition
    {
        get
        {
            Transform Result = null;
            if (transform.parent)
            {
                Result = transform.parent.FindChild("Appear Position");
            }
            else
            {
                Result = GameObject.Find("BossSpawner").transform.FindChild("Appear Position");
            }
            return Result;
        }
    }

    /**
     * @brief 初期化
     */
    void Start()
    {

    }

    /**
     * @brief 更新
     */
    void Update()
    {
        // bossState starts as APPEAR, the enum's zero value, so this case runs from the first
        // frame and issues a new MoveTo each frame until OnAppeared sets PLAY.
        switch (bossState)
        {
            case BOSS_STATE.APPEAR:
                Hashtable MoveToAppearArg = new Hashtable();
                MoveToAppearArg["time"] = 2.0f;				// 時間
                MoveToAppearArg["oncomplete"] = "OnAppeared";
                MoveToAppearArg["position"] = AppearPosition.position;
                iTween.MoveTo(gameObject, MoveToAppearArg);
                break;
        }
    }

    public void FirstMove()
    {
        // Without an appear point, the state is left as it was.
        if (AppearPosition == null)
        {
            return;
        }
        bossState = BOSS_STATE.APPEAR;
    }

    public void OnAppeared()
    {
        bossState = BOSS_STATE.PLAY;
    }

    /**
     * @brief 用意
     */
    void Prepare()
    {
        // ボス機の座標を設定
        transform.localPosition = Vector3.zero;
        if (transform.parent)
        {
            // The spawn point replaces the zeroed local position only when the boss has a parent.
            transform.position = SpawnPosition.position;
            transform.localRotation = Quaternion.identity;
        }

        // Rectオブジェクトの回転をちゃんと情報を持たせて代入しないと上手く回転してくれない模様
        transform.localRotation = Quaternion.LookRotation(new Vector3(0, 0, -1));

        // いくぜ！
        FirstMove();
    }

    /**
     * @brief 削除用関数
     */
    void DisappearSelf()
    {
        // 登場し終わったら、デスポーンを呼び出す
        Hashtable MoveToEnemyBornArg = new Hashtable();
        MoveToEnemyBornArg["time"] = 3.0f;				// 時間
        // When the three-second move back to the spawn point finishes, iTween calls DespawnSelf on
        // this object.
        MoveToEnemyBornArg["oncomplete"] = "DespawnSelf";
        MoveToEnemyBornArg["position"] = SpawnPosition.position;
        iTween.MoveTo(gameObject, MoveToEnemyBornArg);
    }
    /**
     * @brief 削除用関数
     */
    void DespawnSelf()
    {
        // ボス機をゲームから見えなくする
        Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
