/*
 * Each frame, finds the tagged player once it exists and shows its bomb timer as an icon fill.
 */
using UnityEngine;

/// <summary>
/// 设置主飞机大招的类型,之后会显示相应的UI图标
/// </summary>
public class AHSetDaZhaoType : MonoBehaviour
{
	private GameObject       Player;                                         // player object
    private PlayerBombInfo   boomTimer;

	public UIFilledSprite BombIconfilledSprite;

	void	Update()
	{
		if( Player == null )
		{
			Player = GameObject.FindWithTag("Player");

			if( Player != null )
			{
				boomTimer = Player.GetComponent<PlayerBombInfo>();
			}
			
		}
		
		if( boomTimer != null && BombIconfilledSprite != null )
		{
			// The fill is the inverse of the timer's Percentage, so 0.25 gives 0.75.
			BombIconfilledSprite.fillAmount = 1.0f - boomTimer.Percentage;
		}
	}
}
