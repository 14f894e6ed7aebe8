/*
 * Debug tool that pulls capsules from the server repeatedly until a chosen result appears. The
 * OnGUI button checks serchID against game data, resets the counters and sends the first gacha
 * request. Each success callback updates currency, counts the rewards and, if the target has not
 * appeared, sends the next request with continuecapsule set. The repetition is therefore driven by
 * callbacks, not by a loop statement. PauseTest and StopTest, set in the inspector, end the chain
 * at the next response, and StopTest also resets the counters.
 */
using UnityEngine;

public class GachaTestCode : MonoBehaviour {
		
	public enum GachaType{
		GoldGacha = 1,
		CrystalGacha = 2,
		CrystalTiket = 14,
		GoldTiket = 15,
	}
	
	public enum GachaTestType{
		GachaParts,
		GachaItem,
		GachaPartsGrade,
	}
	
	public PARTS_GRADE type;

	public enum GachaCount
	{
		OnCube = 1,
		TenCube = 10,
	}
	
	public GachaType cubetype = GachaType.GoldGacha;
	
	public GachaCount cubecount = GachaCount.OnCube;
	
	public GachaTestType GachaTest = GachaTestType.GachaItem;
	public int serchID;
	
	public bool PauseTest = false;
	
	public bool StopTest = false;
	
	
	/// <summary>
	/// Counts every reward inspected across all responses, while GachaRunCount counts responses.
	/// </summary>
	public int GachaCouont;

	public int GachaRunCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void  OnGUI()
	{
		if (GUI.Button(new Rect(15.0f, 125.0f, 100.0f, 50), "Gacha Start")) 
		{
			GachaCouont = 0;
			GachaRunCount = 0;
			if(!CheckItem())
			{
				NGUIDebug.Log("현재 serchID를 기입하시거나 없는 ID입니다. serchID와 TestType을 기입해주세요.");
				NGUIDebug.Log(string.Format("현재 서칭 아이템:{0}",serchID));
				NGUIDebug.Log("현재 테스트 타입:" + GachaTest.ToString());
				return;
			}
			
			REQ_GACHA param1 = new REQ_GACHA();
			param1.accesstoken = Global.AccountInfo.AccessToken;
			param1.userid = Global.PlayerInfo.UserID;
			param1.capsuletype = (int)cubetype;
			param1.consecutive = (int)cubecount;
			// Only the gold and crystal capsule types keep the ten-pull count, and ticket types
			// are forced to one pull.
			if(cubetype != GachaType.GoldGacha && cubetype != GachaType.CrystalGacha)
				param1.consecutive = (int)GachaCount.OnCube;
			param1.continuecapsule = false;
			
			NetPlayManager.Get.RequestGachaRandomCapSule( param1, res_gacharesult_success, res_fail_Money );
		}
	}
	
	bool CheckItem()
	{
		switch(GachaTest)
		{
		// GachaItem looks the ID up in gold capsule data, while both parts modes look it up in
		// parts ability data. An unknown ID stops the test before any request is sent.
		case GachaTestType.GachaItem:
			QDataGoldCapsule item = QGameDataMgr.Get.FindGoldCapsule(serchID);
			if(item == null)
				return false;
			break;
		case GachaTestType.GachaParts:
		case GachaTestType.GachaPartsGrade:
			QDataPartsAbility partsItem = QGameDataMgr.Get.FindPartsAbilityItem(serchID);
			if(partsItem == null)
				return false;
			
			break;
		}
		return true;
	}
	
	public void res_fail_Money(string code, string errormsg)
	{
		NGUIDebug.Log("fail_Money");
	}
	
	public void res_gacharesult_success(RES_GACHA data)
	{
        QUseNetworkHelper.Get.BottomUIUpdate();

		// Pausing leaves the counters and currency untouched, but pressing Gacha Start again
		// resets the counters to zero.
		if(PauseTest)
		{
			PauseTest = false;
			return;
		}
		
		if(StopTest)
		{
			StopTest = false;
			GachaCouont = 0;
			GachaRunCount = 0;
			return;
		}
		Global.PlayerInfo.Core = data.Core;
		Global.PlayerInfo.Crystal = data.Crystal;
		bool GachaContinue = false;
		
		
		GachaRunCount++;
		// GachaItem and GachaParts both stop on an exact reward ID match, and GachaPartsGrade
		// stops on the first R-grade part.
		switch(GachaTest)
		{
		case GachaTestType.GachaParts:
		case GachaTestType.GachaItem:
			GachaContinue = GachaPartsID(data);
			break;
		case GachaTestType.GachaPartsGrade:
			GachaContinue = GachapartsGrade(data);
			break;
		}
		if(GachaContinue)
		{
			REQ_GACHA param1 = new REQ_GACHA();
			param1.accesstoken = Global.AccountInfo.AccessToken;
			param1.userid = Global.PlayerInfo.UserID;
			param1.capsuletype = (int)cubetype;
			param1.consecutive = (int)cubecount;
			if(cubetype != GachaType.GoldGacha && cubetype != GachaType.CrystalGacha)
				param1.consecutive = (int)GachaCount.OnCube;
			
			param1.continuecapsule = true;
			
			NetPlayManager.Get.RequestGachaRandomCapSule( param1, res_gacharesult_success, res_fail_Money );
		}
	}
	
	/// <summary>
	/// Returns false, ending the chain, at the first reward whose parts data has grade R. The field
	/// type keeps the grade of the last part checked. Rewards with no parts data are counted but
	/// skipped.
	/// </summary>
	bool GachapartsGrade(RES_GACHA data)
	{
		foreach(var getValue in data.CapsuleRewardList)
		{
			GachaCouont++;
			
			QDataPartsAbility item = QGameDataMgr.Get.FindPartsAbilityItem(getValue.RewardID);

            if (item != null)
			{
				type = item.GetPartsGrade();
				if(item.GetPartsGrade() == PARTS_GRADE.R)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Example: with serchID 500 and rewards 120, 500, 77, the counter rises by two and the method
	/// returns false. The 77 is never counted.
	/// </summary>
	bool GachaPartsID(RES_GACHA data)
	{
		foreach(var getValue in data.CapsuleRewardList)
		{
			GachaCouont++;
			if(serchID == getValue.RewardID)
			{
				return false;	
			}
		}
		return true;
	}
}
