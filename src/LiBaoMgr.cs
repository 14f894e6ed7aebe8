/*
 * Lays out or hides two package entries, QingTong and BaiYing, and forwards bronze or silver
 * purchase requests to PayPackageUIManager. The layout comes from two local flags, both set to
 * true, so with _IsShow true the code reaches the branch that hides both entries.
 */
using UnityEngine;

public class LiBaoMgr : MonoBehaviour {

	public GameObject QingTong;
	public GameObject BaiYing;

	public LiBaoMgr()
	{ 
	}

	public void SetLiBao_Content(bool _IsShow)
	{
		bool IsQT_Buy = true;
		bool IsBY_Buy = true;

		if (_IsShow)
		{
			// 0: null
			// 1: one
			// 2: both
			int Boo_Idx = 0;
			// An entry whose flag is false stays on screen. Both flags false gives 2, a
			// side-by-side layout, and exactly one false gives 1.
			if (!IsQT_Buy && !IsBY_Buy)
				Boo_Idx = 2;
			else if ( (!IsQT_Buy && IsBY_Buy ) || ( IsQT_Buy && !IsBY_Buy ) )
				Boo_Idx = 1;

			if (Boo_Idx == 2)
			{
				QingTong.transform.localPosition = new Vector3( 91.70007f , QingTong.transform.localPosition.y , QingTong.transform.localPosition.z );
				BaiYing.transform.localPosition	 = new Vector3( 301.2f , BaiYing.transform.localPosition.y , BaiYing.transform.localPosition.z );
			}
			else if (Boo_Idx == 1)
			{
				// The entry whose flag is true is deactivated. The other is moved to x 200 and
				// keeps its y and z.
				if (!IsQT_Buy && IsBY_Buy)
				{
					BaiYing.SetActive(false);
					QingTong.transform.localPosition = new Vector3( 200f , QingTong.transform.localPosition.y , QingTong.transform.localPosition.z );
				}
				else if (IsQT_Buy && !IsBY_Buy)
				{
					QingTong.SetActive(false);
					BaiYing.transform.localPosition	 = new Vector3( 200f , BaiYing.transform.localPosition.y , BaiYing.transform.localPosition.z );
				}
			}
			else if (Boo_Idx == 0)
			{
				QingTong.SetActive(false);
				BaiYing.SetActive(false);
			}
		}
		else
		{
			QingTong.SetActive(false);
			BaiYing.SetActive(false);
		}

	}

	private void Buy_Bronze()
	{
		// Both purchase methods pass the same trailing arguments and differ only in PACKAGE_TYPE.
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Bronze, false, true, null);
	}

	private void Buy_Silver()
	{
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Silver, false, true, null);
	}

}
