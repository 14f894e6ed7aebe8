/*
 * Drives the bomb button and its gauge sprites from the game's bomb events, and decides what a
 * click does. A click can fire a fully charged bomb, spend a stored bomb chance, or buy more
 * chances through the SkyNet store. Firing a bomb starts a ten-second cooldown, shown in Update,
 * during which clicks are ignored. Purchase success and failure handlers are subscribed just
 * before each purchase starts and removed when it ends. m_bNowIsUseDaZhao blocks a second purchase
 * while one is in progress.
 */
using UnityEngine;
using System.Collections;

public class PlayerBombEventHandler : MonoBehaviour
{
    private PlayerBomb playerBomb = null;
    GameObject button = null;
    GameObject gauge = null;
    GameObject disableImage = null;

	BoxCollider colider = null;
	GameObject BackSprite = null;
	GameObject CompleteSprite = null;
	GameObject DisableSprite = null;
	GameObject FilledSprite = null;

    public GameObject m_pDaZhaoEnableHintImgRoot = null;
    public GameObject m_pDaZhaodisableImg = null;
    public UILabel CountDown_Num = null;
    public UILabel HasCount = null;
    public bool m_bNowIsUseDaZhao = false;
    public GameObject Panel_BuyBomb = null;
    public UILabel LabelContent = null;
    public GameObject ButtonCrystalBuy = null;
    public GameObject ButtonBuy = null;

    /// <summary>
    /// Remaining cooldown in seconds. Zero means a click is accepted.
    /// </summary>
    float CountDown = 0.0f;
    /// <summary>
    /// Real-time timestamp of the last bomb use, kept only to log how long a full charge took.
    /// </summary>
    float usebombTime = 0.0f;
    bool IsUseBomb = true;
    float CountDownNeedTime = 10.0f;

    // Use this for initialization
    void Start()
    {
        m_bNowIsUseDaZhao = false;

        // Uses real time, unaffected by the time scale, so the charge duration logged in
        // OnBombFullCharge counts paused time too.
        usebombTime = Time.realtimeSinceStartup;

        Transform ButtonSub = this.transform.FindChild("Bomb Button");
        if (ButtonSub != null)
        {
            button = ButtonSub.gameObject;
        }

        Transform GaugeSub = this.transform.FindChild("Bomb Gauge");
        if (GaugeSub != null)
        {
            gauge = GaugeSub.gameObject;
        }

        Transform DisableSub = this.transform.FindChild("Disable Image");
        if (DisableSub != null)
        {
            disableImage = DisableSub.gameObject;
            disableImage.SetActiveRecursively(false);
        }

        // These sprites are looked up through the main game rather than under this object, and
        // each may be missing. The event handlers check them for null before use.
        GameObject BackSprite_t = Global.UtilFunction.GetChild_AtMainGame("BombBackgroundSprite");
		if(BackSprite_t!=null)
		{
			BackSprite=BackSprite_t;
		}
		GameObject CompleteSprite_t = Global.UtilFunction.GetChild_AtMainGame("BombCompleteSprite");
		if(CompleteSprite_t!=null)
		{
			CompleteSprite=CompleteSprite_t;
		}
		GameObject DisableSprite_t = Global.UtilFunction.GetChild_AtMainGame("BombDisableSprite");
		if(DisableSprite_t!=null)
		{
			DisableSprite=DisableSprite_t;
			DisableSprite.SetActiveRecursively(false);
		}
		GameObject FilledSprite_t = Global.UtilFunction.GetChild_AtMainGame("BombFilledSprite");
		if(FilledSprite_t!=null)
		{
			FilledSprite=FilledSprite_t;
		}

        if (Global.PlayerInfo.GameInfo != null)
        {
            Global.PlayerInfo.GameInfo.OnBombFullCharge += OnBombFullCharge;
            Global.PlayerInfo.GameInfo.OnBombEmpty += OnBombEmpty;
            Global.PlayerInfo.GameInfo.OnBombDisable += OnBombDisable;
        }
        GameObject PlayerObj = GameObject.FindWithTag("Player");
        if (null != PlayerObj)
        {
            PlayerBombInfo BombInfo = PlayerObj.GetComponent<PlayerBombInfo>();
            // Clears any charge carried over, so the bomb starts empty each time this handler
            // starts.
            BombInfo.Reset();
        }
    }

    void Update()
    {
        if (CountDown > 0 && CountDown_Num != null)
        {
            // deltaTime follows the time scale, so the cooldown stops while the game is paused.
            CountDown -= UnityEngine.Time.deltaTime;
            CountDown_Num.gameObject.SetActive(true);
            // The label shows the value truncated, so 9.7 seconds displays "9" and the final
            // second displays "0".
            CountDown_Num.text = ((int)CountDown).ToString();
            m_pDaZhaodisableImg.SetActive(true);

            // Once the countdown goes below zero it is clamped to exactly 0, which is the value
            // OnClick checks before allowing another click.
            if (CountDown < 0)
            {
                CountDown = 0;
                CountDown_Num.gameObject.SetActive(false);
                m_pDaZhaodisableImg.SetActive(false);
            }
        }

        // Refreshed every frame so purchases and uses show up without needing their own
        // notification.
        int BomNum = Global.PlayerInfo.GameInfo.GetBomChanceNum();
        if (HasCount != null)
        {
            HasCount.text = BomNum.ToString();
        }
    }

    void OnBombFullCharge()
    {
        UnityEngine.Debug.Log("OnBombFullCharge");

        IsUseBomb = true;

		if(BackSprite!=null)
		{
			BackSprite.SetActiveRecursively(true);
		}
		
		if(CompleteSprite!=null)
		{
			CompleteSprite.SetActiveRecursively(true);
		}
		
		if(FilledSprite!=null)
		{
			FilledSprite.SetActiveRecursively(true);
		}
		
		if(DisableSprite!=null)
		{
			DisableSprite.SetActiveRecursively(false);
		}

        if (null != m_pDaZhaoEnableHintImgRoot)
        {
            m_pDaZhaoEnableHintImgRoot.SetActive(true);
        }

        // Logs how many seconds the charge took since usebombTime was last set by OnBombEmpty or
        // Start.
        UnityEngine.Debug.Log("Charg Bomb Time: "
                              + UnityEngine.Time.realtimeSinceStartup
                              + ", ChargeRate : "
                              + (UnityEngine.Time.realtimeSinceStartup - usebombTime).ToString());
    }

    void OnBombEmpty()
    {
		if(BackSprite!=null)
		{
			BackSprite.SetActiveRecursively(true);
		}
		
		if(CompleteSprite!=null)
		{
			CompleteSprite.SetActiveRecursively(false);
		}
		
		if(FilledSprite!=null)
		{
			FilledSprite.SetActiveRecursively(true);
		}

        if (null != m_pDaZhaoEnableHintImgRoot)
        {
            m_pDaZhaoEnableHintImgRoot.SetActive(false);
        }
        // Marks the start of the next charge, for the log in OnBombFullCharge.
        usebombTime = UnityEngine.Time.realtimeSinceStartup;

        UnityEngine.Debug.Log("Use Bomb Time: " + usebombTime);
    }

    void OnBombDisable()
    {
        if (gauge != null)
        {
            gauge.SetActiveRecursively(false);
        }
    }

    // Click Bomb Button here
    private System.Collections.IEnumerator OnDelayRecord(string Sname)
    {
        // WaitForSeconds uses scaled time, so if the game is paused the tracking call waits until
        // time runs again.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        SkyNet.Track_sClickAirBomOrDaZhaoUI(Sname);
    }

    void OnClick()
    {
        // Any click during the cooldown is dropped before tracking or bomb logic runs.
        if (CountDown != 0)
        {
            return;
        }

        StartCoroutine(OnDelayRecord("DaZhao"));

        GameObject PlayerObj = GameObject.FindWithTag("Player");
        PlayerBombInfo BombInfo = (null != PlayerObj) ? PlayerObj.GetComponent<PlayerBombInfo>() : null;
        if (null != PlayerObj)
        {
            // With the bomb not fully charged, having BombChance only raises the used counter.
            // With no chance left, the click goes to the purchase or stored-chance path.
            if (!BombInfo.IsFull)
            {
                if (Global.PlayerInfo.GameInfo.BombChance > 0)
                {
                    Global.PlayerInfo.GameInfo.UsedPlayerBomb++;
                }
                else
                {
                    OnClick_DaZhao();

                    return;
                }
            }
            else
            {
                // A full charge fires for free: no chance is spent, the cooldown starts and the
                // charge is reset.
                UseDaZhao();
                CountDown = CountDownNeedTime;
                BombInfo.Reset();
                return;
            }
        }
        else
        {
            OnClick_DaZhao();

            return;
        }
    }

    void UseDaZhao()
    {
        GameObject PlayerObj = GameObject.FindWithTag("Player");
        if (null != PlayerObj)
        {
            DamageInfo dinfo = PlayerObj.GetComponent<DamageInfo>();
            // A dead player cannot fire, and in that case OnUseBomb is not raised either.
            if ((null != dinfo) && (dinfo.CurrentHp <= 0))
            {
                return;
            }

            // Cached so OnClick_DaZhao can reuse it. If no player is found, a previously cached
            // bomb is still used.
            playerBomb = PlayerObj.GetComponent<PlayerBomb>();
        }
        if (null != playerBomb)
        {
            playerBomb.OnPlayerBomb();

            if (null != Global.PlayerInfo.GameInfo.OnUseBomb)
            {
                Global.PlayerInfo.GameInfo.OnUseBomb();
            }
        }
    }

    public void OnSkyNetPurchaseDaZhao(string featureID)
    {
        m_bNowIsUseDaZhao = false;
        // Only purchases started by this handler carry this extra data, so other purchases are
        // ignored here.
        if (!SkyNet.ExtraData.Equals("DirectDaZhao"))
        {
            return;
        }

        if (featureID.Equals(SkyNet.ProductsEnum.BuyDaZhao.ToString()))
        {
            // Unsubscribing happens only for the matching product. Success callbacks for other
            // products leave both handlers in place.
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            int Num = Global.PlayerInfo.GameInfo.GetBomChanceNum();
            // The purchase grants 4 chances. The bomb then fires without spending one, so 0
            // chances becomes 4 after use.
            Global.PlayerInfo.GameInfo.SetBombChance(Num + 4);
            CountDown = CountDownNeedTime;

            UseDaZhao();
            QUseNetworkHelper.Get.ShowBuyOK();

        }
    }

    public void OnSkyNetPurchaseFailed(string sItemID)
    {
        m_bNowIsUseDaZhao = false;
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
        QUseNetworkHelper.Get.ShowBuyFail();
    }

    void OnClosepanelBuy()
    {
        // Restores normal time, so closing the buy panel also unpauses the game.
        Panel_BuyBomb.SetActive(false);
        UnityEngine.Time.timeScale = 1.0f;

    }

    void OnClick_DaZhao()
    {
        // Stops a second purchase from starting while one is waiting for its store callback.
        if (m_bNowIsUseDaZhao)
        {
            return;
        }

        if (playerBomb == null)
        {
            GameObject PlayerObj = GameObject.FindWithTag("Player");
            if (PlayerObj != null)
            {
                playerBomb = PlayerObj.GetComponent<PlayerBomb>();
            }
        }

        if (playerBomb == null)
        {
            UnityEngine.Debug.LogError("playerBomb is null_____");
            return;
        }

        int Ret = Global.PlayerInfo.GameInfo.GetBomChanceNum();
        if (Ret <= 0)
        {
            // Removing each handler before adding it keeps exactly one subscription even after
            // repeated clicks.
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;

            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

            SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseDaZhao;

            SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;
            m_bNowIsUseDaZhao = true;
            // The "DirectDaZhao" tag is what OnSkyNetPurchaseDaZhao checks to accept the result.
            SkyNet.PurchaseProduct_WithsExtraData(SkyNet.ProductsEnum.BuyDaZhao.ToString(), "DirectDaZhao");
            UnityEngine.Debug.LogError("__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____");
        }
        else
        {
            // Spends one stored chance, so 3 becomes 2, then starts the cooldown and fires.
            Global.PlayerInfo.GameInfo.SetBombChance(Ret - 1);
            CountDown = CountDownNeedTime;
            SkyNet.Track_UseItem_Event("Use_DaZhao", 107);
            UseDaZhao();
        }
    }

    public void OnCrystalPurchaseDaZhao()
    {
        int Ret = Global.PlayerInfo.GameInfo.GetBomChanceNum();
        // As with the store purchase, 4 chances are added and the bomb fires without spending any,
        // so 1 becomes 5.
        Global.PlayerInfo.GameInfo.SetBombChance(Ret + 4);
        CountDown = CountDownNeedTime;
        UseDaZhao();
        OnClosepanelBuy();
    }

    /// <summary>
    /// Starts the same store purchase as OnClick_DaZhao, but without checking the stored count or
    /// the in-progress flag. It then closes the buy panel, which restores the time scale.
    /// </summary>
    public void OnPurchaseDaZhao()
    {
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;
        m_bNowIsUseDaZhao = true;
        SkyNet.PurchaseProduct_WithsExtraData(SkyNet.ProductsEnum.BuyDaZhao.ToString(), "DirectDaZhao");
        UnityEngine.Debug.LogError("__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____");

        OnClosepanelBuy();
    }
}
