/*
 * Resets the shared combo count to 0 at Start and then draws it each frame as comma-grouped text.
 * The panel is disabled while the count is below 1.
 */
using UnityEngine;

public class ComboUI : MonoBehaviour
{
    private tk2dTextMesh comboText;
    private UIPanel comboPanel;

    void Start()
    {
        Global.PlayerInfo.GameInfo.Combo = 0;
        comboText = transform.FindChild("ComboNumber").GetComponent<tk2dTextMesh>();
        comboPanel = GetComponent<UIPanel>();
    }

    void Update()
    {
        if (Global.PlayerInfo.GameInfo.Combo < 1)
        {
            // The text is cleared and committed so the tk2d mesh rebuilds before the panel is
            // disabled.
            comboText.text = string.Empty;
            comboText.Commit();
            comboPanel.enabled = false;
            return;
        }
        comboPanel.enabled = true;
        comboText.text = Global.UtilFunction.AddComaString(Global.PlayerInfo.GameInfo.Combo).ToString();   // 콤보 변수를 넣으면 된다.
        comboText.Commit();
    }
}
