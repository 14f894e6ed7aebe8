/*
 * Draws the player's health bar from two fill sprites. The foreground matches current over max
 * health. The effect bar behind it drains at 0.4 per second until it meets the foreground, showing
 * recent damage. DamageInfo is looked up from the Player-tagged object and retried each frame
 * until found.
 */
using UnityEngine;

/// <summary>
/// 隶属物件:PlayeHP组件
/// </summary>
public class HUD_PlayerHp : MonoBehaviour
{
	public GameObject _fg;             
	public GameObject _Effect_Fg;
    
    private UIFilledSprite _fg_UIFilledSprite;
	private UIFilledSprite _Effect_Fg_UIFilledSprite;

   
	private float	PlayerHp;
	private float	PlayerMaxHp;
    private GameObject playerPlane;
    DamageInfo cs_DamageInfo = null;

	void	Start()
	{
        FindOB();
		_fg_UIFilledSprite = _fg.GetComponent<UIFilledSprite>();
		_Effect_Fg_UIFilledSprite = _Effect_Fg.GetComponent<UIFilledSprite>();
        
	}

	void	Update()
	{
        if ( cs_DamageInfo == null )
        {
            FindOB();
        }
        else
        {
            PlayerMaxHp = cs_DamageInfo.MaxHp;
            PlayerHp = cs_DamageInfo.CurrentHp;
        }

		if( _fg_UIFilledSprite.fillAmount < _Effect_Fg_UIFilledSprite.fillAmount )
		{
			// For example, a drop from full to half health leaves the effect bar at 1.0, and it
			// takes about 1.25 seconds to drain to 0.5. The last step can go slightly below.
			_Effect_Fg_UIFilledSprite.fillAmount -= Time.deltaTime * 0.4f;
		}

		// At full health the foreground fill is set to 1, the same value FullPlayerHpShow uses.
		if( PlayerHp == PlayerMaxHp )
		{
			// Before DamageInfo is found both values are 0, so the bar stays full and the division
			// below is skipped.
			_fg_UIFilledSprite.fillAmount = 1;
			return;
		}

		_fg_UIFilledSprite.fillAmount = PlayerHp / PlayerMaxHp;

	}

	/// <summary>
	/// Snaps both bars to the current ratio with no drain.
	/// </summary>
	public void	UpdatePlayerHpShow()
	{
        if ( cs_DamageInfo == null )
        {
            FindOB();
        }
        else
        {
            PlayerMaxHp = cs_DamageInfo.MaxHp;
            PlayerHp = cs_DamageInfo.CurrentHp;
        }

        _fg_UIFilledSprite.fillAmount = PlayerHp / PlayerMaxHp;

        _Effect_Fg_UIFilledSprite.fillAmount = PlayerHp / PlayerMaxHp;
	}

    /// <summary>
    /// Fills both bars fully, whatever health values are read.
    /// </summary>
    public void FullPlayerHpShow()
    {
        if ( cs_DamageInfo == null )
        {
            FindOB();
        }
        else
        {
            PlayerMaxHp = cs_DamageInfo.MaxHp;
            PlayerHp = cs_DamageInfo.CurrentHp;
        }

        _fg_UIFilledSprite.fillAmount = 1;

        _Effect_Fg_UIFilledSprite.fillAmount = 1;
    }

    private void FindOB()
    {
        if ( playerPlane == null )
        {
            playerPlane = GameObject.FindWithTag( "Player" );

        }

        if ( playerPlane != null )
        {
            cs_DamageInfo = playerPlane.GetComponent<DamageInfo>();
        }

        if ( cs_DamageInfo != null )
        {
            PlayerMaxHp = cs_DamageInfo.MaxHp;
            PlayerHp = cs_DamageInfo.CurrentHp;
        }
    }
    
}
