/*
 * Fills a discount banner. SetContent shows the first-buy or Obj_11Yue header for the chosen
 * variant, computes the extra amount from billing or store data, and writes the same bonus text to
 * every label in LBL.
 */
using UnityEngine;

public class Store_DisCountMgr : MonoBehaviour {
	public enum EM_DisCount
	{
		FirstBuy_MinCrystal,
		FirstBuy_MidCrystal,
		FirstBuy_MaxCrystal,
		Nov_DisCount_Crystal,
		Nov_DisCount_Gold,
	}
	
	public GameObject Title;
	
	public GameObject Obj_11Yue;
	public GameObject FirstBuy;
	
	public UILabel[] LBL;
	
	
	void Start () 
	{
		
	}
	
	public void SetContent(EM_DisCount _em)
	{
		SetTopShow(_em);
		
		
		
		// First-buy variants read billing ids 1, 2 and 3. Nov_DisCount_Crystal reads billing id 3,
		// and Nov_DisCount_Gold reads store id 203.
		if(_em == EM_DisCount.FirstBuy_MinCrystal)
		{
			SetLbL_Content(Additional_OnSale(1,_em).ToString(), _em);
		}
		else if(_em == EM_DisCount.FirstBuy_MidCrystal)
		{
			SetLbL_Content(Additional_OnSale(2,_em).ToString(), _em);
		}
		else if(_em == EM_DisCount.FirstBuy_MaxCrystal)
		{
			SetLbL_Content(Additional_OnSale(3,_em).ToString(), _em);
		}
		else if(_em == EM_DisCount.Nov_DisCount_Crystal)
		{
			SetLbL_Content(Additional_OnSale(3,_em).ToString(), _em);
		}
		else if(_em == EM_DisCount.Nov_DisCount_Gold)
		{
			SetLbL_Content(Additional_OnSale(203,_em).ToString(), _em);
		}
		
	}
	
	private void SetTopShow(EM_DisCount _em)
	{
		if( _em == EM_DisCount.FirstBuy_MinCrystal ||
			_em == EM_DisCount.FirstBuy_MidCrystal || 
			_em == EM_DisCount.FirstBuy_MaxCrystal ||
			_em == EM_DisCount.FirstBuy_MaxCrystal)
		{
			Title.SetActive(true);
			Obj_11Yue.SetActive(false);
			FirstBuy.SetActive(true);
		}
		else if(_em ==EM_DisCount. Nov_DisCount_Crystal ||_em == EM_DisCount. Nov_DisCount_Gold)
		{
			Title.SetActive(true);
			Obj_11Yue.SetActive(true);
			FirstBuy.SetActive(false);
		}
	}
	
	private void SetLbL_Content(string _Str, EM_DisCount _em)
	{
		for(int it = 0 ; it < LBL.Length ; it ++)
		{
			// The gold variant takes one suffix and every other variant takes the other, around
			// the same bonus number.
			if(_em == EM_DisCount.Nov_DisCount_Gold)
				LBL[it].text = "额外加赠" + _Str + "金币";
			else
				LBL[it].text = "额外加赠" + _Str + "钻石";
		}
	}
	
	/// <summary>
	/// The bonus is the promoted amount minus the base amount: FirstBuy or Nov_DisCount minus Cash
	/// for billing data, Nov_DisCount minus TotalCount for store data. Example: FirstBuy 60 and
	/// Cash 30 give 30. Any other value returns 0.
	/// </summary>
	private int Additional_OnSale(int _StoreId, EM_DisCount _em)
	{
		int _num = 0;
		
		if( _em == EM_DisCount.FirstBuy_MinCrystal ||
			_em == EM_DisCount.FirstBuy_MidCrystal || 
			_em == EM_DisCount.FirstBuy_MaxCrystal)
		{
			QDataBilling _QDataBilling = QGameDataMgr.Get.FindBilling(_StoreId);
			_num  = _QDataBilling.FirstBuy - _QDataBilling.Cash;
		}
		else if(_em ==EM_DisCount. Nov_DisCount_Crystal)
		{
			QDataBilling _QDataBilling = QGameDataMgr.Get.FindBilling(_StoreId);
			_num = _QDataBilling.Nov_DisCount - _QDataBilling.Cash;
		}
		else if(_em == EM_DisCount. Nov_DisCount_Gold)
		{
			QDataStore _QDataStore = QGameDataMgr.Get.FindStoreData(_StoreId);
			_num = _QDataStore.Nov_DisCount - _QDataStore.TotalCount;
		}
		
		return _num;
	}
	
	/// <summary>
	/// Hides all three header objects, so no header stays visible until SetContent runs again.
	/// </summary>
	public void ReSet()
	{
		Obj_11Yue.SetActive(false);
		FirstBuy.SetActive(false);
		Title.SetActive(false);
	}
}
