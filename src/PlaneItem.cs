using UnityEngine;

/// <summary>
/// Data for one plane entry in the hangar list.
/// </summary>
public class PlaneItem
{
    public int _Index { get; set; }//고유 ID, MainShipInfo의 member인 int Idx
    public int _ItemID { get; set; }//데이타테이블 기준 ID
    public bool _IsCenter { get; set; }//중앙인지
    public bool _IsSelected { get; set; }//선택되어짐
    public HangarUIManager.UI_PLANETYPE _PlaneType { get; set; }//2D, 3D
}
