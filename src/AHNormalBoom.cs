/*
 * Drives an in-game air-bomb button with a 10-second cooldown and a charge count kept in
 * Global.PlayerInfo.GameInfo's slow-chance value. A click spends one charge and fires
 * PlayerBomb.OnAirBombing. With no charges left, a click instead starts a store purchase and locks
 * the button until the success or failure handler runs. A successful purchase, or the crystal
 * purchase path, adds four charges and fires the bomb at once without spending one. Update counts
 * the cooldown down and refreshes the charge label every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SealSDK.Web.GameInterfaces.GamePlay;

public class AHNormalBoom : MonoBehaviour
{
	public	UILabel	CountDown_Num;
	public UILabel HasCount;
	public GameObject m_pDaZhaoDisableImg;
	/// <summary>
	/// Cooldown length in seconds. CountDown is loaded with it after each bomb, and Update counts
	/// it back down to zero.
	/// </summary>
	private	float	CountDownNeedTime = 10f;
	private	float	CountDown;
	
	GameObject m_GamePlayer;										// player object

	PlayerBomb	AHPlayerBomb;

	/// <summary>
	/// True while a store purchase is pending. OnClick_AirBomb ignores clicks until either purchase
	/// handler clears it.
	/// </summary>
	public bool m_bLockNormalBoomClick;

	public GameObject Panel_Buy;
	public UILabel LabelContent;
	public GameObject ButtonCrystalBuy;
	public GameObject ButtonBuy;


	void Start()
	{
		m_bLockNormalBoomClick = false;

		if ( m_GamePlayer == null )
		{
			m_GamePlayer = GameObject.FindGameObjectWithTag("Player");
		}
		if( null != m_GamePlayer)
			AHPlayerBomb = m_GamePlayer.GetComponent<PlayerBomb>();


		CountDown_Num.gameObject.SetActive( false );

		Panel_Buy.SetActive( false );
	}
	
	void	Update()
	{
		if( CountDown > 0 )
		{
			CountDown -= Time.deltaTime;

			CountDown_Num.gameObject.SetActive( true );
			// The cast truncates, so 9.98 seconds shows as "9" and the last fraction of a second
			// shows "0".
			CountDown_Num.text = ((int)CountDown).ToString();
			m_pDaZhaoDisableImg.SetActive( true );
			// On the frame the countdown passes zero, it is clamped to 0 and the cooldown visuals
			// are hidden, so the outer check stops running until the next bomb.
			if ( CountDown < 0 )
			{
				CountDown = 0;
				CountDown_Num.gameObject.SetActive( false );
				m_pDaZhaoDisableImg.SetActive( false );
			}
		}

		int nHasCount = Global.PlayerInfo.GameInfo.SlowChance;
		HasCount.text = nHasCount.ToString();

	}

	private IEnumerator OnDelayRecord( string Sname )
	{
		yield return new WaitForSeconds( 0.5f );
		SkyNet.Track_sClickAirBomOrDaZhaoUI( Sname );
	}
	
	void OnClick()
	{
		if( CountDown > 0 )
		{
			return;
		}
		
		// The coroutine records the click half a second later, while the bomb logic below runs
		// immediately.
		StartCoroutine( OnDelayRecord( "AirBom" ) );

		OnClick_AirBomb();

	}

	/// <summary>
	/// Fires without checking or spending a charge.
	/// </summary>
	public void UseAirBomb()
	{
		if( null != AHPlayerBomb )
		{
			CountDown = CountDownNeedTime;
			AHPlayerBomb.OnAirBombing();
		}	
	}

	/// <summary>
	/// Handles a store success. Unsubscribing both events first means one purchase is answered
	/// once, and the lock is released even when the purchase was not for this button.
	/// </summary>
	public void OnSkyNetPurchaseAirBomb( string featureID )
	{
		//这个时候已经购买成功了所以要给道具

		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
		int m_CurrentCount = 0;

		m_bLockNormalBoomClick = false;

		if( !SkyNet.ExtraData.Equals( "AirBomb" ) )
		{
			//购买的不是空炸道具那就返回
			return;
		}

		if ( featureID.Equals( SkyNet.ProductsEnum.Starter_Pack.ToString() ) )
		{
			//先给游戏币加上统一的商品数量
			int currentSlowChance = Global.PlayerInfo.GameInfo.GetSlowChance();
			// Four charges are added and the bomb below fires without spending one, so all four
			// remain.
			Global.PlayerInfo.GameInfo.SetSlowChance( currentSlowChance + 4 );
			
			//模拟按下按钮吧,直接留在游戏里面.
			if( null != AHPlayerBomb )
			{
				CountDown = CountDownNeedTime;

				//购买完成之后显示购买成功的UISprite
				QUseNetworkHelper.Get.ShowBuyOK();
				AHPlayerBomb.OnAirBombing();
			}
		}
		
	}

	public void OnSkyNetPurchaseFailed( string sItemID )
	{
		m_bLockNormalBoomClick = false;
		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

		//购买失败显示购买失败的UISprite
		QUseNetworkHelper.Get.ShowBuyFail();
	}

	void OnClosepanelBuy()
	{
		Panel_Buy.SetActive( false );
		// Closing the panel sets the time scale back to 1, resuming normal game speed.
		Time.timeScale = 1;
		
	}
	
	
	void OnClick_AirBomb()
	{
		if( m_bLockNormalBoomClick )
		{
			return;
		}

			
		if ( AHPlayerBomb == null )
		{
            if(GameObject.FindWithTag("Player") !=null)
			    AHPlayerBomb = GameObject.FindWithTag("Player").GetComponent<PlayerBomb>();
		}
		
		if ( AHPlayerBomb == null )
		{
			Debug.LogError( "playerBomb is null_____" );
			return;
		}

		int nCurrentCount = Global.PlayerInfo.GameInfo.GetSlowChance();
		if( ( nCurrentCount ) <= 0 )
		{
			// Removing before adding keeps each handler subscribed at most once, even after
			// repeated clicks.
			SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
			SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
			SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseAirBomb;
			SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;
			m_bLockNormalBoomClick = true;
			SkyNet.PurchaseProduct_WithsExtraData( SkyNet.ProductsEnum.Starter_Pack.ToString(), "AirBomb" );
			Debug.LogError( "__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____" );
		}
		else
		{
			// Spends one charge, so 3 becomes 2. A PlayerBomb was confirmed above, so the bomb
			// fires right after.
			Global.PlayerInfo.GameInfo.SetSlowChance( nCurrentCount - 1 );
			if ( AHPlayerBomb != null )
			{
				AHPlayerBomb.OnAirBombing();
				CountDown = CountDownNeedTime;
			}
		}
		
	}

	/// <summary>
	/// Crystal path: adds four charges, then fires the bomb and closes the buy panel. The last two
	/// steps happen only when a PlayerBomb is cached.
	/// </summary>
	public void OnCrystalPurchaseAirBomb()
	{
		//使用水晶完成之后获得冲击道具
		int currentSlowChance = Global.PlayerInfo.GameInfo.GetSlowChance();
		Global.PlayerInfo.GameInfo.SetSlowChance( currentSlowChance + 4 );
		
		//模拟按下按钮吧,直接留在游戏里面.
		if( null != AHPlayerBomb )
		{
			CountDown = CountDownNeedTime;
			AHPlayerBomb.OnAirBombing();

			OnClosepanelBuy();
		}

	}

	/// <summary>
	/// Starts the same store purchase as an empty-charge click, but from the buy panel, and closes
	/// the panel straight away. The result arrives later through the two handlers.
	/// </summary>
	public void OnPurchaseAirBomb()
	{
		
		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
		SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseAirBomb;
		SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;
		m_bLockNormalBoomClick = true;
		SkyNet.PurchaseProduct_WithsExtraData( SkyNet.ProductsEnum.Starter_Pack.ToString(), "AirBomb" );
		Debug.LogError( "__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____" );

		OnClosepanelBuy();
	}
}
