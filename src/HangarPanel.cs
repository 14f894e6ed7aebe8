using UnityEngine;

public class HangarPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTabActive()
    {
        // Reassigning the same value reruns the _ViewType setter each time the tab opens.
        HangarUIManager.Get._ViewType = HangarUIManager.Get._ViewType;		

        // Both upgrade panels are hidden whenever the tab opens.
        HangarUIManager.Get.SubUpgradePanel.GetComponent<SubPartsUpgradePanel>()._IsVisible = false;
        HangarUIManager.Get.UpgradePanel.GetComponent<PartsUpgradePanel>()._IsVisible = false;	
    }
}
