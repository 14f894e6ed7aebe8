/*
 * Hands out the rewards attached to an enemy. MakeRewards adds the score, shows it as floating
 * text and makes lootCount drop rolls. Each roll spawns a zem, a loot item or a plain core, using
 * rates from this component and from loot tables that QGameDataMgr finds by id. A lookup table
 * pairs item prefabs with in-game ids, and the public static CreateItem lets other code spawn an
 * item by id.
 */
using UnityEngine;

[AddComponentMenu("Enemy/RewardInfo")]
public class RewardInfo : MonoBehaviour {
	/// <summary>
	/// Number of drop rolls MakeRewards makes, and each roll spawns at most one object.
	/// </summary>
	public int lootCount = 0;
	/// <summary>
	/// Percent threshold compared with a roll of 0 to 98, and 0 turns zem drops off.
	/// </summary>
	public int lootZemRate = 0;
	public int lootItemRate = 0;
	
	public int LootItemId = 0;
	public int LootZemId = 0;
	public int Score = 0;
	public int OriginScore = 0;
	
	public int[] ZemRate = new int[4];
	
	public QDataLootItem LootItemData 
	{
		get
		{
			return QGameDataMgr.Get.FindLootItemData(LootItemId);
		}
	}
	
	public QDataLootZem LootZemData 
	{
		get
		{
			return QGameDataMgr.Get.FindLootZemData(LootZemId);	
		}
	}
	
	public static void MakeItemText(string text, Vector3 pos)
	{
		if (Global.PrefabMgr.preloader.InGameText == null)
			return;
		
		GameObject rewardText = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.InGameText.transform);
		pos.y = 100.0f;
		rewardText.transform.position = pos;
		
		tk2dTextMesh rewardTextMesh = rewardText.GetComponentInChildren<tk2dTextMesh>();
		rewardTextMesh.text = text;
		rewardTextMesh.Commit();
	}
	
	private void MakeRewards(Vector3 pos)
	{
		int reward = Score;
		int origunReward = OriginScore;
		
		//ITEM - DoubleScore
		if (Global.PlayerInfo.GameInfo.IsActive(LootItemType.DoubleScore))
		{
			// Both values double, so the bonus doubles too: Score 150 and OriginScore 100 become
			// 300 and 200, which adds 100 to LevelBonusScore.
			reward = reward +reward;
			origunReward = origunReward + origunReward;
		}
		
		Global.PlayerInfo.GameInfo.CurrentScore += reward;
		Global.PlayerInfo.GameInfo.LevelBonusScore += (reward - origunReward);
		
		MakeItemText(reward.ToString(), this.gameObject.transform.position);
		
		// With more than one drop the spawn point is pulled in: an x outside -200..200 resets to
		// 0, and z is raised to at least 150. A single drop keeps the given position.
		if(lootCount > 1)
		{
			pos.x = (pos.x < -200.0f) ? 0 : pos.x;
			pos.x = (pos.x > 200.0f) ? 0 : pos.x;
			pos.z = (pos.z < 150.0f) ? 150.0f : pos.z;
		}
		
		for(int i=0; i < lootCount; i++)
		{
			// Random.Range with ints excludes its upper bound, so rand lies in 0..98. The zem test
			// comes before the item test: with a zem rate of 30 and an item rate of 50, rolls 0-29
			// give a zem, 30-49 an item, and the rest a core.
			int rand= Random.Range(0,99);
			
			if(( 0 < lootZemRate ) && (rand < lootZemRate ) )
			{
				DropZem(pos);
			}
			else if((0 < lootItemRate) && (rand < lootItemRate) )
			{
				DropItem(pos);	
			}
			else
			{
				//일반 
				if( SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.EASY )
				{
					// On EASY a plain drop spawns a core only when this roll of 0..2 is 0, which
					// is about one time in three.
					int rand1= Random.Range(0,3);
					if(0 == rand1)
					{
						GameObject Core = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Core.transform);
						Core.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.NORMAL;
						Core.transform.position = pos;
						Core.transform.localRotation = Quaternion.identity;
					}
				}
				else
				{
					GameObject Core = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Core.transform);
					Core.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.NORMAL;
					Core.transform.position = pos;
					Core.transform.localRotation = Quaternion.identity;
				}
			}
		}
	}
	
	private void DropZem(Vector3 pos)
	{
		if( null == LootZemData )
			return;
		
		// Random.value may return 1, so the roll lies in 0..100. The thresholds are tested rarest
		// first, which makes rising values act as cumulative bands. With RARE_4 5, RARE_3 15,
		// RARE_2 40 and RARE_1 100, rolls 0-4 give Zem1, 5-14 Zem2, 15-39 Zem3 and 40-100 Zem4.
		// Only the last test includes its bound.
		int rand = (int)(Random.value * 100.0f);
		GameObject spawnTr = null;
		if(rand < LootZemData.Zem[(int)ZemRat.RARE_4])
		{
			spawnTr = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Zem1.transform);
			spawnTr.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.RARE_3;
		}
		else if(rand < LootZemData.Zem[(int)ZemRat.RARE_3])
		{
			spawnTr = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Zem2.transform);
			spawnTr.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.RARE_5;
		}
		else if(rand < LootZemData.Zem[(int)ZemRat.RARE_2])
		{
			spawnTr = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Zem3.transform);
			spawnTr.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.RARE_10;
		}
		else if(rand <= LootZemData.Zem[(int)ZemRat.RARE_1])
		{
			spawnTr = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Zem4.transform);
			spawnTr.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.RARE_25;
		}
		else
		{
			spawnTr = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Core.transform);
			spawnTr.GetComponent<ItemBehavior>().InGameDataId = (int)CORE_POINT_VALUES.NORMAL;
		}
		
		spawnTr.transform.position = pos;
		spawnTr.transform.localRotation = Quaternion.identity;
	}
	
	sealed class IngameItemData
	{
		public GameObject prefab;
    	public INGAME_ITEM_ID ingameItemId;
	}
	
	/// <summary>
	/// Builds the table anew on each call and returns the first entry whose id matches, or null
	/// when none does.
	/// </summary>
	private static IngameItemData FindIngameItemData(INGAME_ITEM_ID id)
	{
		IngameItemData[] items = new IngameItemData[] 
		{
			new IngameItemData { prefab = Global.PrefabMgr.preloader.Core, ingameItemId = INGAME_ITEM_ID.Core },
			new IngameItemData { prefab = Global.PrefabMgr.preloader.SuperShot, ingameItemId = INGAME_ITEM_ID.SuperShot },
			new IngameItemData { prefab = Global.PrefabMgr.preloader.DoubleCore, ingameItemId = INGAME_ITEM_ID.DoubleCore },
			new IngameItemData { prefab = Global.PrefabMgr.preloader.DoubleScore, ingameItemId = INGAME_ITEM_ID.DoubleScore },
			new IngameItemData { prefab = Global.PrefabMgr.preloader.Shield, ingameItemId = INGAME_ITEM_ID.Shield },
			new IngameItemData { prefab = Global.PrefabMgr.preloader.ChargeBp, ingameItemId = INGAME_ITEM_ID.ChargeBP},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.CallBombard, ingameItemId = INGAME_ITEM_ID.SupportBombing},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.RecoveryHp, ingameItemId = INGAME_ITEM_ID.LifeUp},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.PowerUp, ingameItemId = INGAME_ITEM_ID.PowerUp},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.ScoreBronze, ingameItemId = INGAME_ITEM_ID.ScoreBronze},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.ScoreSilver, ingameItemId = INGAME_ITEM_ID.ScoreSilver},
			new IngameItemData { prefab = Global.PrefabMgr.preloader.ScoreGold, ingameItemId = INGAME_ITEM_ID.ScoreGold},
		};
		foreach (var item in items)
		{
			if (item.ingameItemId == id)
				return item;
		}
		return null;
	}
	
	sealed class DropItemData {
		public LootItemType itemType;
		public IngameItemData itemData;
	}
	
	private void DropItem(Vector3 pos)
	{
		if(null == LootItemData)
			return;
		
		// SuperShot sets no itemType, so its rate is read at the LootItemType value 0. Entries are
		// tried in this order.
		var itemDatas = new DropItemData[] {
			new DropItemData { itemData = FindIngameItemData(INGAME_ITEM_ID.SuperShot) },
			new DropItemData { itemType = LootItemType.DoubleCore, itemData = FindIngameItemData(INGAME_ITEM_ID.DoubleCore) },
			new DropItemData { itemType = LootItemType.DoubleScore,itemData = FindIngameItemData(INGAME_ITEM_ID.DoubleScore) },
			new DropItemData { itemType = LootItemType.Shield,itemData = FindIngameItemData(INGAME_ITEM_ID.Shield) },
			new DropItemData { itemType = LootItemType.BPCharger,itemData = FindIngameItemData(INGAME_ITEM_ID.ChargeBP) },
			new DropItemData { itemType = LootItemType.CallBombard,itemData = FindIngameItemData(INGAME_ITEM_ID.SupportBombing) },
			new DropItemData { itemType = LootItemType.LifeUp,itemData = FindIngameItemData(INGAME_ITEM_ID.LifeUp) },
			new DropItemData { itemType = LootItemType.PowerUp,itemData = FindIngameItemData(INGAME_ITEM_ID.PowerUp) },
		};
		
		// One roll of 0..98 is compared with each nonzero rate in turn, and the first rate it does
		// not exceed wins, so order matters. Suppose the DoubleCore rate is 20, the Shield rate is
		// 60, and earlier entries have rate 0: a roll of 40 passes DoubleCore and drops a Shield.
		// A roll above every rate drops nothing.
		int rand= Random.Range(0,99);
		var lootData = LootItemData;
		foreach (var itemData in itemDatas) {
			var rate = lootData.LootData[(int)itemData.itemType].Rate;
			if (rate == 0) continue;
			if (rand <= rate) {
				CreateItem(pos, itemData.itemData);
				break;
			}
		}
	}
	
	static private GameObject CreateItem(Vector3 pos, IngameItemData itemData)
	{
		// Returns null without spawning when the preloader holds no prefab for this id.
		if (itemData.prefab == null)
			return null;
		
		GameObject obj = Global.PrefabMgr.Spawn(itemData.prefab.transform);		
		obj.GetComponent<ItemBehavior>().InGameDataId = (int)itemData.ingameItemId;
		
		obj.transform.position = pos;
		obj.transform.localRotation = Quaternion.identity;
		return obj;
	}
	static public GameObject CreateItem(Vector3 pos, INGAME_ITEM_ID itemId)
	{
		var item = FindIngameItemData(itemId);
		return CreateItem(pos, item);
	}
}
