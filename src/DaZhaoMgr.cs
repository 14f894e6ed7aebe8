/*
 * Keeps the plane's current special-attack type, reveals its control and dispatches its use. Any
 * of the four Boom kinds shows the bomb button and fires PlayerBomb.OnPlayerBomb. SlowTime shows
 * the item panel and calls UseSlowItem. The none and BossStunner types do nothing.
 */
using UnityEngine;

/// <summary>
/// 隶属物件:DaZhao
/// </summary>
public class DaZhaoMgr : MonoBehaviour
{
    public GameObject BombButton;
    public GameObject ItemEventPanel;
    private EM_DaZhao CurrEM_DaZhao;

    //如果可以空炸就执行声明这2个变量
    private PlayerBomb AH_PlayerBomb;
    private ItemEventHandler AH_ItemEventHandler;
    public enum EM_DaZhao
    { 
        none,Boom,Boom2,Boom3,Boom4,SlowTime,BossStunner
    }

	void Start ()
	{
      Init();
      ReSet();
	}

    private void Init()
    {
        // Needs an object tagged Player to exist when Start runs.
        AH_PlayerBomb = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBomb>();

        AH_ItemEventHandler = ItemEventPanel.GetComponent<ItemEventHandler>();
    }

    private void ReSet()
    {
        CurrEM_DaZhao = EM_DaZhao.none;

    }


    /// <summary>
    /// Only activates objects, so a control shown for an earlier type stays active.
    /// </summary>
    public void SetDaZhaoButtonByPlaneBomeType(EM_DaZhao _em)
    {
        ReSet();
        CurrEM_DaZhao = _em;
        if ( _em == EM_DaZhao.Boom || _em == EM_DaZhao.Boom2 || _em == EM_DaZhao.Boom3 || _em == EM_DaZhao.Boom4 )
        {
            BombButton.SetActive( true );

        }
        else if ( _em == EM_DaZhao.SlowTime )
        {
            ItemEventPanel.SetActive( true );
        }
        
    }

    public void UseDazhao_ByDoubleClick()
    {
        if ( CurrEM_DaZhao == EM_DaZhao.Boom || CurrEM_DaZhao == EM_DaZhao.Boom2 || CurrEM_DaZhao == EM_DaZhao.Boom3 || CurrEM_DaZhao == EM_DaZhao.Boom4 )
        {
            AH_PlayerBomb.OnPlayerBomb();

        }
        else if ( CurrEM_DaZhao == EM_DaZhao.SlowTime )
        {
            AH_ItemEventHandler.UseSlowItem();
        }
    }


   
}
