/*
 * Acts as the single persistent client for a game server. Each public Request method turns a
 * request object into a signed form, posts it to one of two base URLs with a cmd query value, and
 * hands the decoded reply to a typed callback. Reflection over the request type's public fields
 * builds the form: values of fields marked QHash feed an MD5 "code" value, fields marked QCrypt
 * are packed together into one "ahcd" field, and the remaining visible fields are sent as plain
 * form fields. A coroutine polls the WWW request each frame with a 30-second timeout, then passes
 * the raw text to toPacking, which rejects non-object replies and server error objects before
 * mapping the JSON with LitJson. Errors from every stage reach the same optional failed callback
 * as a pair of strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;
using LitJson;
using SimpleJSON;

/// <summary>
/// Must sit on a GameObject because every request runs as a coroutine started on this component, so
/// pending requests stop if that object is destroyed or deactivated.
/// </summary>
public class NetPlayManager : MonoBehaviour
{
    /// <summary>
    /// Cached component; stays null until Get finds or creates the tagged object, and is never
    /// reset afterwards.
    /// </summary>
    static NetPlayManager inst = null;

    /// <summary>
    /// Resolves the manager lazily on first access and returns the cached component on later calls;
    /// callers never construct it themselves.
    /// </summary>
    public static NetPlayManager Get
    {
        get
        {
            if (inst == null)
            {
                // Only active objects carrying the tag are found, so a manager placed in a scene
                // with this tag is reused instead of a new one being built; the LitJson importers
                // below are registered only on the path that builds a new object.
                GameObject obj = GameObject.FindGameObjectWithTag("NetworkMgr");
                if (obj == null)
                {
                    obj = new GameObject("NetPlayMgr");
                    obj.AddComponent<NetPlayManager>();
                    obj.tag = "NetworkMgr";
                    // DontDestroyOnLoad keeps the object, and with it any request coroutines in
                    // flight, alive across scene changes.
                    DontDestroyOnLoad(obj);

                    // Lets LitJson fill Int64 fields from JSON numbers it reads as Int32, for
                    // example a reply value 5 going into a long field; the widening never changes
                    // the value.
                    JsonMapper.RegisterImporter<Int32, Int64>(int32imp);

                    // Registers unzippedList as the importer for JSON string values that target
                    // these six list types.
                    JsonMapper.RegisterImporter<string, List<ScoreData>>(unzippedList<List<ScoreData>>);
                    JsonMapper.RegisterImporter<string, List<MainFlightInfo>>(unzippedList<List<MainFlightInfo>>);
                    JsonMapper.RegisterImporter<string, List<SubFlightInfo>>(unzippedList<List<SubFlightInfo>>);
                    JsonMapper.RegisterImporter<string, List<MsgData>>(unzippedList<List<MsgData>>);
                    JsonMapper.RegisterImporter<string, List<MissionData>>(unzippedList<List<MissionData>>);
                    JsonMapper.RegisterImporter<string, List<ConditionData>>(unzippedList<List<ConditionData>>);
                }
                if (obj == null)
                {
                    Debug.LogError("Not found NetPlayMgr");
                    return null;
                }
                // If the tagged object exists but has no NetPlayManager component, GetComponent
                // yields null, inst stays null and the next access repeats the search.
                inst = obj.GetComponent<NetPlayManager>();
            }
            return inst;
        }
    }

    GameObject obj;

    /// <summary>
    /// Read from Global on every access, so a change to Global.AuthURL_Mobile applies to the next
    /// request sent; AUTH, OPTION, CONTINUE, the unlock, upgrade and change commands, most group
    /// commands, CHECKIN and LIST_FRIEND_SCORE_V31 are posted here.
    /// </summary>
    private string AuthUrl { get { return Global.AuthURL_Mobile; } }

    /// <summary>
    /// Base URL for the remaining commands, among them INIT, START, FINISH, the purchase, message
    /// and mission commands, and the generic Request.
    /// </summary>
    private string QueryUrl { get { return Global.GameURL_Mobile; } }


    #region Request List

    /// <summary>
    /// Pattern shared by every typed Request method: the success wrapper parses the body with
    /// toPacking and calls the typed callback only when a non-null result comes back, while failed,
    /// which may be null, receives transport, timeout, parse and server errors. The typed callback
    /// itself is invoked without a null check, so it must always be supplied.
    /// </summary>
    public void RequestAuth_LD(REQ_AUTH_LD req_auth_ld, Action<RES_AUTH_LD> res_auth_ld, Action<string, string> failed = null)
    {
        // Runs on the main thread from inside the coroutine, and only after SendPostData received
        // a body with no error.
        Action<String> success = (s) =>
        {
            // When toPacking returns null it has already reported the cause through failed, so
            // nothing more is done here.
            var res = toPacking<RES_AUTH_LD>(s, failed);
            if (res != null)
                res_auth_ld(res);
        };

        // cmd travels as a query value while the request fields go in the POST body built by
        // toPostParams; the method returns at once and the reply arrives on a later frame.
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "AUTHLEDOU"), toPostParams(req_auth_ld), success, failed));
    }

    public void RequestAuth(REQ_AUTH req_auth, Action<RES_AUTH> res_auth, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_AUTH>(s, failed);
            if (res != null)
                res_auth(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "AUTH"), toPostParams(req_auth), success, failed));
    }


    /// <summary>
    /// Several requests may be in flight together; each starts its own coroutine, so replies can
    /// come back in any order regardless of call order.
    /// </summary>
    public void RequestInit(REQ_INIT_V31 req_init, Action<RES_INIT> res_init, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_INIT>(s, failed);
            if (res != null)
                res_init(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "INIT_V31"), toPostParams(req_init), success, failed));
    }

    public void RequestStart(REQ_START_V31 req_start, Action<RES_START> res_start, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_START>(s, failed);
            if (res != null)
                res_start(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "START_V31"), toPostParams(req_start), success, failed));
        }

    /// <summary>
    /// Builds the query-string form of the same request and hands it to QFinishPacketUtil before
    /// posting, so that call happens even if the post later fails or times out.
    /// </summary>
    public void RequestFinishWarp(REQ_FINISH_V31 req_finish, Action<RES_FINISHWARP> res_finish, Action<string, string> failed = null)
    {
        // toUriParams computes its own MD5 code over the QHash fields, separate from the one
        // toPostParams computes for the POST body; string values are URL-escaped only in this
        // form.
        string data = toUriParams(req_finish);
        QFinishPacketUtil.Get.SetFinishInfo(data);

        Action<String> success = (s) =>
        {
            var res = toPacking<RES_FINISHWARP>(s, failed);
            if (res != null)
                res_finish(res);

         };
        // The POST body is still built by toPostParams, so the hash and crypt handling match the
        // other typed requests.
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "FINISH_V31"), toPostParams(req_finish), success, failed));
        }

    /// <summary>
    /// Posts the same FINISH_V31 command as RequestFinishWarp but without the SetFinishInfo call.
    /// </summary>
    public void RequestFinishWarpRetry(REQ_FINISH_V31 req_finish, Action<RES_FINISHWARP> res_finish, Action<string, string> failed = null)

    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_FINISHWARP>(s, failed);
            if (res != null)
                res_finish(res);

        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "FINISH_V31"), toPostParams(req_finish), success, failed));
        }


    public void RequestSendStar(REQ_SEND_STAR req_send_star, Action<RES_SEND_STAR> res_send_star, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_SEND_STAR>(s, failed);
            if (res != null)
                res_send_star(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "SENDSTAR"), toPostParams(req_send_star), success, failed));
        }

    public void RequestInvite(REQ_INVITE req_invite, Action<RES_INVITE> res_invite, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_INVITE>(s, failed);
            if (res != null)
                res_invite(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "INVITE"), toPostParams(req_invite), success, failed));
        }


    public void RequestListMsg(REQ_LIST_MSG_V31 req_list_msg, Action<RES_LIST_MSG> res_list_msg, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_LIST_MSG>(s, failed);
            if (res != null)
                res_list_msg(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "LISTMSG_V31"), toPostParams(req_list_msg), success, failed));
        }

    public void RequestAcceptMsg(REQ_ACCEPT_MSG req_accept_msg, Action<RES_ACCEPT_MSG> res_accept_msg, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_ACCEPT_MSG>(s, failed);
            if (res != null)
                res_accept_msg(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "ACCEPTMSG"), toPostParams(req_accept_msg), success, failed));
        }


    /// <summary>
    /// The four Buy methods share REQ_BUY_ITEM; only the cmd value (BUY_CORE, BUY_STOREITEM,
    /// BUY_STAR, BUY_EXPIRE) and the response type differ between them.
    /// </summary>
    public void RequestBuyCoreItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_CORE_ITEM> res_buy_item, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_BUY_CORE_ITEM>(s, failed);
            if (res != null)
                res_buy_item(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "BUY_CORE"), toPostParams(req_buy_item), success, failed));
        }

    public void RequestBuyStoreItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_STORE_ITEM> res_buy_item, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_BUY_STORE_ITEM>(s, failed);
            if (res != null)
                res_buy_item(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "BUY_STOREITEM"), toPostParams(req_buy_item), success, failed));
        }


    public void RequestBuyStarItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_STAR_ITEM> res_buy_item, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_BUY_STAR_ITEM>(s, failed);
            if (res != null)
                res_buy_item(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "BUY_STAR"), toPostParams(req_buy_item), success, failed));
        }

    public void RequestBuyPeriodItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_PERIOD_ITEM> res_buy_item, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_BUY_PERIOD_ITEM>(s, failed);
            if (res != null)
                res_buy_item(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "BUY_EXPIRE"), toPostParams(req_buy_item), success, failed));
        }


    public void RequestPayment(REQ_PAYMENT req_payment, Action<RES_PAYMENT> res_payment, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_PAYMENT>(s, failed);
            if (res != null)
                res_payment(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "PAYMENT"), toPostParams(req_payment), success, failed));
        }

    /// <summary>
    /// The cmd value ReCharge is sent exactly as written, in mixed case, unlike the upper-case
    /// commands around it.
    /// </summary>
    public void RequestPayment_LD(REQ_PAYMENT_LD req_payment_ld, Action<RES_PAYMENT_LD> res_payment_ld, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_PAYMENT_LD>(s, failed);
            if (res != null)
                res_payment_ld(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "ReCharge"), toPostParams(req_payment_ld), success, failed));
        }

    public void RequestLeave(REQ_LEAVE req_leave, Action<RES_LEAVE> res_leave, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_LEAVE>(s, failed);
            if (res != null)
                res_leave(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "LEAVE"), toPostParams(req_leave), success, failed));
        }

    public void RequestSelect(REQ_SELECT req_select, Action<RES_SELECT> res_select, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_SELECT>(s, failed);
            if (res != null)
                res_select(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "SELECT"), toPostParams(req_select), success, failed));
        }

    public void RequestGiftbox(REQ_GIFTBOX req_giftbox, Action<RES_GIFTBOX> res_giftbox, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GIFTBOX>(s, failed);
            if (res != null)
                res_giftbox(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "GIFTBOX"), toPostParams(req_giftbox), success, failed));
        }

    public void RequestDecompose(REQ_DECOMPOSE req_decompose, Action<RES_DECOMPOSE> res_decompose, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_DECOMPOSE>(s, failed);
            if (res != null)
                res_decompose(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "DECOMPOS"), toPostParams(req_decompose), success, failed));
        }

    public void RequestInvitedList(REQ_INVITED_LIST req_invited_list, Action<RES_INVITED_LIST> res_invited_list, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_INVITED_LIST>(s, failed);
            if (res != null)
                res_invited_list(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "INVITEDLIST"), toPostParams(req_invited_list), success, failed));
        }


    /// <summary>
    /// Posted to AuthUrl, not QueryUrl, although it lists data like the message and invite requests
    /// do.
    /// </summary>
    public void RequestListFriendScore(REQ_LIST_FRIEND_SCORE_V31 req_list_friend_score, Action<RES_LIST_FRIEND_SCORE> res_list_friend_score, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_LIST_FRIEND_SCORE>(s, failed);
            if (res != null)
                res_list_friend_score(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "LIST_FRIEND_SCORE_V31"), toPostParams(req_list_friend_score), success, failed));
    }

    public void RequestOption(REQ_OPTION req_option, Action<RES_OPTION> res_option, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_OPTION>(s, failed);
            if (res != null)
                res_option(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "OPTION"), toPostParams(req_option), success, failed));
    }

    public void RequestContinue(REQ_CONTINUE req_continue, Action<RES_CONTINUE> res_continue, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CONTINUE>(s, failed);
            if (res != null)
                res_continue(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CONTINUE"), toPostParams(req_continue), success, failed));
    }

    public void RequestUnlockMain(REQ_UNLOCK_MAIN req_unlockMain, Action<RES_UNLOCK_MAIN> res_unlockMain, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UNLOCK_MAIN>(s, failed);
            if (res != null)
                res_unlockMain(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UNLOCK_MAIN"), toPostParams(req_unlockMain), success, failed));
        }
    public void RequestUnlockSub(REQ_UNLOCK_SUB req_unlockSub, Action<RES_UNLOCK_SUB> res_unlockSub, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UNLOCK_SUB>(s, failed);
            if (res != null)
                res_unlockSub(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UNLOCK_SUB"), toPostParams(req_unlockSub), success, failed));
    }

    public void RequestUpgradeMain(REQ_UPGRADE_MAIN req_upgrade_main, Action<RES_UPGRADE_MAIN> res_upgrade_main, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UPGRADE_MAIN>(s, failed);
            if (res != null)
                res_upgrade_main(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UPGRADE_MAIN"), toPostParams(req_upgrade_main), success, failed));
        }
    public void RequestUpgradeMainMax(REQ_UPGRADE_MAIN_MAX req_upgrade_main_max, Action<RES_UPGRADE_MAIN_MAX> res_upgrade_main_max, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UPGRADE_MAIN_MAX>(s, failed);
            if (res != null)
                res_upgrade_main_max(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UPGRADE_MAIN_MAX"), toPostParams(req_upgrade_main_max), success, failed));
        }

    public void RequestUpgradeSub(REQ_UPGRADE_SUB req_upgrade_sub, Action<RES_UPGRADE_SUB> res_upgrade_sub, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UPGRADE_SUB>(s, failed);
            if (res != null)
                res_upgrade_sub(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UPGRADE_SUB"), toPostParams(req_upgrade_sub), success, failed));

    }

    public void RequestUpgradeSubMax(REQ_UPGRADE_SUB_MAX req_upgrade_sub_max, Action<RES_UPGRADE_SUB_MAX> res_upgrade_sub_max, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UPGRADE_SUB_MAX>(s, failed);
            if (res != null)
                res_upgrade_sub_max(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "UPGRADE_SUB_MAX"), toPostParams(req_upgrade_sub_max), success, failed));

    }

    public void RequestChangeMain(REQ_CHANGE_MAIN req_change_main, Action<RES_CHANGE_MAIN> res_change_main, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CHANGE_MAIN>(s, failed);
            if (res != null)
                res_change_main(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CHANGE_MAIN"), toPostParams(req_change_main), success, failed));
        }

    public void RequestChangeSub(REQ_CHANGE_SUB req_change_sub, Action<RES_CHANGE_SUB> res_change_sub, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CHANGE_SUB>(s, failed);
            if (res != null)
                res_change_sub(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CHANGE_SUB"), toPostParams(req_change_sub), success, failed));

        }

    /// <summary>
    /// Unlike the typed methods, sends a GET through SendData with every non-hidden field in the
    /// URL query string, so QCrypt handling does not apply and the MD5 code travels in the URL. RES
    /// needs a parameterless constructor because toPacking creates one.
    /// </summary>
    public void Request<REQ, RES>(REQ req_protocol, Action<RES> successFunc,
            Action<string, string> failedFunc = null) where RES  : new()
    {
        // p always ends with the code pair, so it is appended after an ampersand as the last part
        // of the URL.
        string p = toUriParams(req_protocol);
        Action<String> action1 = (s) =>
        {
            var res = toPacking<RES>(s, failedFunc);
            if (res != null)
                successFunc(res);
        };

        StartCoroutine(SendData(string.Format("{0}?cmd={1}&{2}", QueryUrl, "CHANGE_SUB", p), action1, failedFunc));
    }

    public void RequestChangeMainForce(REQ_CHANGE_MAIN_FORCE req_change_main_force, Action<RES_CHANGE_MAIN_FORCE> res_change_main_force, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CHANGE_MAIN_FORCE>(s, failed);
            if (res != null)
                res_change_main_force(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CHANGE_MAIN_FORCE"), toPostParams(req_change_main_force), success, failed));

        }
    public void RequestChangeSubForce(REQ_CHANGE_SUB_FORCE req_change_sub_force, Action<RES_CHANGE_SUB_FORCE> res_change_sub_force, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CHANGE_SUB_FORCE>(s, failed);
            if (res != null)
                res_change_sub_force(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CHANGE_SUB_FORCE"), toPostParams(req_change_sub_force), success, failed));

        }

    /// <summary>
    /// GROUP_CREATE goes to QueryUrl, while every other group command in this class goes to
    /// AuthUrl.
    /// </summary>
    public void RequestGroupCreate(REQ_GROUP_CREATE req_group_create, Action<RES_GROUP_CREATE> res_group_create, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_CREATE>(s, failed);
            if (res != null)
                res_group_create(res);

        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "GROUP_CREATE"), toPostParams(req_group_create), success, failed));
        }

    public void RequestGroupInvite(REQ_GROUP_INVITE req_group_invite, Action<RES_GROUP_INVITE> res_group_invite, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_INVITE>(s, failed);
            if (res != null)
                res_group_invite(res);

        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_INVITE"), toPostParams(req_group_invite), success, failed));
        }

    public void RequestGroupInfo(REQ_GROUP_INFO req_group_info, Action<RES_GROUP_INFO> res_group_info, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_INFO>(s, failed);
            if (res != null)
                res_group_info(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_INFO"), toPostParams(req_group_info), success, failed));
    }

    public void RequestGroupRequest(REQ_GROUP_REQUEST req_group_request, Action<RES_GROUP_REQUEST> res_group_request, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_REQUEST>(s, failed);
            if (res != null)
                res_group_request(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_REQUEST"), toPostParams(req_group_request), success, failed));
    }

    public void RequestGroupLeave(REQ_GROUP_LEAVE req_group_leave, Action<RES_GROUP_LEAVE> res_group_leave, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_LEAVE>(s, failed);
            if (res != null)
                res_group_leave(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_LEAVE"), toPostParams(req_group_leave), success, failed));
    }

    public void RequestGroupDestroy(REQ_GROUP_DESTROY req_group_destroy, Action<RES_GROUP_DESTROY> res_group_destroy, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_DESTROY>(s, failed);
            if (res != null)
                res_group_destroy(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_DESTROY"), toPostParams(req_group_destroy), success, failed));
    }

    public void RequestGroupComment(REQ_GROUP_COMMENT req_group_comment, Action<RES_GROUP_COMMENT> res_group_comment, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_COMMENT>(s, failed);
            if (res != null)
                res_group_comment(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_COMMENT"), toPostParams(req_group_comment), success, failed));
    }

    public void RequestGroupResult(REQ_GROUP_RESULT req_group_result, Action<RES_GROUP_RESULT> res_group_result, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GROUP_RESULT>(s, failed);
            if (res != null)
                res_group_result(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "GROUP_RESULT"), toPostParams(req_group_result), success, failed));
    }

    public void RequestCheckIn(REQ_CHECKIN req_checkIn, Action<RES_CHECKIN> res_checkIn, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CHECKIN>(s, failed);
            if (res != null)
                res_checkIn(res);

        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", AuthUrl, "CHECKIN"), toPostParams(req_checkIn), success, failed));
        }

    public void RequestCoupon(REQ_COUPON req_coupon, Action<RES_COUPON> res_coupon, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_COUPON>(s, failed);
            if (res != null)
                res_coupon(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "COUPON"), toPostParams(req_coupon), success, failed));
        }


    public void RequestStarTick(REQ_STARTICK req_startick, Action<RES_STARTICK> res_startick, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_STARTICK>(s, failed);
            if (res != null)
                res_startick(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "STARTICK"), toPostParams(req_startick), success, failed));
        }


    public void RequestReview(REQ_REVIEW req_review, Action<RES_REVIEW> res_review, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_REVIEW>(s, failed);
            if (res != null)
                res_review(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "REVIEW"), toPostParams(req_review), success, failed));
    }

    public void RequestUPFriend(REQ_UPFRIEND_V31 req_upfriend, Action<RES_UPFRIEND> res_upfriend, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_UPFRIEND>(s, failed);
            if (res != null)
                res_upfriend(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "UPFRIEND_V31"), toPostParams(req_upfriend), success, failed));
    }

    public void RequestProud(REQ_PROUD req_proud, Action<RES_PROUD> res_proud, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_PROUD>(s, failed);
            if (res != null)
                res_proud(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "PROUD"), toPostParams(req_proud), success, failed));
    }

    public void RequestConfigInfo(REQ_CONFIG_INFO req_config, Action<RES_CONFIG_INFO> res_config, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_CONFIG_INFO>(s, failed);
            if (res != null)
                res_config(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "CONFIG_INFO"), toPostParams(req_config), success, failed));
    }

    public void RequestEventCheck(REQ_EVENTCHECK req_eventcheck, Action<RES_EVENTCHECK> res_eventcheck, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_EVENTCHECK>(s, failed);
            if (res != null)
                res_eventcheck(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "EVENTCHECK"), toPostParams(req_eventcheck), success, failed));

    }
    public void RequestEventConfirm(REQ_EVENTCONFIRM req_eventconfirm, Action<RES_EVENTCONFIRM> res_eventconfirm, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_EVENTCONFIRM>(s, failed);
            if (res != null)
                res_eventconfirm(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "EVENTCONFIRM"), toPostParams(req_eventconfirm), success, failed));
        }

    public void RequestGiveFlight(REQ_GIVEFLIGHT req_giveflight, Action<RES_GIVEFLIGHT> res_giveflight, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GIVEFLIGHT>(s, failed);
            if (res != null)
                res_giveflight(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "GIVEFLIGHT"), toPostParams(req_giveflight), success, failed));

    }
    public void RequestGradeReward(REQ_GRADEREWARD req_gradereward, Action<RES_GRADEREWARD> res_gradereward, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GRADEREWARD>(s, failed);
            if (res != null)
                res_gradereward(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "GRADEREWARD"), toPostParams(req_gradereward), success, failed));

        }

    public void RequestLobbyTutorial(REQ_LOBBYTUTORIAL req_LobbyTutorial, Action<RES_LOBBYTUTORIAL> res_LobbyTutorial, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_LOBBYTUTORIAL>(s, failed);
            if (res != null)
                res_LobbyTutorial(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "LOBBYTUTORIAL"), toPostParams(req_LobbyTutorial), success, failed));

    }

    public void RequestPackageItem(REQ_PACKAGEITEM_V31 req_PackageItem, Action<RES_PACKAGEITEM> res_PackageItem, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_PACKAGEITEM>(s, failed);
            if (res != null)

                res_PackageItem(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "PACKAGEITEM_V31"), toPostParams(req_PackageItem), success, failed));
    }

    public void RequestBuyPackageItem(REQ_BUYPACKAGEITEM_V31 req_BuyPackageItem, Action<RES_BUYPACKAGEITEM> res_BuyPackageItem, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_BUYPACKAGEITEM>(s, failed);
            if (res != null)
                res_BuyPackageItem(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "BUYPACKAGEITEM_V31"), toPostParams(req_BuyPackageItem), success, failed));
        }


    public void RequestPartsList(REQ_PARTSLIST req_PartsList, Action<RES_PARTSLIST> res_PartsList, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_PARTSLIST>(s, failed);
            if (res != null)
                res_PartsList(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "PARTSLIST"), toPostParams(req_PartsList), success, failed));
    }

    public void RequestEquipParts(REQ_EQUIPPARTS req_EquipParts, Action<RES_EQUIPPARTS> res_EquipParts, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_EQUIPPARTS>(s, failed);
            if (res != null)
                res_EquipParts(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "EQUIPPARTS"), toPostParams(req_EquipParts), success, failed));
    }

    public void RequestCombineParts(REQ_COMBINEPARTS req_CombineParts, Action<RES_COMBINEPARTS> res_CombineParts, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_COMBINEPARTS>(s, failed);
            if (res != null)
                res_CombineParts(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "COMBINEPARTS"), toPostParams(req_CombineParts), success, failed));
    }

    public void RequestMissionCheck(REQ_MISSIONCHECK_V31 req_MissionCheck, Action<RES_MISSIONCHECK> res_MissionCheck, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_MISSIONCHECK>(s, failed);
            if (res != null)
                res_MissionCheck(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "MISSIONCHECK_V31"), toPostParams(req_MissionCheck), success, failed));
        }

    public void RequestMissionConfirm(REQ_MISSIONCONFIRM_V31 req_MissionConfirm, Action<RES_MISSIONCONFIRM> res_MissionConfirm, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_MISSIONCONFIRM>(s, failed);
            if (res != null)
                res_MissionConfirm(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "MISSIONCONFIRM_V31"), toPostParams(req_MissionConfirm), success, failed));

        }

    public void RequestGachaRandomCapSule(REQ_GACHA req_RandomCapSule, Action<RES_GACHA> res_RandomCapSule, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_GACHA>(s, failed);
            if (res != null)

                res_RandomCapSule(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "RANDOMCAPSULE_V31"), toPostParams(req_RandomCapSule), success, failed));

       
    }
    /// <summary>
    /// RequestGoldContinue and RequestdiamondContinue take the same request and response types and
    /// differ only in cmd, RELAYGAME_V32 versus RELAYGAMESELF_V32.
    /// </summary>
    public void RequestGoldContinue(REQ_RELAYGAME req_RELAYGAME, Action<RES_RELAYGAME> res_GoldContinue, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_RELAYGAME>(s, failed);
            if (res != null)
                res_GoldContinue(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "RELAYGAME_V32"), toPostParams(req_RELAYGAME), success, failed));
        }

    public void RequestdiamondContinue(REQ_RELAYGAME req_RELAYGAME, Action<RES_RELAYGAME> res_GoldContinue, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_RELAYGAME>(s, failed);
            if (res != null)
                res_GoldContinue(res);
        };
        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "RELAYGAMESELF_V32"), toPostParams(req_RELAYGAME), success, failed));
    }

    public void RequestWakeUp(REQ_WAKEUP req_WakeUp, Action<RES_WAKEUP> res_WakeUp, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_WAKEUP>(s, failed);
            if (res != null)

                res_WakeUp(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "WAKEUP"), toPostParams(req_WakeUp), success, failed));


    }

    public void RequestWakeUpCheck(REQ_WAKEUPCHECK req_WakeUpCheck, Action<RES_WAKEUPCHECK> res_WakeUpCheck, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_WAKEUPCHECK>(s, failed);
            if (res != null)

                res_WakeUpCheck(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "WAKEUPCHECK"), toPostParams(req_WakeUpCheck), success, failed));

      
    }

    public void RequestFriendStatusCheck(REQ_FRIENDSTATUSCHECK req_FriendStatusCheck, Action<RES_FRIENDSTATUSCHECK> res_FriendStatusCheck, Action<string, string> failed = null)
    {
        Action<String> success = (s) =>
        {
            var res = toPacking<RES_FRIENDSTATUSCHECK>(s, failed);
            if (res != null)
                res_FriendStatusCheck(res);
        };

        StartCoroutine(SendPostData(string.Format("{0}?cmd={1}", QueryUrl, "FRIENDSTATUSCHECK"), toPostParams(req_FriendStatusCheck), success, failed));
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// GET counterpart of SendPostData, used by the generic Request; the polling, timeout and
    /// callback rules are the same in both, so a change to one needs the same change in the other.
    /// </summary>
    IEnumerator SendData(string url, Action<String> successFunc, Action<string, string> failedFunc)
    {
        // Only spaces are escaped here; other characters must already be URL-safe, which
        // toUriParams provides for string fields.
        url = url.Replace(" ", "%20");
        Debug.Log(string.Format("url: {0}", url));
        using (WWW www = new WWW(url))
        {
            float sum = 0;
            float timeout = 30000;
            // Polls once per frame until the download finishes, an error appears, or about 30000
            // ms of frame time has added up. sum counts milliseconds because Time.deltaTime is in
            // seconds; at 60 fps each frame adds about 16.7, so the limit is reached after roughly
            // 1800 frames. Time.deltaTime follows Time.timeScale, so with timeScale at 0 the
            // counter does not advance.
            while ((!www.isDone && String.IsNullOrEmpty(www.error) && sum < timeout))
            {
                sum += Time.deltaTime * 1000f;
                yield return null;
            }

            // Only a request still running without an error at the limit counts as a timeout;
            // yield break leaves the using block, which disposes the WWW, and the request is not
            // retried.
            if (!www.isDone && String.IsNullOrEmpty(www.error) && sum >= timeout)
            {
                if (failedFunc != null)
                    failedFunc("timeout", "timeout");
                yield break;
            }

            // Success requires error to be exactly null; a non-empty error ends the loop early and
            // takes the else branch, which passes the same error text as both arguments.
            // successFunc is called without a null check.
            if (www.error == null)
            {           
                    successFunc(www.text);
            }
            else
            {
                if (failedFunc != null)
                    failedFunc(www.error, www.error);
            }
        }
    }

    /// <summary>
    /// POST version: WWW sends the form's bytes and headers to url, with cmd still in the query
    /// string; the rest of the coroutine matches SendData.
    /// </summary>
    IEnumerator SendPostData(string url, WWWForm postData, Action<String> successFunc,
                            Action<string, string> failedFunc)
    {
        url = url.Replace(" ", "%20");
        Debug.Log(string.Format("url: {0}", url));
        // postData must not be null because its data and headers are read here; toPostParams
        // always returns a form.
        using (WWW www = new WWW(url, postData.data, postData.headers))
        {
            float sum = 0;
            float timeout = 30000;
            while ((!www.isDone && String.IsNullOrEmpty(www.error) && sum < timeout))
            {
                sum += Time.deltaTime * 1000f;
                yield return null;
            }

            if (!www.isDone && String.IsNullOrEmpty(www.error) && sum >= timeout)
            {
                if (failedFunc != null)
                    failedFunc("timeout", "timeout");
                yield break;
            }

            if (www.error == null)
            {              
                    successFunc(www.text);
            }
            else
            {
                if (failedFunc != null)
                    failedFunc(www.error, www.error);
            }
        }
    }

    /// <summary>
    /// Builds the POST form from every public field of the static type T by reflection, using the
    /// field name as the key and ToString of the value. QHash values are concatenated in the order
    /// GetFields returns them into the string hashed for code, QCrypt fields are gathered for ahcd,
    /// and a field goes in as plain text only if it is neither hidden nor crypt. Fields that exist
    /// only on a runtime subclass of T are not read.
    /// </summary>
    private WWWForm toPostParams<T>(T protocol)
    {
        Type t = typeof(T);
        var wf = new WWWForm();
        StringBuilder cmd5 = new StringBuilder();
        Dictionary<string, string> cryptDictionary = new Dictionary<string, string>();

        foreach (FieldInfo f in t.GetFields())
        {
            try
            {
                // A null field value throws here; the catch logs it and moves to the next field,
                // so that field is left out of the plain form, the hash and the crypt set alike.
                string val = f.GetValue(protocol).ToString();
                bool hide = false;
                bool crypt = false;

                // Only the first QHash attribute counts; its Hide flag keeps the value out of the
                // plain form while the value is still hashed.
                foreach (object attr in f.GetCustomAttributes(typeof(QHashAttribute), true))
                {
                    QHashAttribute qHashAttribute = attr as QHashAttribute;
                    if (qHashAttribute != null)
                    {
                        cmd5.Append(val);
                        hide = qHashAttribute.Hide;
                        break;
                    }
                }

                foreach (object attr in f.GetCustomAttributes(typeof(QCryptAttribute), true))
                {
                    if (attr is QCryptAttribute)
                    {
                        crypt = true;
                        break;
                    }
                }

                    // A field marked both QHash and QCrypt has its value hashed and placed in
                    // ahcd, but never in the plain form.
                    if (!hide && !crypt)
                        wf.AddField(f.Name, val);

                    if (crypt)
                        cryptDictionary.Add(f.Name, val);
            }
            catch (System.NullReferenceException e)
            {
                Debug.LogError(string.Format("??({1})? ?? null??.{0}", e.Message, f.Name));
            }
        }

        // EnCryptParams needs at least one pair, so ahcd is added only when some field is marked
        // QCrypt.
        if (0 < cryptDictionary.Count)
        {
            wf.AddField("ahcd", EnCryptParams(cryptDictionary));
        }

        // code is always added, even when no field is marked QHash. Its input is the hashed values
        // run together in field order; for example, QHash fields uid "7" then key "ab" hash the
        // string "7ab", so reordering those fields in a request type changes the code.
        wf.AddField("code", GetMd5Hash(cmd5.ToString()));

        return wf;
    }

    /// <summary>
    /// Runs the same reflection walk as toPostParams but produces name=value pairs joined by
    /// ampersands for a URL, ending with the code pair. QCrypt has no effect here, so a crypt field
    /// that is not hidden appears as an ordinary pair.
    /// </summary>
    private string toUriParams<T>(T protocol)
    {
        Type t = typeof(T);

        StringBuilder args = new StringBuilder();
        StringBuilder cmd5 = new StringBuilder();

        foreach (FieldInfo f in t.GetFields())
        {
            try
            {
                string val = f.GetValue(protocol).ToString();
                bool hide = false;
                // Reads every attribute on the field and stops at the first QHash one; other
                // attribute types are passed over.
                foreach (Attribute attr in f.GetCustomAttributes(true))
                {
                    QHashAttribute qHashAttribute = attr as QHashAttribute;

                    if (qHashAttribute != null)
                    {
                        cmd5.Append(val);
                        hide = qHashAttribute.Hide;
                        break;
                    }
                }

                {
                    if (!hide)
                    {
                        // Only fields declared as string are escaped; numbers and other types go
                        // out exactly as their ToString gives them.
                        if (typeof(string).Equals(f.FieldType))
                        {
                            val = WWW.EscapeURL(val);
                        }

                        args.AppendFormat("{0}={1}&", f.Name, val);
                    }
                }
            }
            catch (System.NullReferenceException e)
            {
                Debug.LogError(string.Format("??({1})? ?? null??.{0}", e.Message, f.Name));
            }
        }

        // Appending code last leaves no trailing ampersand. For example, visible fields uid 7 and
        // lv 3 give uid=7&lv=3& before this step and uid=7&lv=3&code= followed by 32 hex digits
        // after it; with no visible fields the result is only the code pair.
        args.AppendFormat("code={0}", GetMd5Hash(cmd5.ToString()));

        return args.ToString();
    }

    /// <summary>
    /// Base64 of the bytes from Encoding.Default, whose code page depends on the platform, so the
    /// same string can give different output on different machines.
    /// </summary>
    private string encode(string source)
    {
        byte[] bytes = Encoding.Default.GetBytes(source);
        return System.Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Checks the raw reply in three stages. Text not starting with an opening brace, including
    /// text with leading whitespace or a JSON array, fails as "response parse error"; an object
    /// holding ERRCODE fails with ERRCODE and ERRMSG as the two strings; anything else is mapped
    /// onto T by LitJson. Failures return default(T), which is null when T is a reference type, and
    /// that null is what the Request wrappers check.
    /// </summary>
    private T toPacking<T>(string protocol, Action<string, string> failed) where T : new()
    {
        T res = new T();
        if (!protocol.StartsWith("{"))
        {
            if (failed != null)
                failed("error", "response parse error");
            return default(T);
        }
        // SimpleJSON is used only to look for ERRCODE; the mapping below parses the same text a
        // second time with LitJson.
        var temp = SimpleJSON.JSON.Parse(protocol);
        Debug.Log(string.Format("Res: {0}", protocol));
        if (temp.IsContain("ERRCODE"))
        {
            var errCode = temp["ERRCODE"];
            // failed may be null, in which case the error is dropped and the caller only sees that
            // its success callback never runs.
            if (failed != null)
                failed(errCode, temp["ERRMSG"]);
            return default(T);
        }
        var reader = new JsonReader(protocol);
        // SkipNonMembers lets the reply carry keys for which T has no member without stopping the
        // mapping, so the server can add fields ahead of the client types.
        reader.SkipNonMembers = true;
        res = JsonMapper.ToObject<T>(reader);

        return res;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of the input with MD5 and writes each of the 16 digest bytes as two
    /// lowercase hex digits, giving 32 characters.
    /// </summary>
    static string GetMd5Hash(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString with base 16 drops leading zeros, for example 0x0A becomes "a", so
            // PadLeft(2) restores "0a"; the closing PadLeft(32) leaves the already 32-character
            // string unchanged.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }



    /// <summary>
    /// Widening conversion used by the Int32-to-Int64 importer registered in Get; every Int32 fits
    /// in an Int64.
    /// </summary>
    public static Int64 int32imp(Int32 value)
    {
        return (Int64)value;
    }

    /// <summary>
    /// Registered in Get as the importer for JSON strings bound to the six list types.
    /// </summary>
    public static T unzippedList<T>(string value)
    {
        string tstr = string.Empty;

        return JsonMapper.ToObject<T>(tstr);
    }

    /// <summary>
    /// Joins the pairs as key=value separated by ampersands, drops the last ampersand, takes the
    /// UTF-8 bytes through Zip, then Base64-encodes the bytes and URL-escapes the result. For
    /// example, pairs a=1 and b=2 give "a=1&amp;b=2", whose Base64 form "YT0xJmI9Mg==" has its two
    /// equals signs percent-escaped.
    /// </summary>
    public static string EnCryptParams(IEnumerable<KeyValuePair<string, string>> coll)
    {
        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<string, string> item in coll)
        {
            sb.AppendFormat("{0}={1}&", item.Key, item.Value);
        }
        // Removes the trailing ampersand; with an empty collection the length would go below zero
        // and throw, which is why toPostParams checks the count before calling.
        --sb.Length;

        var src = Zip(sb.ToString());

        string str64 = System.Convert.ToBase64String(src);
        return WWW.EscapeURL(str64);
    }

    /// <summary>
    /// Copies from the source's current position to its end in 4096-byte chunks, writing exactly
    /// the count each Read returned; neither stream is flushed, rewound or closed here.
    /// </summary>
    public static void CopyTo(System.IO.Stream src, System.IO.Stream dest)
    {
        byte[] bytes = new byte[4096];
        int cnt;
        while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
        {
            dest.Write(bytes, 0, cnt);
        }
    }

    /// <summary>
    /// Returns the UTF-8 bytes of value, which EnCryptParams then Base64-encodes.
    /// </summary>
    public static byte[] Zip(string value)
    {
        return Encoding.UTF8.GetBytes((value));
    }
    #endregion

    /// <summary>
    /// Exception that carries a type name in targetType; the base Exception is given no message, so
    /// that name is available only through this field.
    /// </summary>
    private class PacketParserNotFound : System.Exception
    {
        public string targetType;
        public PacketParserNotFound(string targettype)
        {
            targetType = targettype;
        }
    }
}
