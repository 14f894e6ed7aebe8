/*
 * Mirrors the player's bomb charge on a slider and on an inverted icon fill. It rebinds to the
 * player's PlayerBombInfo whenever the stage-change plane is shown, and it raises the full-charge
 * event while the bar is full.
 */
using UnityEngine;

public class BoomGaugeCharge : MonoBehaviour
{
	private GameObject Player;

	private PlayerBombInfo boomTimer;

    public UISlider filledSlider;

    public GameObject targetButton;

    public UISlicedSprite backgroundSprite;

    public UISlicedSprite completeSprite; 

    public UISlicedSprite nobombSprite;

    public UIFilledSprite filledSprite;

    public UIFilledSprite BombIconfilledSprite;

    // Use this for initialization
    void Start()
    {
        // Rebinding on the stage-change event means a replacement player object is picked up, even
        // though Update stops searching once Player is set.
        Global.PlayerInfo.GameInfo.OnShowStageChangePlane += OnBoomShowStageChangePlane;
    }

    private void OnBoomShowStageChangePlane()
    {
        Player = GameObject.FindWithTag("Player");
        if (null != Player)
        {
            ChangeBoomTimer(Player);
        }
    }

    public void ChangeBoomTimer(GameObject playership)
    {
        boomTimer = playership.GetComponent<PlayerBombInfo>();
    }

    void Update()
    {
        if ( Player == null)
        {
            Player = GameObject.FindWithTag("Player");
            if (Player != null)
            {
                boomTimer = Player.GetComponent<PlayerBombInfo>();
            }
        }

        if (boomTimer != null)
        {
            filledSlider.sliderValue = boomTimer.Percentage;
            if (BombIconfilledSprite != null)
                BombIconfilledSprite.fillAmount = 1.0f - boomTimer.Percentage;

            if (boomTimer.IsFull)
            {
                // The event is raised on every frame in which the bar is full and completeSprite
                // is still inactive, so it repeats until something activates that sprite.
                if (!completeSprite.gameObject.active)
                {
                    if (Global.PlayerInfo.GameInfo.OnBombFullCharge != null)
                        Global.PlayerInfo.GameInfo.OnBombFullCharge();
                }
            }
        }
    }

}
