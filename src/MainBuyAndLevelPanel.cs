/*
 * Shows attack, bomb and ability bars for the current ship, scaled against maxima supplied by the
 * hangar manager, plus a price and currency section chosen by panel state. In the sub-plane view,
 * only the attack bar is shown, filled from the sub ship. OnOrderSetting separately recomputes
 * FavorCount for the main ships stored at inventory positions 1, 5 and 9. It uses the current
 * ship's merge counts and OrderSetting to decide how many positions it claims.
 */
using UnityEngine;

public class MainBuyAndLevelPanel : MonoBehaviour {

    public GameObject gameobj_ATK;
    public GameObject gameobj_Bomb;
    public GameObject gameobj_Ability;

    public UILabel Label_ATK;
    public UILabel Label_Bomb;
    public UILabel Label_Ability;
    public GameObject Sprite_Core;
    public UILabel Label_Price;
    public GameObject PriceBG;
   
    /// <summary>
    /// Reference maximum: a bar whose max equals this value gets the full MaxBaseLength, plus the
    /// fixed 30.
    /// </summary>
    public int MaxBaseTotalATK = 4134;
    public float MaxBaseLength = 300f;
    public enum ePanelState
    {
        eNone,
        eLevel,
        ePrice,
        eScript,
    }

    public ePanelState PanelState = ePanelState.eNone;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

   

    /// <summary>
    /// Only changes a ship that exists at that inventory position; an empty position is left as it
    /// is.
    /// </summary>
    void UpdateMainPlaneInfo(int index, int FavorCount)
    {
        MainShipInfo mainShip = Global.PlayerInfo.Inventory.FindMainShip(index);
        if (mainShip != null)
            mainShip.FavorCount = FavorCount;
    }

    // 호출해야댐. PlayerInfo에서 호출하면 안댐 ..  MainShipInfo에서는 하장만 SlotPos 관리
    public void OnOrderSetting()
    {
        // The favor panel is activated before any counts change.
        FavorManager.Get.OnFavorPanelActive(true);

        // 모비鵑 3갯수 병합은 다 순회하여 기승자수 감소 및 증가를 계산해야댐.
        PlayerInfo playerInfo = Global.PlayerInfo;
        MainShipInfo curUseMainShipInfo = playerInfo.CurrentMainShip;

        // These are inventory positions passed to FindMainShip. The branches below treat
        // OrderSetting 0, 1 and 2 as positions 9, 5 and 1.
        int[] favorPosArray = { 1, 5, 9 };
        int curLength = 0;
        int nextLength = 0;
        MainShipInfo mainShip;

        // The first pass counts empty positions into curLength and resets FavorCount to 0 on every
        // occupied one.
        for(int i=0; i < favorPosArray.Length; ++i)
        {
            mainShip = playerInfo.Inventory.FindMainShip(favorPosArray[i]);

            if (mainShip == null)
                curLength++;
            else
                UpdateMainPlaneInfo(favorPosArray[i], 0);

        }//기승자수를 해결한다. -> Settiing 계산

        // With two or more triple merges, all three positions are claimed, whatever OrderSetting
        // is. If no merge count matches, or OrderSetting is outside 0–2, nextLength stays 0.
        if (curUseMainShipInfo.Detail.NumMerger3 >= 2)
        {
            // 현재 3기승자수가 2개이상임으로, 
            UpdateMainPlaneInfo(1, 0);
            UpdateMainPlaneInfo(5, 0);
            UpdateMainPlaneInfo(9, 0);

            nextLength = 3;
        }
        else
        {
            // curUseMainShipInfo에서 
            // 9를 누르는 경우,
            if (curUseMainShipInfo.OrderSetting == 0)
            {
                // 9번째가 3갯수 병합이면,
                if (curUseMainShipInfo.Detail.NumMerger3 == 1)
                {
                    UpdateMainPlaneInfo(1, 0);
                    UpdateMainPlaneInfo(5, 0);

                    nextLength = 2;

                }
                // 9번째가 양갯수 병합이면,
                else if (curUseMainShipInfo.Detail.NumMerger2 == 1)
                {
                    UpdateMainPlaneInfo(1, 0);
                    
                    nextLength = 1;
                }
                // 9번째가 한기승자이면,
                else if (curUseMainShipInfo.Detail.NumMerger1 == 1)
                {
                    nextLength = 0;
                }

            }
            // 5을 누르는 경우,
            else if (curUseMainShipInfo.OrderSetting == 1)
            {
                // 5번째가 3갯수 병합이면,
                if (curUseMainShipInfo.Detail.NumMerger3 == 1)
                {
                    UpdateMainPlaneInfo(9, 0);

                    nextLength = 2;
                }
                // 5번째가 양갯수 병합이면,
                else if (curUseMainShipInfo.Detail.NumMerger2 == 1)
                {                                        
                    nextLength = 1;
                }
                // 5번째가 한기승자이면,
                else if (curUseMainShipInfo.Detail.NumMerger1 == 1)
                {
                    nextLength = 0;
                }
            }
            else if (curUseMainShipInfo.OrderSetting == 2)
            {
                // 1번째가 3갯수 병합이면,
                if (curUseMainShipInfo.Detail.NumMerger3 == 1)
                {
                    UpdateMainPlaneInfo(5, 0);
                    UpdateMainPlaneInfo(9, 0);

                    nextLength = 2;
                }
                // 1번째인 양갯수 병합이면,
                else if (curUseMainShipInfo.Detail.NumMerger2 == 1)
                {
                    UpdateMainPlaneInfo(9, 0);
                    nextLength = 1;
                }
                // 1번째인 경우 한기승자이면,
                else if (curUseMainShipInfo.Detail.NumMerger1 == 1)
                {
                    nextLength = 0;
                }
            }
        }

        // mainShipCount = 3 − (nextLength − curLength). Example: one empty position and nextLength
        // 3 gives 3 − 2 = 1. With all three occupied and a double merge, it gives 3 − 1 = 2.
        int mainShipCount = 3; // 전체
        mainShipCount += ( (nextLength - curLength) * -1 ); 

        MainShipInfo tempMainShipInfo;

        // 기승자들을 setting
        for (int i = 0; i < favorPosArray.Length; ++i)
        {
            // Only positions still empty are visited. Each one writes the running count into the
            // current ship's FavorCount and then lowers it by one, so the value from the last
            // empty position is the one that remains. With no empty positions, nothing is written.
            tempMainShipInfo = playerInfo.Inventory.FindMainShip(favorPosArray[i]);
            if (tempMainShipInfo == null)
            {
                curUseMainShipInfo.FavorCount = mainShipCount;

                UpdateMainPlaneInfo(favorPosArray[i], mainShipCount--);
            }

        } 
   
    }
   
    /// <summary>
    /// The object is toggled only when it differs from the request, and the resulting active state
    /// is returned.
    /// </summary>
    public bool SetActive(bool isVisible)
    {
        if (this.gameObject.active != isVisible)
        {
            NGUITools.SetActive(this.gameObject, isVisible);
        }

        return this.gameObject.active;
    }

    

    /// <summary>
    /// Bar length = maxATK / MaxBaseTotalATK × MaxBaseLength + 30, and fill = (currentATK + 30) /
    /// maxATK. Example: maxATK 2067 gives 2067 / 4134 × 300 + 30 = 180, and currentATK 1000 fills
    /// (1030 / 2067) ≈ 0.50. A maxATK of zero or less returns before any division, leaving the
    /// label and bar untouched.
    /// </summary>
    void UpdateProgressBar(int currentLevel, int currentATK, UILabel Labelobj, GameObject obj, int maxATK)
    {
        if (null != obj && Labelobj != null)
        {
            if (maxATK <= 0)
            {
                return;
            }

            float maxLength = (float)maxATK / MaxBaseTotalATK * MaxBaseLength + 30;

            Labelobj.text = currentATK.ToString();
            // The background sprite is stretched to the same length as the slider's fullSize, so
            // the frame and the fill stay aligned.
            GameObject bgobj = obj.transform.FindChild("Progress Bar").transform.FindChild("Background").gameObject;
            if (null != bgobj)
            {
                Vector3 vec = bgobj.transform.localScale;
                vec.x = maxLength;
                bgobj.transform.localScale = vec;
            }
            obj.transform.FindChild("Progress Bar").gameObject.GetComponent<UISlider>().fullSize.x = maxLength;
            obj.transform.FindChild("Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = (currentATK + 30f) / maxATK;
                        
            // ForceUpdate applies the new size and value straight away rather than waiting for the
            // slider's own refresh.
            obj.transform.FindChild("Progress Bar").gameObject.GetComponent<UISlider>().ForceUpdate();
            
        }
    }
    /// <summary>
    /// The steps run in a fixed order. The panel is activated, then it returns early when there is
    /// no player, no main ship, or the max lookup fails, leaving old values on a visible panel.
    /// Otherwise it fills the three main-ship bars, then applies the sub-plane override, and only
    /// then the state switch.
    /// </summary>
    public void SetPanelState(ePanelState state, string strText = "", BUY_TYPE buyType = BUY_TYPE.None)
    {
        // Price 나 Level부터 셋팅한다.
        SetActive(true);

        PlayerInfo playerInfo = Global.PlayerInfo;
        if (playerInfo == null)
        {
            return;
        }

        SubShipInfo subShipInfo = playerInfo.CurrentSub;
        MainShipInfo mainShipInfo = playerInfo.CurrentMainShip;

        if (mainShipInfo == null)
        {
            return;

        }
        int maxATK = 0;
        int maxBombATK = 0;
        int maxAbilityATK = 0;
        if (HangarUIManager.Get.GetCurShipSortMaxATK(out maxATK, out maxBombATK, out maxAbilityATK))
        {
            UpdateProgressBar(mainShipInfo.Ability.Detail.PartsLevel, mainShipInfo.Ability.Detail.ATK, Label_Ability, gameobj_Ability, maxAbilityATK);
            UpdateProgressBar(mainShipInfo.Bomb.Detail.PartsLevel, mainShipInfo.Bomb.Detail.ATK, Label_Bomb, gameobj_Bomb, maxBombATK);
            UpdateProgressBar(mainShipInfo.Weapon.Detail.PartsLevel, mainShipInfo.Weapon.Detail.ATK, Label_ATK, gameobj_ATK, maxATK);
        }
        else
        {
            return;
        }

        // 서브 비행기 선택상태인가?
        if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE && subShipInfo == null)
        {
            SetActive(false);
            return;
        }

        // 서브 함선이면 Bomb와 Ability는 숨긴다.
        if(HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
        {
            int nMaxSubATK = 0;
            if (HangarUIManager.Get.GetSubShipMaxATK(out nMaxSubATK))
            {
                // The attack bar already filled from the main weapon is overwritten here with the
                // sub ship's upgrade data.
                UpdateProgressBar(subShipInfo.UpgradeData.Level, subShipInfo.UpgradeData.ATK, Label_ATK, gameobj_ATK, nMaxSubATK);
            }
            else
            {
                return;
            }
            gameobj_Bomb.SetActive(false);
            gameobj_Ability.SetActive(false);
        }
        else
        {
            gameobj_Bomb.SetActive(true);
            gameobj_Ability.SetActive(true);
        }


        switch (state)
        {
            case ePanelState.eNone:
                {
                    SetActive(false);
                    break;
                }
            case ePanelState.eScript:
                {
                    Label_Price.enabled = false;
                    SetCoreActive(false);
                    break;
                }
            case ePanelState.eLevel:
                {
                    Label_Price.enabled = false;
                    SetCoreActive(false);
                    break;
                }
            case ePanelState.ePrice:
                {
                    // Buy types other than Core and Crystal keep whatever icon an earlier call
                    // set.
                    if (buyType == BUY_TYPE.Core)
                    {
                        Sprite_Core.GetComponent<UISprite>().spriteName = "COM_ICO_GOLD";
                    }
                    else if (buyType == BUY_TYPE.Crystal)
                    {
                        Sprite_Core.GetComponent<UISprite>().spriteName = "COM_ICO_SOOJUNG";
                    }
                    Label_Price.enabled = true;
                    Label_Price.text = strText;
                    SetCoreActive(true);
                    break;
                }
        }
    }

    void SetCoreActive(bool isVisible)
    {
        if (Sprite_Core.active != isVisible)
        {
            NGUITools.SetActive(Sprite_Core, isVisible);
        }

        // PriceBG is set on every call, while Sprite_Core is toggled only when its state differs.
        NGUITools.SetActive(PriceBG, isVisible);
    }
}
