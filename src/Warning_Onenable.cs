/*
 * Finds the buy panel once in Awake, shows it whenever this object is enabled and closes it when
 * the object is disabled.
 */
using UnityEngine;

public class Warning_Onenable : MonoBehaviour {

    GameObject _Warning_BuyDaZhaoPanel;
    Warning_BuyDaZhaoPanel Script_Warning_BuyDaZhaoPanel;

    void Awake()
    {
        if (_Warning_BuyDaZhaoPanel == null)
            _Warning_BuyDaZhaoPanel = GameObject.Find("UIRoot/MainUICamera/Stretch/Warning_BuyDaZhaoPanel");

        if (_Warning_BuyDaZhaoPanel != null)
            Script_Warning_BuyDaZhaoPanel = _Warning_BuyDaZhaoPanel.GetComponent<Warning_BuyDaZhaoPanel>();
    }

    void OnEnable()
    {
        if (Script_Warning_BuyDaZhaoPanel != null)
        {
            Script_Warning_BuyDaZhaoPanel.Show();
        }
    }


    void OnDisable()
    {
        if (Script_Warning_BuyDaZhaoPanel != null)
            Script_Warning_BuyDaZhaoPanel.CloseDialog();
    }
}
