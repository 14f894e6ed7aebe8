/*
 * Shows a purchase offer when a boss appears and the player has no bomb or slow chances left, and
 * grants two of each when the purchase succeeds. Start hooks the game's boss events so that Show
 * runs on appearance and CloseDialog on disappearance. Each button registers purchase handlers,
 * sets its pending flag and starts the purchase with a tag that the success handler checks before
 * granting anything. CloseDialog resumes time right away, and the pending flags decide whether
 * DelayPause resumes it.
 */
using UnityEngine;
using System.Collections;


public class Warning_BuyDaZhaoPanel : MonoBehaviour {

    public GameObject AllChild;
    public GameObject AirBomb;
    public GameObject DaZhao;

    /// <summary>
    /// Set while this button's purchase is pending, which blocks repeat taps; the purchase handlers
    /// clear it.
    /// </summary>
    bool m_bBuyDaZhaoActionPressed;
    bool m_bBuyBombActionPressed;

    string BuyDaZhaoShopId = "151";
    string NormalBomeShopID = "171";


	void Start () {
        m_bBuyDaZhaoActionPressed = false;
        m_bBuyBombActionPressed = false;

        // These subscriptions must be removed in OnDestroy, or the game info keeps calling into a
        // destroyed panel.
        Global.PlayerInfo.GameInfo.OnBossAppeared += OnBossAppeared;
        Global.PlayerInfo.GameInfo.OnBossDisappeared += OnBossDisappeared;
	}

    void OnDestroy()
    {
        if (Global.PlayerInfo.GameInfo != null)
        {
            Global.PlayerInfo.GameInfo.OnBossAppeared -= OnBossAppeared;
            Global.PlayerInfo.GameInfo.OnBossDisappeared -= OnBossDisappeared;
        }
    }

    void OnBossAppeared(int bossID)
    {
        Show();
    }


    void OnBossDisappeared()
    {
        CloseDialog();
    }


    public void OnSkyNetPurchaseDaZhao(string featureID)
    {
        // Cleared before the tag check, so a success raised for any purchase re-enables this
        // button.
        m_bBuyDaZhaoActionPressed = false;

        // Both success handlers listen on one event; the tag given at purchase time separates this
        // flow from the air bomb one.
        if (!SkyNet.ExtraData.Equals("WarningDaZhao"))
            return;

        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        if (featureID.Equals(SkyNet.ProductsEnum.Snippet_Core_3000.ToString()))
        {
            // Adds two of each chance; e.g. bomb 0 and slow 1 become 2 and 3.
            int bombNum = Global.PlayerInfo.GameInfo.GetBomChanceNum();
            Global.PlayerInfo.GameInfo.SetBombChance(bombNum + 2);

            int slowNum = Global.PlayerInfo.GameInfo.GetSlowChance();
            Global.PlayerInfo.GameInfo.SetSlowChance(slowNum + 2);

            QUseNetworkHelper.Get.ShowBuyOK();
        }
    }

    /// <summary>
    /// Shared by both flows: it clears both flags and removes every handler, so one failure cancels
    /// either button's pending purchase.
    /// </summary>
    public void OnSkyNetPurchaseFailed(string sItemID)
    {
        m_bBuyDaZhaoActionPressed = false;
        m_bBuyBombActionPressed = false;

        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        QUseNetworkHelper.Get.ShowBuyFail();
    }

    void OnClick_DaZhao()
    {
        if (m_bBuyDaZhaoActionPressed)
            return;

        // Removing before adding keeps each handler registered once, even if an earlier attempt
        // never reported back.
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseDaZhao;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

        m_bBuyDaZhaoActionPressed = true;

        SkyNet.PurchaseProduct_WithsExtraData(SkyNet.ProductsEnum.Snippet_Core_3000.ToString(), "WarningDaZhao");
        Debug.LogError("__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____");

        // The dialog closes and time resumes at once; the purchase result arrives later through
        // the handlers.
        CloseDialog();
    }

    public void OnSkyNetPurchaseAirBomb(string featureID)
    {
        m_bBuyBombActionPressed = false;

        // Same tag check as the DaZhao handler; this flow grants the same product and amounts.
        if (!SkyNet.ExtraData.Equals("WarningAirBom"))
            return;

        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseAirBomb;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        if (featureID.Equals(SkyNet.ProductsEnum.Snippet_Core_3000.ToString()))
        {
            int bombNum = Global.PlayerInfo.GameInfo.GetBomChanceNum();
            Global.PlayerInfo.GameInfo.SetBombChance(bombNum + 2);

            int slowNum = Global.PlayerInfo.GameInfo.GetSlowChance();
            Global.PlayerInfo.GameInfo.SetSlowChance(slowNum + 2);

            QUseNetworkHelper.Get.ShowBuyOK();
        }
    }

    void OnClick_AirBomb()
    {
        if (m_bBuyBombActionPressed)
            return;        

        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseAirBomb;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

        m_bBuyBombActionPressed = true;

        SkyNet.PurchaseProduct_WithsExtraData(SkyNet.ProductsEnum.Snippet_Core_3000.ToString(), "WarningAirBom");
        Debug.LogError("__DirectUse_OnClick_DaZhaob AirHunter_FastBomb____");

        CloseDialog();
    }


    /// <summary>
    /// Restores normal time and notifies pause listeners only if some are attached; the panel's
    /// children stay active.
    /// </summary>
    public void CloseDialog()
    {
        Time.timeScale = 1f;

        if (Global.PlayerInfo.GameInfo.OnPause != null)
            Global.PlayerInfo.GameInfo.OnPause(false);
    }


    public IEnumerator DelayPause()
    {   
        yield return new WaitForSeconds(1.5f);

        if (Global.PlayerInfo.GameInfo.OnPause != null)
            Global.PlayerInfo.GameInfo.OnPause(true);

        Time.timeScale = 0f;

        // With timeScale at 0 this wait counts scaled time, so it ends only after other code, such
        // as CloseDialog, raises timeScale again.
        yield return new WaitForSeconds(1.5f);

        // Time resumes here only when neither button has a purchase pending.
        if (!m_bBuyDaZhaoActionPressed && !m_bBuyBombActionPressed)
            Time.timeScale = 1f;
    }

    public void Show()
    {       
        // Hidden first, so the early return leaves nothing visible.
        AllChild.SetActiveRecursively(false);

        // The offer appears only when both chances are zero or below; e.g. bomb 1 and slow 0 keeps
        // it hidden.
        if (Global.PlayerInfo.GameInfo.BombChance > 0 || Global.PlayerInfo.GameInfo.SlowChance > 0)
            return;       

        AllChild.SetActiveRecursively(true);
        
        //AirBomb이나 DaZhao중 하나가 0이라면!!
        if (Global.PlayerInfo.GameInfo.BombChance <= 0 || Global.PlayerInfo.GameInfo.SlowChance <= 0)
        {
            DaZhao.SetActiveRecursively(true);
            AirBomb.SetActiveRecursively(true);

            // Both buttons sit side by side at x -120 and 120, keeping their y and z.
            DaZhao.transform.localPosition = new Vector3(-120, DaZhao.transform.localPosition.y, DaZhao.transform.localPosition.z);
            AirBomb.transform.localPosition = new Vector3(120, AirBomb.transform.localPosition.y, AirBomb.transform.localPosition.z);
        }
        else if (Global.PlayerInfo.GameInfo.BombChance > 0 && Global.PlayerInfo.GameInfo.SlowChance <= 0)
        {
            DaZhao.SetActiveRecursively(false);
            AirBomb.SetActiveRecursively(true);

            AirBomb.transform.localPosition = new Vector3(0, AirBomb.transform.localPosition.y, AirBomb.transform.localPosition.z);
        }
        else if (Global.PlayerInfo.GameInfo.BombChance > 0 && Global.PlayerInfo.GameInfo.SlowChance <= 0)
        {
            DaZhao.SetActiveRecursively(true);
            AirBomb.SetActiveRecursively(false);

            DaZhao.transform.localPosition = new Vector3(0, DaZhao.transform.localPosition.y, DaZhao.transform.localPosition.z);
        }
    }
}
