/*
 * Shows one gacha result entry. Init copies the five string properties into their matching labels
 * and icon sprite, skipping any widget left unassigned, then plays the result sound. Start calls
 * Init, so the strings must be set before the object starts. Each frame, Update hides the effect's
 * object once its playback time reaches its start lifetime.
 */
using UnityEngine;

public class GachaItem : MonoBehaviour {
    public UILabel ItemLevel_Label;
    public UILabel ItemEquip_Label;
    public UILabel ItemInfo_Label;
    public UILabel ItemInfo2_Label;
    public UISprite ItemIcon_Sprite;

    public UnityEngine.ParticleSystem Item_Effect;
    


    public string strLevel { get; set; }
    public string strEquip { get; set; }
    public string strItemInfo { get; set; }
    public string strItemInfo2 { get; set; }
    public string strSpriteName { get; set; }

    // Use this for initialization
    void Start ()
    {
        Init();
	}

    /// <summary>
    /// Can be called again after the strings change to refresh the display; each call plays the
    /// sound again.
    /// </summary>
    public void Init()
    {

        if (ItemLevel_Label != null)
            ItemLevel_Label.text = strLevel;

        if (ItemEquip_Label != null)
            ItemEquip_Label.text = strEquip;

        if (ItemInfo_Label != null)
            ItemInfo_Label.text = strItemInfo;

        if (ItemIcon_Sprite != null)
            ItemIcon_Sprite.spriteName = strSpriteName;

        if (ItemInfo2_Label != null)
            ItemInfo2_Label.text = strItemInfo2;

        QSoundMgr.Get.Play("Sound/Sound/Cube_Result_Obj", false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        CheckEffect();
    }

    void CheckEffect()
    {
        if (Item_Effect.gameObject.active == false)
            return;

        if (Item_Effect.time >= Item_Effect.startLifetime)
        {
            Item_Effect.gameObject.SetActiveRecursively(false);
        }
    }
}
