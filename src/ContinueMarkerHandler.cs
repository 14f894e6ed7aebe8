/*
 * Shows one plane icon per allowed continue and swaps one icon to a background sprite each time
 * the game reports a continue.
 */
using System.Collections.Generic;

public class ContinueMarkerHandler : UnityEngine.MonoBehaviour {
    private Stack<UISprite> chanceIcon = new Stack<UISprite>();

    void Start() {
        int continueMax = Global.PlayerInfo.GameInfo.ContinueMax;
        for (int i = 0; i < 2; i++) {
            UISprite sprite = transform.FindChild(string.Format("ICO_PLANE{0}", i + 1)).GetComponent<UISprite>();

            if (i >= continueMax) {
                sprite.enabled = false;
            }
            else {
                // Icons are pushed in index order, so with ContinueMax 2 the first continue marks
                // ICO_PLANE2 and then ICO_PLANE1; once the stack is empty, further continues
                // change nothing.
                chanceIcon.Push(sprite);
            }
        }

        Global.PlayerInfo.GameInfo.OnContinueGame += OnContinueGame;
    }

    void OnContinueGame() {
        if (chanceIcon.Count > 0) {
            chanceIcon.Pop().spriteName = "INGAME_PLANE_BG";
        }
    }
}
