using UnityEngine;


/// <summary>
/// 上部で移動する1Wayの群れ型敵機
/// </summary>
public class MoveTopBeeLineStream : MoveBeeLine
{
    //! 移動フラグ
    bool isMove;

    /**
     * @brief コンストラクタ
     * @param[in] Behavior EnemyBaseBehaviorクラスのインスタンス
     */
    public MoveTopBeeLineStream(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
    }

    /**
     * @brief 移動する
     * @param[in] DeltaTime フレーム更新間の時間
     */
    public override void MoveTo(float DeltaTime)
    {
        // Nothing moves until DelayBeeMoveToAppear has set isMove; before that the enemy stays at
        // its spawn position.
        if (isMove == false)
        {
            return;
        }
        // 終着点の方向ベクトルにスピードをかけて
        Vector3 OWay = DisappearPosition - Owner.transform.position;
        OWay.Normalize();
        // 現在の位置に足す
        Vector3 CurPos = Owner.transform.position;
        // Speed is fixed at 1800 units per second along the unit vector; DeltaTime is ignored in
        // favour of Time.smoothDeltaTime, so each frame covers 1800 × smoothDeltaTime (about 30
        // units at 60 fps).
        CurPos = CurPos + (OWay * 1800.0f * Time.smoothDeltaTime);
        Owner.transform.position = CurPos;
    }

    /**
     * @brief 登場モードへ移行する
     */
    public override void MoveToAppear()
    {
    }
    /**
     * @brief 退場モードへ移行する
     */
    public override void MoveToDisAppear()
    {
        Owner.DespawnSelf();
    }

    /**
     * @brief 指定された時間後に登場モードへ移行する
     */
    public override void DelayBeeMoveToAppear()
    {
        if (isMove == false)
        {
            // Skips the appear phase and goes straight to the disappear state; the isMove check
            // makes repeated calls do nothing.
            eState = ENEMY_MOVESTATE.MOVE_DISAPPEAR;
            isMove = true;
        }
    }

    /**
     * @brief ストリーム化したときの遅延時間の設定
     * @param[in]	SpawnIndex	スポーンの番号
     * @param[in]	SpawnID		スポーンID
     * @return	float	遅延時間
     */
    public override float SetStreamDelayTime(int SpawnIndex, int SpawnID)
    {
        // Even spawn IDs use delays that rise with slot (slot 4 waits 0.4 s), odd IDs use the
        // reverse, so slot 0 waits 0.4 s.
        if (SpawnID % 2 == 0)
        {
            // 下から登場する時は、そのまま
            return SetMoveDelayTime(SpawnIndex, 0.0f, 0.1f, 0.2f, 0.3f, 0.4f);
        }
        else
        {
            // 上から登場する時は、逆順にして、敵機同士がかぶらないように
            return SetMoveDelayTime(SpawnIndex, 0.4f, 0.3f, 0.2f, 0.1f, 0.0f);
        }
    }
}
