/*
 * Each time the object is enabled, re-enables its button and sets the name label from the parts
 * manager title in the UI text table.
 */
using UnityEngine;

public class PartsEquip_Ani : MonoBehaviour
{
    public UILabel nameLabel;

    void Start()
    {
    }
     
    void Update()
    {
    }

    void BackgroundChange()
    {
        UIButton button = gameObject.GetComponent<UIButton>();
        button.isEnabled = true;
        nameLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Parts_Manageer_Title).Context;
    }

    void OnEnable()
    {
        BackgroundChange();
    }
}
