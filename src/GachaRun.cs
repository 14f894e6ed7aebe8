/*
 * Button handler that starts a gacha draw. On click it reads the sale price for its type and
 * count, records a gold package payment, then passes price, count and type to the GachaResultBefor
 * on ObjGachaResult, activates it and resets its progress. The first open, with a restart count of
 * 0 or less, runs full init and hides the cube select object; later opens only clear data. Setting
 * the restart count to 1 afterwards marks the screen as initialized.
 */
using UnityEngine;

public class GachaRun : MonoBehaviour
{
    public static int[] FirstGachaGoldCapsuleID = new int[10]{
        15
        ,10
        ,1
        ,1
        ,10
        ,6
        ,10
        ,1
        ,8
        ,18
    };

    public GameObject ObjGachaResult;
    private GachaResultBefor GachaResult;
    public int m_iPrice { get; set; }
    public int m_iGachaCount;
    public int m_iGachaType;

    void Awake()
    {
    }

    void OnClick()
    {
        if ( gameObject.active == false ) return;

        QDataCapsuleChance Data = QGameDataMgr.Get.FindCapsuleChance(m_iGachaType);
        // Counts other than 1 or 10 keep the previous m_iPrice.
        switch (m_iGachaCount)
        {
            case 1:
                m_iPrice = Data.Price_Sale;
                break;
            case 10:
                m_iPrice = Data.Price10_Sale;
                break;
        }

        GachaResult = ObjGachaResult.GetComponent<GachaResultBefor>();

        if (GachaResult != null)
        {
			//결제_골드
			PlayerInfo _PlayInfo = Global.PlayerInfo;
			if(_PlayInfo != null)
			{
				_PlayInfo.OnPayPackage(PACKAGE_TYPE.Gold);
			}
						
            GachaResult.m_iPrice = m_iPrice;
            GachaResult.m_iNowGachaCount = m_iGachaCount;
            GachaResult.m_iNowGachaType = m_iGachaType;
            GachaResult.gameObject.SetActiveRecursively(true);
            GachaResult.InitProgress();

            if (GachaResult.m_iGachaRestartCount <= 0)
            {
                GachaResult.init();
                GachaResult.ObjCubeSelect.SetActiveRecursively(false);
            }
            else
            {
                GachaResult.ClearData();
            }

            GachaResult.m_iGachaRestartCount = 1;

        }
    }
}
