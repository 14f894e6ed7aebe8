/*
 * Owns the VIP panel and its tier cards. At start, card i gets level i + 1 and the matching
 * vipPrice entry. Opening the panel shows it and refreshes every card. OnBuyPreVip shows the
 * prompt to buy an earlier tier first.
 */
using UnityEngine;

public class VipMainPanel : MonoBehaviour
{
    public VipItemInfo[] mVipItemList;
    public GameObject mMainPanel;
    public GameObject mClosePanelBtn;

    //攒钻投资价格单
    //1级价格
    //2级价格
    //3级价格
    //如果扩充请在此进行添加即可
    private int[] vipPrice = { 100, 500, 2000 };
    private int nPreBuyVipLev;
    
    private static VipMainPanel instance = null;
    public static VipMainPanel Get
    {
        get
        {
            // Each access searches the scene again and overwrites the instance set in Awake. It
            // returns null while no active VipMainPanel exists.
            instance =(VipMainPanel)FindObjectOfType(typeof(VipMainPanel));
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(mClosePanelBtn).onClick += OnClickCloseMainPanel;

        //Vip Item一次初始化
        VipItemInfo vipItemInfo = null;

        for (int i = 0; i < mVipItemList.Length; i++)
        {
            vipItemInfo = mVipItemList[i];

            vipItemInfo.SetVipLevel(i + 1);

            // Cards beyond the three prices get a level but keep price 0.
            if (i < vipPrice.Length)
            {
                vipItemInfo.SetVipPrice(vipPrice[i]);
            }
        }
    }

    public void OpenVipMainPanel()
    {
        mMainPanel.SetActive(true);

        UpdateVipMainPanel();
    }

    public void CloseVipMainPanel()
    {
        mMainPanel.SetActive(false);
    }

    //激活对应的VipItem信息
    public void UpdateVipMainPanel()
    {
        // Skipped while hidden. OpenVipMainPanel activates the panel before calling this method.
        if (!mMainPanel.activeSelf) return;

        VipItemInfo vipItemInfo = null;

        for (int i = 0; i < mVipItemList.Length; i++)
        {
            vipItemInfo = mVipItemList[i];

            vipItemInfo.UpdateVipItemInfo();
        }

    }

    public void OnBuyPreVip(int nPreLev)
    {
        // The prompt id is 196 plus the tier index, so nPreLev 2 gives 197.
        CommonMessageBox.Get.SendMsg((eMessage)(196 + (nPreLev - 1)),
                                     CommonMessageBox.MessageType.Message_NON,
                                     null);
    }

    void OnClickCloseMainPanel(GameObject go)
    {
        CloseVipMainPanel();
    }
}
