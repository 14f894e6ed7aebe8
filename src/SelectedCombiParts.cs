/*
 * Fills one parts-combination slot. Init shows an empty, non-clickable slot with the tooltip text
 * and PartsID 0. ShowDescriptions loads a part's row from the parts ability table, shows its icon,
 * usable-plane and effect text, and makes the slot clickable.
 */
using UnityEngine;

public class SelectedCombiParts : MonoBehaviour
{
    public GameObject background;
    public GameObject name;
    public GameObject icon;
    public GameObject usablePlane;
    public GameObject skill;

    public int PartsID
    {
        get;
        set;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        background.GetComponent<UISlicedSprite>().spriteName = "PARTS_COMBINE_SLOT_OFF";
        name.GetComponent<UILabel>().text = string.Empty;
        usablePlane.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText(eUIText.MSG_Parts_Mix_Tooltip1).Context;
        skill.GetComponent<UILabel>().text = string.Empty;
        icon.GetComponent<UISlicedSprite>().spriteName = "PARTS_SLOT_EMPTY";
        gameObject.GetComponent<UIButton>().enabled = false;
        // PartsID 0 marks the slot as empty.
        PartsID = 0;
    }

    public void ShowDescriptions(int partsID)
    {
        background.GetComponent<UISlicedSprite>().spriteName = "PARTS_COMBINE_SLOT_ON";
        // partsID must name a row in the parts ability table, because data is read directly.
        QDataPartsAbility data = QGameDataMgr.Get.FindPartsAbilityItem(partsID);

        icon.GetComponent<UISlicedSprite>().spriteName = data.IconResource;
        usablePlane.GetComponent<UILabel>().text = data.ScriptUsablePlane;
        // Literal backslash-n sequences in the effect text become spaces, so the text stays on one
        // line.
        skill.GetComponent<UILabel>().text = data.ScriptEffect.Replace("\\n", " ");
        gameObject.GetComponent<UIButton>().enabled = true;
        PartsID = partsID;
        Global.UtilFunction.SetPartsNameEffectStyle(name.GetComponent<UILabel>(),data);
    }

    public void DisableButton()
    {
        gameObject.GetComponent<UIButton>().enabled = false;
    }

}
