/*
 * Stateless helpers for scene-graph lookups by tag or name, top-down play-field math on the x/z
 * plane, string formatting and hex conversion, lookup tables from plane or part ids to groups,
 * boss hit and HP-bar handling, stage id computation and parts-effect spawning. Methods read
 * shared game state through Global, SetupDataInfo and Camera.mainCamera but keep none of their
 * own, so one instance can be reused freely. The camera helpers chain: ContainsCamera uses
 * ScreenArea, which uses CameraMinZ.
 */
using UnityEngine;

public class UtilFunc
{
    public UtilFunc()
    {
    }

    public bool IsWarpRestTime()
    {
        return false;
    }
    
    /// <summary>
    /// Returns a signed yaw in degrees, ignoring height, between world +Z and the direction from to
    /// back toward from. cross.y equals -del.x, so targets on the +x side give negative angles. For
    /// example, to one unit right of from gives cos 0 and 90, negated to -90. to straight ahead on
    /// +z gives cos -1 and 180, negated to -180 because cross.y is 0. Equal points normalize to a
    /// zero vector and also yield -90.
    /// </summary>
    public float ConstAngle(Vector3 from, Vector3 to)
    {
        Vector3 del = to - from;
        del.y = 0.0f;
        del.Normalize();
        float cos = Vector3.Dot(new Vector3(0.0f, 0.0f, 1.0f), -del);
        Vector3 cross = Vector3.Cross(del, new Vector3(0.0f, 0.0f, 1.0f));
        float radian = Mathf.Acos(cos);
        float angle = radian * 180.0f / Mathf.PI;
        if (cross.y <= 0.0f) angle = -angle;
        return angle;
    }

    /// <summary>
    /// Walks up the hierarchy starting with dstObject itself and returns the first object whose tag
    /// equals parentName. It returns null when the root is reached without a match.
    /// </summary>
    public GameObject GetParentObjTag(GameObject dstObject ,string parentName)
    {
        if (dstObject == null)
        {
            return null;
        }
        if (dstObject.tag.Equals(parentName) )
        {
            return dstObject;
        }
        if (dstObject.transform.parent == null)
        {
            return null;
        }
        if (dstObject.transform.parent.gameObject.tag.Equals(parentName))
        {
            return dstObject.transform.parent.gameObject;
        }
        else
        {
            return GetParentObjTag(dstObject.transform.parent.gameObject, parentName);
        }
    }

    /// <summary>
    /// Depth-first, pre-order search by exact name that includes dstObject itself. Children are
    /// tried in index order and the first match wins, so a duplicate name deep in an earlier branch
    /// is found before a shallower one in a later branch.
    /// </summary>
    public GameObject GetChild(GameObject dstObject, string childName)
    {
        if (dstObject == null) return null;
        if (dstObject.name == childName)
        {
            return dstObject;
        }
        for (int i = 0; i < dstObject.transform.GetChildCount(); i++)
        {
            Transform child = dstObject.transform.GetChild(i);
            GameObject retObj = GetChild(child.gameObject, childName);
            if (null != retObj)
            {
                return retObj;
            }
        }
        return null;
    }

    /// <summary>
    /// Each of the three scene lookups finds its root by name with GameObject.Find, which only sees
    /// active objects, and returns null when that root is absent.
    /// </summary>
    public GameObject GetChild_AtLobby(string childName)
    {
        GameObject go = GameObject.Find("LobbyPanel");

        if (null == go) return null;

        return GetChild(go, childName);

    }

    public GameObject GetChild_AtLogin(string childName)
    {
        GameObject go = GameObject.Find("Panel");
        if (null == go) return null;

        return GetChild(go, childName);
    }

    public GameObject GetChild_AtMainGame(string childName)
    {
        GameObject go = GameObject.Find("MainUICamera");
        if (null == go) return null;

        return GetChild(go, childName);
    }
    
    /// <summary>
    /// Tests only x and z, ignoring y and the height of the bounds. Points exactly on an edge count
    /// as inside.
    /// </summary>
    public bool OutOfBound(Bounds bounds, Vector3 checkPos)
    {
        if (checkPos.x > bounds.max.x || checkPos.x < bounds.min.x)
        {
            return true;
        }
        if (checkPos.z > bounds.max.z || checkPos.z < bounds.min.z)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The bottom edge of the visible area in world z lies 640 below the main camera, half of the
    /// 1280 height used by ScreenArea, so the area is centred on the camera.
    /// </summary>
    public float CameraMinZ
    {
        get { return (Camera.mainCamera.transform.position.z - 640.0f); }
    }

    public Rect ScreenArea
    {
        // The rect's y axis carries world z: x spans -360 to 360 and z spans CameraMinZ to
        // CameraMinZ + 1280.
        get { return new Rect(-360.0f, CameraMinZ, 720.0f, 1280.0f); }//default width, height
    }

    /// <summary>
    /// Treats pos as a square of half-size radius on the x/z plane and returns true when it
    /// overlaps ScreenArea, comparing z with the rect's y range. For example, with the camera at z
    /// 0 the area covers z -640 to 640. A pos at z 660 with radius 30 still overlaps, while radius
    /// 10 does not.
    /// </summary>
    public bool ContainsCamera(Vector3 pos, float radius)
    {
        Rect rect = ScreenArea;
        if (pos.z - radius > rect.yMax) return false;
        if (pos.z + radius < rect.yMin) return false;
        if (pos.x - radius > rect.xMax) return false;
        if (pos.x + radius < rect.xMin) return false;
        return true;
    }

    /// <summary>
    /// Each char becomes its code in lowercase hex, padded to at least two digits, so "AZ" gives
    /// "415a". Chars above 0xFF produce three or four digits, so a round trip through HexToString
    /// holds only for codes up to 0xFF.
    /// </summary>
    public string StringToHex(string asciiString)
    {
        string hex = string.Empty;
        foreach (char c in asciiString)
        {
            int tmp = c;
            hex += string.Format("{0:x2}", System.Convert.ToUInt32(tmp.ToString()));
        }

        return hex;
    }

    /// <summary>
    /// Consumes two hex digits per char from the front, in either case, so "415a" gives "AZ". An
    /// empty input returns an empty string. An odd-length input throws once a single digit is left,
    /// since Substring(0, 2) runs past the end.
    /// </summary>
    public string HexToString(string HexValue)
    {
        string StrValue = string.Empty;        
        while (HexValue.Length > 0)
        {
            StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
            HexValue = HexValue.Substring(2, HexValue.Length - 2);
        }       
        return StrValue;
    }


    /// <summary>
    /// Group separators come from the current culture. With a comma separator, 1234567 gives
    /// "1,234,567" and 0 gives "0". The float overload keeps at most two decimals with rounding, so
    /// 1234.567 gives "1,234.57" and 5.0 gives "5".
    /// </summary>
    public string AddComaString(int value)
    {
        return string.Format("{0:#,##0}", value);
    }
    public string AddComaString(long value)
    {
        return string.Format("{0:#,##0}", value);
    }
    public string AddComaString(float value)
    {
        return string.Format("{0:#,##0.##}", value);
    }

    /// <summary>
    /// Keeps the first num chars and appends "...", so ("abcdef", 3) gives "abc...". Strings no
    /// longer than num come back unchanged.
    /// </summary>
    public string GetShortString(string dst, int num)
    {
        if (dst.Length <= num) return dst;

        string ret = string.Empty;
        for (int i = 0; i < num; i++)
        {
            ret += dst[i];
        }
        ret += "...";
        return ret;
    }
    
    /// <summary>
    /// Replaces every [MyName] with the logged-in player's name and every [FriendName] with the
    /// given friend name.
    /// </summary>
    public string GetSNSString(string ori, string friendname)
    {
        string ret = "";
        ret = ori.Replace("[MyName]", Global.PlayerInfo.UserName);
        ret = ret.Replace("[FriendName]", friendname);
        return ret;
    } 
    
    //Block filter
    public bool IsMsgBlock(string friend_id)
    {
        return false;
    }
    
    /// <summary>
    /// Works as a whitelist: the listed old and custom types are known and return false, and any
    /// other value returns true.
    /// </summary>
    public bool IsUndefinedMsgType(eMessageType type)
    {
        switch (type)
        {
            //old type.
            case eMessageType.Start:
            case eMessageType.NormalBox:
            case eMessageType.GoldBox:
            case eMessageType.GroupInvite:
            case eMessageType.Core:
            case eMessageType.Crystal:
            case eMessageType.Item:
            case eMessageType.GM:
            case eMessageType.CrystalCard:
            case eMessageType.InviteCard:
            //custom type.
            case eMessageType.RCubeTicket:
            case eMessageType.SCubeTicket:
            case eMessageType.ACubeTicket:
            case eMessageType.AllCubeTicket:
            case eMessageType.GoldCubeTicket:
            case eMessageType.WakeUpPackage:
                return false;
            default: return true;
        }
    }

    /// <summary>
    /// Maps each numbered plane variant to its family. DarkSoul1 and HolyAvenger1 share the Soul
    /// group, and any type not listed returns None.
    /// </summary>
    public MAIN_PLANE_GROUP GetPlayerGroup(MAIN_PLANE_TYPE _type)
    {
        switch (_type)
        {
            case MAIN_PLANE_TYPE.Angel1:
            case MAIN_PLANE_TYPE.Angel2:
            case MAIN_PLANE_TYPE.Angel3:
            case MAIN_PLANE_TYPE.Angel4:
            case MAIN_PLANE_TYPE.Angel5:
                return MAIN_PLANE_GROUP.Angel;
            case MAIN_PLANE_TYPE.Claymore1:
            case MAIN_PLANE_TYPE.Claymore2:
            case MAIN_PLANE_TYPE.Claymore3:
            case MAIN_PLANE_TYPE.Claymore4:
            case MAIN_PLANE_TYPE.Claymore5:
                return MAIN_PLANE_GROUP.Claymore;
            case MAIN_PLANE_TYPE.Ghost1:
            case MAIN_PLANE_TYPE.Ghost2:
            case MAIN_PLANE_TYPE.Ghost3:
            case MAIN_PLANE_TYPE.Ghost4:
                return MAIN_PLANE_GROUP.Ghost;
            case MAIN_PLANE_TYPE.Huntress1:
            case MAIN_PLANE_TYPE.Huntress2:
            case MAIN_PLANE_TYPE.Huntress3:
            case MAIN_PLANE_TYPE.Huntress4:
                return MAIN_PLANE_GROUP.Huntress;
            case MAIN_PLANE_TYPE.Saver1:
            case MAIN_PLANE_TYPE.Saver2:
            case MAIN_PLANE_TYPE.Saver3:
            case MAIN_PLANE_TYPE.Saver4:
            case MAIN_PLANE_TYPE.Saver5:
                return MAIN_PLANE_GROUP.Saver;
            case MAIN_PLANE_TYPE.Shooter1:
            case MAIN_PLANE_TYPE.Shooter2:
            case MAIN_PLANE_TYPE.Shooter3:
            case MAIN_PLANE_TYPE.Shooter4:
                return MAIN_PLANE_GROUP.Shooter;
            case MAIN_PLANE_TYPE.SilverHawk1:
            case MAIN_PLANE_TYPE.SilverHawk2:
            case MAIN_PLANE_TYPE.SilverHawk3:
            case MAIN_PLANE_TYPE.SilverHawk4:
            case MAIN_PLANE_TYPE.SilverHawk5:
                return MAIN_PLANE_GROUP.SilverHawk;
            case MAIN_PLANE_TYPE.SkyWing1:
            case MAIN_PLANE_TYPE.SkyWing2:
            case MAIN_PLANE_TYPE.SkyWing3:
            case MAIN_PLANE_TYPE.SkyWing4:
            case MAIN_PLANE_TYPE.SkyWing5:
                return MAIN_PLANE_GROUP.SkyWing;
            case MAIN_PLANE_TYPE.TopGun1:
            case MAIN_PLANE_TYPE.TopGun2:
            case MAIN_PLANE_TYPE.TopGun3:
            case MAIN_PLANE_TYPE.TopGun4:
                return MAIN_PLANE_GROUP.TopGun;
            case MAIN_PLANE_TYPE.Volcano1:
            case MAIN_PLANE_TYPE.Volcano2:
            case MAIN_PLANE_TYPE.Volcano3:
            case MAIN_PLANE_TYPE.Volcano4:
                return MAIN_PLANE_GROUP.Volcano;
            case MAIN_PLANE_TYPE.DarkSoul1:
            case MAIN_PLANE_TYPE.HolyAvenger1:
                return MAIN_PLANE_GROUP.Soul;
            default:
                return MAIN_PLANE_GROUP.None;
        }
    }

    /// <summary>
    /// Groups by the hundreds using integer division: 1050 gives 10 (Saver) and 1699 gives 16
    /// (Soul). Any value outside 1000 to 1699, including negatives, falls to None.
    /// </summary>
    public MAIN_PLANE_GROUP GetPartsBaseGroup(int planeBaseGroup)
    {
        switch(planeBaseGroup / 100)
        {
            case 10:
                return MAIN_PLANE_GROUP.Saver;
            case 11:
                return MAIN_PLANE_GROUP.SkyWing;
            case 12:
                return MAIN_PLANE_GROUP.Claymore;
            case 13:
                return MAIN_PLANE_GROUP.SilverHawk;
            case 14:
                return MAIN_PLANE_GROUP.Angel;
            case 15:
                return MAIN_PLANE_GROUP.Ghost;
            case 16:
                return MAIN_PLANE_GROUP.Soul;
            default:
                return MAIN_PLANE_GROUP.None;
        }
    }

    /// <summary>
    /// A laser bullet from either component reports a hit at the target's own z minus 50, or minus
    /// 80 for a boss, instead of the raw hit z, while keeping the hit x. For example, a boss at z
    /// 400 gives z 320. Other attackers keep the hit x and z. Y is fixed at 5 in both cases.
    /// </summary>
    public Vector3 GetHitPositionCheckLaserTypeBullet(DamageInfo.DamageResult damageResult, GameObject myObject, bool isBoss = false)
    {

        PlayerLaserMainBullet laserMainBullet = damageResult.attacker.GetComponent<PlayerLaserMainBullet>();
        LaserPlayerSubBullet  laserSubBullet = damageResult.attacker.GetComponent<LaserPlayerSubBullet>();

        if ((laserMainBullet != null) || (laserSubBullet != null))
        {
            float buf = 0.0f;
            float zAdder = 0.0f;
            if (isBoss)
            {
                buf = damageResult.hitPosition.x - myObject.transform.position.x;
                zAdder = -30.0f;
            }

            if (laserMainBullet != null)
                buf = 0.0f;

            return new Vector3(damageResult.hitPosition.x, 5.0f, myObject.transform.position.z - 50.0f + zAdder);
        }

        return new Vector3(damageResult.hitPosition.x, 5.0f, damageResult.hitPosition.z);
    }

    /// <summary>
    /// Nothing happens without a DamageInfo or while its Imotal flag is set. Otherwise the damage
    /// goes to the BossAttackBehavior HP bar when one is assigned, and also to BossPartBehavior
    /// when that component is present, so an object with both updates both bars.
    /// </summary>
    public void ReceiveDamageBossHPBar(int damage, GameObject obj)
    {
        var info = obj.GetComponent<DamageInfo>();

        if(info == null)
            return;
        
        var hp1_Boss = obj.GetComponent<BossAttackBehavior>();
        if (hp1_Boss != null && hp1_Boss.BossHpBar != null && info.Imotal == false)
        {
            hp1_Boss.BossHpBar.ReceiveDamage(damage, true);
        }
        var hp3_Boss = obj.GetComponent<BossPartBehavior>();
        if (hp3_Boss && info.Imotal == false)
        {
            hp3_Boss.ReceiveDamageHPBar(damage);
        }
    }

    /// <summary>
    /// Only a BossHeavyGunnerBehavior component marks the boss as hell mode.
    /// </summary>
    public bool IsHellModeBoss(GameObject bossObject)
    {
        if (bossObject.GetComponent<BossHeavyGunnerBehavior>() != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Looks up the appear data of the special-stage boss tied to the furthest story stage the
    /// player has passed. In ModeLevel 1, each stageLevel above 1 adds 31, so stageLevel 3 with
    /// data Stage 5 gives 62 + 5 = 67. Other mode levels return Stage alone, and missing data
    /// returns 0.
    /// </summary>
    public int GetBestWarpStage()
    {
        int iStageID = 0;
        
        QDataBossApper dataBossApper = Global.GameDataMgr.FindBossAppearData((int)Global.PlayerInfo.GetSpecialStageBossID(Global.PlayerInfo.nPassMaxStoryStageID));

        if (dataBossApper != null)
        {
            int nStageLev = 0;
            if (SetupDataInfo.Get.ModeLevel == 1)
            {
                nStageLev = (Global.PlayerInfo.stageLevel - 1) * 31;
            }

            return iStageID = nStageLev + dataBossApper.Stage;
        }

        return iStageID;
    }

    /// <summary>
    /// Uses the same stage computation as GetBestWarpStage, but for an explicit boss index.
    /// </summary>
    public int GetStageIDByBossIdx(int nBossIndx)
    {
        int iStageID = 0;
        
        QDataBossApper dataBossApper = Global.GameDataMgr.FindBossAppearData(nBossIndx);

        if (dataBossApper != null)
        {
            int nStageLev = 0;
            if (SetupDataInfo.Get.ModeLevel == 1)
            {
                nStageLev = (Global.PlayerInfo.stageLevel - 1) * 31;
            }

            return iStageID = nStageLev + dataBossApper.Stage;
        }

        return iStageID;
    }
    
    public void AddPartsEffect(GameObject PlayerShip)
    {
        if(PlayerShip == null)
        {
            return;
        }

        MainShipInfo shipInfo;

        // Inside MainGameScene the ship comes from the in-game session info; elsewhere it is the
        // player's current ship. The left part effect goes 80 units toward -x and the right one 80
        // units toward +x.
        if(Application.loadedLevelName == "MainGameScene")
        {
            shipInfo = Global.PlayerInfo.GameInfo.CurrentMainShip;
        }
        else
        {
            shipInfo = Global.PlayerInfo.CurrentMainShip;
        }

        SpawnPartsEffect(PlayerShip, shipInfo.LeftPartsEffectResource(), true);
        SpawnPartsEffect(PlayerShip, shipInfo.RightPartsEffectResource(), false);
    }

    private void SpawnPartsEffect(GameObject target, PARTS_EFFECT_RESOURCE resourceName, bool isLeft)
    {
        if((target == null) || (resourceName == PARTS_EFFECT_RESOURCE.NONE) )
        {
            return;
        }

        GameObject spawnPartsParticle;
        
         GameObject pParticle = null;
         // Only the blue and orange rare resources have a preloaded particle. Any other non-NONE
         // value, or an empty preloader field, logs an error and spawns nothing.
         switch (resourceName)
         {
             case PARTS_EFFECT_RESOURCE.Parts_Rare_effect_Blue:
                 pParticle = Global.PrefabMgr.preloader.PartsParticle_blue;
                 break;
             case PARTS_EFFECT_RESOURCE.Parts_Rare_effect_Orange:
                 pParticle = Global.PrefabMgr.preloader.PartsParticle_orange;
                 break;
         }

        if(pParticle == null)
        {
            Debug.LogError("PARTS_EFFECT_RESOURCE Dosen't Exist Effect");
            return;
        }

        int xAdder    = 80;
        if(isLeft)
        {
            xAdder *= -1;
        }

        // The effect is placed at the ship's x plus the side offset, y 0 and the ship's z.
        // Assigning the parent afterwards keeps that world position, and the effect then follows
        // the ship.
        spawnPartsParticle = Global.PrefabMgr.EnemySpawn(pParticle.transform);

        Vector3 IconPos = target.transform.position;
        spawnPartsParticle.transform.position = new Vector3(IconPos.x + xAdder, 0.0f, IconPos.z);
        spawnPartsParticle.transform.parent = target.transform;
    }

    ///Parts SmallUI////////////////////////////
    public void SetPartsNameEffectStyle(UILabel uiLabel, QDataPartsAbility parts)
    {
        uiLabel.text = parts.ScriptName;
        // Non-R grades reset the style to None, so a reused label does not keep the outline from
        // an earlier R-grade part.
        if (parts.GetPartsGrade() == PARTS_GRADE.R)
        {
            uiLabel.effectStyle = UILabel.Effect.Outline;
            uiLabel.effectColor = Global.ColorInPartsRGradeTitle;
        }
        else
        { 
            uiLabel.effectStyle = UILabel.Effect.None; 
        }
    }
}
