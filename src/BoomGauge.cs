/*
 * Keeps an on-screen bomb gauge in step with the player's bomb charge. Start caches the child
 * sprites, and Update finds the "Player"-tagged object, reads its PlayerBombInfo and sets this
 * object's UISlider to the charge fraction. While charging, it shows a stepped sprite picked from
 * the percentage and hides the target button. Once the charge is full, it swaps to the filled
 * gauge and shows the button.
 */
using UnityEngine;

public class BoomGauge : MonoBehaviour
{
    private GameObject Player;
    private PlayerBombInfo boomTimer;
    Transform boomGauge;
    Transform filedGauge;
    UISprite spriteGauge;
    public GameObject targetButton;

	void Start ()
    {
        // Either child may be missing; every later use of these fields checks for null first.
        boomGauge = gameObject.transform.FindChild("BombGauge");
        filedGauge = gameObject.transform.FindChild("FilledGauge");

        if (null != boomGauge)
        {
            spriteGauge = boomGauge.gameObject.GetComponent<UISprite>();
        }
    }

	void Update ()
    {
        // The player lookup is retried every frame until it succeeds. After that, boomTimer is
        // fetched only on that one frame, so it stays null if the player has no PlayerBombInfo.
        if( null == Player)
        {
            Player = GameObject.FindWithTag("Player");
            if ( null != Player)
            {
                boomTimer = Player.GetComponent<PlayerBombInfo>();
            }
        }

        if ( null != boomTimer)
        {
            UISlider gauge = this.GetComponent<UISlider>();
            gauge.sliderValue = boomTimer.Percentage;

            if (!boomTimer.IsFull)
            {
                // Turns the charge into a sprite step. For example, Percentage 0.5 gives 0.5 × 19
                // = 9.5, which floors to 9; a fraction in [0,1] maps to steps 0 through 19.
                int spriteNum = (int)Mathf.Floor(boomTimer.Percentage * 19.0f);
                ChangeUI(spriteNum);

                // 타겟버튼이 존재하면 비활성화
                if (null != targetButton)
                {
                    targetButton.gameObject.SetActiveRecursively(false);
                }
            }

            else
            {
                FullGauge();
            }
        }
    }

    private void ChangeUI(int spriteNum)
    {
        if (null != boomGauge)
        {
            if (!boomGauge.gameObject.active)
            {
                boomGauge.gameObject.SetActiveRecursively(true);
            }

            if (null != spriteGauge)
            {
                // The "00" format pads to two digits, so step 9 becomes "INGAME_HUD_BOMB_09".
                spriteGauge.spriteName = string.Format("INGAME_HUD_BOMB_{0:00}", spriteNum);
            }
        }

        if (null != filedGauge)
        {
            filedGauge.gameObject.SetActiveRecursively(false);
        }
    }

    private void OnSliderChange(float value)
    {
    }

    /// <summary>
    /// Reverses the toggles in ChangeUI and shows the target button that the charging branch hides.
    /// </summary>
    private void FullGauge()
    {
        if (null != filedGauge)
        {
            filedGauge.gameObject.SetActiveRecursively(true);
        }

        if (null != boomGauge)
        {
            boomGauge.gameObject.SetActiveRecursively(false);
        }

        if ( null != targetButton)
        {
            targetButton.gameObject.SetActiveRecursively(true);
        }
    }

}
