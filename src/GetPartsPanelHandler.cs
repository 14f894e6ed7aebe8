/*
 * Fills a scrollable list with one row per part collected in the run. ShowGetPartsList first
 * raises the game-clear event and resets the clipped panel. It then instantiates a row from
 * m_objItem for each entry in GetTakePartsList that has ability data. RemovePartsItems destroys
 * every row under the grid.
 */
using System.Collections.Generic;

public class GetPartsPanelHandler : UnityEngine.MonoBehaviour {

	public UnityEngine.GameObject m_objItem;
	public UnityEngine.GameObject m_objPanel;
	public UnityEngine.GameObject m_objGrid;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void PlayerStop() {
        // The delegate is invoked only when something is subscribed, because calling a null
        // delegate would throw.
        if (Global.PlayerInfo.GameInfo.OnGameClear != null) {
            Global.PlayerInfo.GameInfo.OnGameClear();
        }
	}

	public void ShowGetPartsList() {
		PlayerStop();

		//list item init

		InitDragablePanel();

		AddPartsItems();
	}

	private void InitDragablePanel() {
		UIPanel panel = m_objPanel.GetComponent<UIPanel>();
		// NGUI clip range with its centre at (0, 5) and a size of 634 by 500.
		panel.clipRange = new UnityEngine.Vector4(0.0f, 5.0f, 634.0f, 500.0f);
		panel.transform.localPosition = new UnityEngine.Vector3(0,0,-1);
	}

	private void AddPartsItems() {
		Dictionary<string, int> dicList = Global.PlayerInfo.GameInfo.GetTakePartsList();

		int i = 0;
		foreach (KeyValuePair<string, int> item in dicList) {
			// Keys are part IDs held as strings; a non-numeric key throws FormatException and
			// stops the loop.
			int id = int.Parse(item.Key);
			int count = item.Value;

			QDataPartsAbility specAbility = QGameDataMgr.Get.FindPartsAbilityItem(id);
			// Unknown IDs are skipped without advancing i, so the rows stay evenly spaced.
			if (null == specAbility)
				continue;

			UnityEngine.GameObject objItem = UnityEngine.Object.Instantiate(m_objItem) as UnityEngine.GameObject;
			objItem.transform.parent = m_objGrid.transform;
			// Row i sits at y = 435 - 103i, which gives 435, 332, 229 and so on.
			objItem.transform.localPosition = new UnityEngine.Vector3(0.0f,435-(i*103),-2);
			objItem.transform.localRotation = UnityEngine.Quaternion.identity;
			objItem.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
			objItem.name = specAbility.PartsID.ToString();
			// The drag target is the UIDraggablePanel on this object's parent, so this handler
			// must sit directly under that panel.
			objItem.GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.GetComponent<UIDraggablePanel>();

			Global.UtilFunction.GetChild(objItem, "PartsIcon").GetComponent<UISlicedSprite>().spriteName = specAbility.IconResource;
			Global.UtilFunction.GetChild(objItem, "PartsCount").GetComponent<UILabel>().text = count.ToString();
			Global.UtilFunction.GetChild(objItem, "PartsGrade").GetComponent<UILabel>().text = specAbility.ScriptGrade;
			Global.UtilFunction.GetChild(objItem, "PartsInstallType").GetComponent<UILabel>().text = specAbility.ScriptUsablePlane;
			Global.UtilFunction.GetChild(objItem, "PartsName").GetComponent<UILabel>().text = specAbility.ScriptName;

			++i;
		}

		// Asks the grid to lay out its children again on its next update.
		m_objGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void RemovePartsItems() {
		System.Collections.ArrayList deleteList = new System.Collections.ArrayList();

		// All children are collected before any is destroyed, so the transform is not altered
		// while it is being enumerated.
		foreach(UnityEngine.Transform child in m_objGrid.transform) {
			deleteList.Add(child.gameObject);
		}

        foreach (UnityEngine.GameObject o in deleteList) {
			NGUITools.Destroy(o);
		}
	}
}
