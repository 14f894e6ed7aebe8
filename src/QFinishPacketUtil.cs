/*
 * Keeps an end-of-game result so it can be sent to the server later. SetFinishInfo stores an
 * encrypted query-string command under one PlayerPrefs key. If that key exists, SyncFinishPacket
 * decrypts and parses it, replaces the access token, builds a REQ_FINISH_V31 with defaults for
 * missing fields, and sends it through NetPlayManager. On success it updates player records and
 * shows a message box whose close calls ClearInfo(true). On failure it calls ClearInfo, which
 * deletes the stored data only for codes "101" and "700". ClearInfo runs the stored completion
 * callback once and then drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class QFinishPacketUtil
{
    /// <summary>
    /// Holds the caller's completion callback from a sync until ClearInfo. A second sync before
    /// completion replaces it.
    /// </summary>
    private Action m_onCompleteFunc = null;
    private static Dictionary<string, int> gd;

    private static QFinishPacketUtil m_instance = null;
    /// <summary>
    /// Created on first access, so all callers share one stored callback.
    /// </summary>
    public static QFinishPacketUtil Get
    {
        get
        {
            if( null == m_instance )
            {
                m_instance = new QFinishPacketUtil();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The PlayerPrefs key used by SetFinishInfo, SyncFinishPacket and ClearInfo.
    /// </summary>
    private string m_finishData = "FinishData";

    public bool SyncFinishPacket( Action onCompleteFunc )
    {
        // With nothing stored, this returns false, and onCompleteFunc is neither stored nor
        // called, so the caller must handle that case itself.
        if( !HasSyncData() )
        {
            return false;
        }

        string cmdText = GetCmdText();
        Dictionary<string, string> paramList = QUrlUtil.ParseQueryString( cmdText );

        // The stored token is replaced with the current session's token, and the request builder
        // sets it again from the same source.
        paramList[ "accesstoken" ] = Global.AccountInfo.AccessToken;
        REQ_FINISH_V31 request = MakeFinishWarpRequestRetry(paramList);

        // The callback is stored only after the request is built, so a parse exception here leaves
        // it unset.
        m_onCompleteFunc = onCompleteFunc;

        Debug.Log("RequestFinishWarpRetry score :" + request.score + " , get score : " + request.get_score);

        // ネットワークに同期する
        NetPlayManager.Get.RequestFinishWarpRetry
        (
               request
             , OnResFinshSuccess
             , OnResFinishFailed
        );

        return true;
    }

    private bool GetDataToBool( Dictionary<string, string> paramList, string keyName )
    {
        if( !paramList.ContainsKey(keyName) )
        {
            return false;
        }
        // Convert.ToBoolean accepts "True" or "false" in any case; "1" throws FormatException.
        return Convert.ToBoolean(paramList[keyName]);
    }

    private Int32 GetDataToInt32( Dictionary<string, string> paramList, string keyName )
    {
        if( !paramList.ContainsKey(keyName) )
        {
            return 0;
        }
        // Missing keys give 0; non-numeric values throw FormatException.
        return Convert.ToInt32(paramList[keyName]);
    }

    private Int64 GetDataToInt64( Dictionary<string, string> paramList, string keyName )
    {
        if( !paramList.ContainsKey(keyName) )
        {
            return 0;
        }
        return Convert.ToInt64(paramList[keyName]);
    }

    private string GetDataToString( Dictionary<string, string> paramList, string keyName )
    {
        if( !paramList.ContainsKey(keyName) )
        {
            return string.Empty;
        }
        return paramList[keyName];
    }

    REQ_FINISH_V31 MakeFinishWarpRequestRetry(Dictionary<string, string> paramList)
    {
        REQ_FINISH_V31 fin = new REQ_FINISH_V31();
        fin.accesstoken = Global.AccountInfo.AccessToken;
        // Each field comes from the parameter with the same name, as 0 or an empty string when
        // absent.
        fin.core = GetDataToInt32(paramList, "core");
        fin.score = GetDataToInt32(paramList, "score");
        fin.boss = GetDataToInt32(paramList, "boss");
        fin.kill = GetDataToInt32(paramList, "kill");
        fin.boss_kill = GetDataToInt32(paramList, "boss_kill");
        fin.playtime = GetDataToInt32(paramList, "playtime");
        fin.bomb = GetDataToInt32(paramList, "bomb");
        fin.playerbomb = GetDataToInt32(paramList, "playerbomb");
        fin.booster = GetDataToInt32(paramList, "booster");
        fin.slowtime = GetDataToInt32(paramList, "slowtime");
        fin.userid = GetDataToString(paramList, "userid");
        fin.starthash = GetDataToString(paramList, "starthash");
        fin.gigabooster = GetDataToInt32(paramList, "gigabooster");
        fin.flight = GetDataToString(paramList, "flight");
        fin.boss_id = GetDataToInt32(paramList, "boss_id");
        fin.enemy_id = GetDataToInt32(paramList, "enemy_id");
        fin.get_combo = GetDataToInt32(paramList, "get_combo");
        fin.boss_count = GetDataToInt32(paramList, "boss_count");
        fin.get_score = GetDataToInt32(paramList, "get_score");
        fin.stage_level = GetDataToInt32(paramList, "stage_level");

        // mode_clear is true only when present and parsing to true.
        if (!paramList.ContainsKey("mode_clear"))
        {
            // クリアしてない
            fin.mode_clear = false;
        }
        else
        {
            if (!GetDataToBool(paramList, "mode_clear"))
            {
                // クリアしてない
                fin.mode_clear = false;
            }
            else
            {
                // クリアした
                fin.mode_clear = true;
            }
        }

        // Unlike the other integers, a missing mode defaults to 1, not 0.
        if (!paramList.ContainsKey("mode"))
        {
            fin.mode = 1; // コアゲーム
        }
        else
        {
            fin.mode = GetDataToInt32(paramList, "mode");
        }

        // A missing end_stage defaults to 1.
        if (!paramList.ContainsKey("end_stage"))
        {
            fin.end_stage = 1; // ステージ1で終了
        }
        else
        {
            fin.end_stage = GetDataToInt32(paramList, "end_stage");
        }

        if (!paramList.ContainsKey("get_parts_list"))
        {
            // A missing parts list is sent as the JSON of an empty dictionary, "{}".
            fin.get_parts_list = JsonMapper.ToJson(new Dictionary<string, int>());
        }
        else
        {
            fin.get_parts_list = GetDataToString(paramList, "get_parts_list");
        }

        fin.today_boss = GetDataToInt32(paramList, "today_boss");
        fin.season_boss = GetDataToInt32(paramList, "season_boss");

        return fin;
    }

    /// <summary>
    /// Gets the cmd text.
    /// </summary>
    /// <returns>The cmd text.</returns>
    private string GetCmdText()
    {
        // A missing key yields an empty string, which is still passed to DescryptString.
        string strFinishData = DataSerializeMgr.GetString( m_finishData, string.Empty );
        return QSecurityUtil.Get.DescryptString( strFinishData );
    }

    /// <summary>
    /// クリア時の専用フロー
    /// </summary>
    void OnResFinshSuccess( RES_FINISHWARP res_finish )
    {
        Debug.Log("QfinishPacket Global.PlayerInfo.HellModeMaxLevel : " + Global.PlayerInfo.HellModeMaxLevel + " res_finish.HellModeLevel : " + res_finish.HellModeLevel);


        // クリアした値を更新する
        Global.PlayerInfo.GameFinishUpdate( res_finish );

        // The best-continue record is replaced as a whole only when the server's get score beats
        // the stored score.
        if (Global.PlayerInfo.playerBestContinueInfo.score.GetSafty() < res_finish.GetScore)
        {
            Global.PlayerInfo.playerBestContinueInfo.bossIndex.Set(res_finish.BossID);
            Global.PlayerInfo.playerBestContinueInfo.enemyIndex.Set(res_finish.EnemyID);
            Global.PlayerInfo.playerBestContinueInfo.score.Set(res_finish.GetScore);
            Global.PlayerInfo.playerBestContinueInfo.combo.Set(res_finish.GetCombo);
            Global.PlayerInfo.playerBestContinueInfo.bossDestroyCount.Set(res_finish.DestroyBossCount);
            Global.PlayerInfo.playerBestContinueInfo.stageLevel.Set(res_finish.StageLevel);
        }

        // The maximum only rises: a response level above the stored one replaces it, and lower
        // levels are ignored.
        if (Global.PlayerInfo.HellModeMaxLevel < res_finish.HellModeLevel || Global.PlayerInfo.HellModeMaxLevel + 1 == res_finish.HellModeLevel)
        {
            Global.PlayerInfo.HellModeMaxLevel = res_finish.HellModeLevel;
        }

        // The completion callback is deferred until this box closes, through OnMsgBox.
        CommonMessageBox.Get.SendMsg(
              eMessage.MSG_SavedScore
            , CommonMessageBox.MessageType.Message_OK
            , OnMsgBox
        );

        Global.PlayerInfo.IsCrossMarketingPlay = true;

    }

    /// <summary>
    /// 成功時の保存完了メッセージ
    /// </summary>
    /// <param name="isOK">If set to <c>true</c> is O.</param>
    private void OnMsgBox(bool isOK)
    {
        // 情報をクリアする
        ClearInfo(true);

    }

    /// <summary>
    /// Raises the res finish failed event.
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="error">Error.</param>
    public void OnResFinishFailed( string code, string error )
    {
        // Codes "101" and "700" discard the stored data. Other failures keep it for a later retry
        // but still run the callback.
        bool isDeleteKey = false;
        switch( code )
        {
        case "101":
        case "700":
            isDeleteKey = true;
            break;

        default:
            break;
        }

        // データをクリアする。
        ClearInfo( isDeleteKey );
    }
    public void ClearInfo( bool isDeleteKey )
    {
        // Removes the stored result, so HasSyncData is false until SetFinishInfo runs again.
        if (isDeleteKey)
        {
            // Keyを削除する
            DataSerializeMgr.DeleteKey(m_finishData);
        }

        if (null != m_onCompleteFunc)
        {
            // The callback runs at most once per sync and is then cleared.
            m_onCompleteFunc();
            m_onCompleteFunc = null;
        }

    }


    /// <summary>
    /// Determines whether this instance has sync data.
    /// </summary>
    /// <returns><c>true</c> if this instance has sync data; otherwise, <c>false</c>.</returns>
    private bool HasSyncData()
    {
        // Only the key's presence is checked, not whether it decrypts.
        if( !DataSerializeMgr.HasKey( m_finishData ) )
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Sets the finish info.
    /// </summary>
    /// <returns><c>true</c>, if finish info was set, <c>false</c> otherwise.</returns>
    /// <param name="cmdText">Command text.</param>
    public bool SetFinishInfo( string cmdText )
    {
        // Overwrites any pending result under the same key and flushes at once through
        // DataSerializeMgr. It always returns true.
        DataSerializeMgr.SetString( m_finishData, QSecurityUtil.Get.EncryptString( cmdText ) );
        return true;
    }
}
