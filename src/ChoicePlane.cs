/*
 * Shows one side of a plane comparison: a ship sprite, a combat-power label and a price label.
 * Init copies a favorite-plane list. The left side displays the current main ship, while the right
 * side displays entries from that list by index, and RemoveIndex drops the list's head. SortByItem
 * is a comparison for ordering such lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChoicePlane : MonoBehaviour {
    public EM_LeftOrRight _LeftOrRight;
    public UILabel Label_ZhanDouLi;
    public UISprite Ship;
    public UILabel Label_Price;
    public List<MainShipInfo> FavorListPlane = new List<MainShipInfo>();

    public enum EM_LeftOrRight
    { 
        Left,Right

    }
    void Start () 
    {

    }
 
    /// <summary>
    /// Appends each given ship in order. The list is not cleared first, so a second call adds the
    /// ships again.
    /// </summary>
    public void Init(List<MainShipInfo> _FavorListPlane)
    {
        if ( _LeftOrRight == EM_LeftOrRight.Left )
        {
            for ( int i = 0; i < _FavorListPlane.Count; i++ )
            {
                MainShipInfo mainShipInfoTemp = _FavorListPlane[i];
                FavorListPlane.Add( mainShipInfoTemp );
            }
        }
        else if(_LeftOrRight == EM_LeftOrRight.Right)
        {
          
            for ( int i = 0; i < _FavorListPlane.Count; i++ )
            {
                MainShipInfo mainShipInfoTemp = _FavorListPlane[i];
                FavorListPlane.Add( mainShipInfoTemp );
            }
        }
       
      
    }

    public void Set_ZhanDouLi(int Plane_ZDL)
    {
        Label_ZhanDouLi.text = Plane_ZDL.ToString();
    }

    public void Set_PlanePrice(int Plane_Price)
    {
        Label_Price.text = Plane_Price.ToString();
    }

    /// <summary>
    /// 把参考游戏的一个机，按照marklist的ID的值来显示不同的飞机
    /// </summary>
    public bool Set_ShipSprById(int ListID)
    {
        if (_LeftOrRight == EM_LeftOrRight.Left)
        {
            Ship.spriteName = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.Icon_Resource.ToString();
        }
        else if (_LeftOrRight == EM_LeftOrRight.Right)
        {
            // The right side needs at least two favorites and an index inside the list; otherwise
            // it logs and returns false, leaving the sprite unchanged.
            if ( ListID < FavorListPlane.Count && FavorListPlane.Count >= 2 )
            {
                Ship.spriteName = FavorListPlane[ListID].Detail.Icon_Resource.ToString();
            }
            else
            {
                UnityEngine.Debug.Log( "____________没得飞机来显示了_________!" );
                return false;

            }
        }
        return true;
      
    }

    public void Set_ShipSprByCurrMainPlane(  )
    {
        Ship.spriteName = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.Icon_Resource.ToString();
    }

    public void Set_ShipSprByFirstPlane()
    {
        Ship.spriteName = Global.PlayerInfo.CurrentMainShip.Detail.Icon_Resource.ToString();
    }

    public void RemoveIndex()
    {
        if (FavorListPlane.Count >= 1)
        {
            FavorListPlane.RemoveAt(0);
        }
    }
    /// <summary>
    /// Orders ships whose FavorCount is not -1 first, by ascending FavorCount; ships that both have
    /// -1 follow, by ascending Id. For example, counts 5 and -1 return -1, putting the first ship
    /// ahead; counts 2 and 7 also return -1.
    /// </summary>
    public static int SortByItem( MainShipInfo a, MainShipInfo b )
    {
        if ( a.FavorCount != -1 || b.FavorCount != -1 )//* 数量不等于-1就是认为有了购买
        {
            if ( a.FavorCount == -1 )
            {
                return 1;
            }
            else if ( b.FavorCount == -1 )
            {
                return -1;
            }
            else if ( a.FavorCount > b.FavorCount )
            {
                return 1;
            }
            else if ( a.FavorCount < b.FavorCount )
            {
                return -1;
            }
        }
        else if ( a.FavorCount == b.FavorCount )
        {
            if ( a.Id > b.Id )
            {
                return 1;
            }
            else if ( a.Id < b.Id )
            {
                return -1;
            }
        }

         // Equal counts, or equal Ids among ships at -1, compare as 0.
         return 0;
    }

}
