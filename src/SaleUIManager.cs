/*
 * Stores one discount percent per main plane type and per sub plane type. Adding a type again
 * overwrites its percent, looking up an absent type returns 0, and removing an absent type does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaleUIManager  {

    private Dictionary<MAIN_PLANE_TYPE, int> PlaneTypeDic = new Dictionary<MAIN_PLANE_TYPE, int>();
    private Dictionary<SUB_TYPE, int> SubTypeDic = new Dictionary<SUB_TYPE, int>();

    public void AddSaleMainPlane(MAIN_PLANE_TYPE type, int salePersent) {
        if (PlaneTypeDic.ContainsKey(type)) {
            PlaneTypeDic[type] = salePersent;
        }
        else {
            PlaneTypeDic.Add(type, salePersent);
        }
    }

    /// <summary>
    /// A stored percent of 0 and an absent type read the same to callers.
    /// </summary>
    public int FindSaleMainPlane( MAIN_PLANE_TYPE type) {
        if (PlaneTypeDic.ContainsKey(type)) {
            return PlaneTypeDic[type];
        }
        return 0;
    }

    public void RemoveSaleMainPlane( MAIN_PLANE_TYPE type) {
        if (PlaneTypeDic.ContainsKey(type)) {
            PlaneTypeDic.Remove(type);
        }
    }

    public void AddSaleSubPlane( SUB_TYPE type, int salePersent) {
        if (SubTypeDic.ContainsKey(type)) {
            SubTypeDic[type] = salePersent;
        }
        else {
            SubTypeDic.Add(type, salePersent);
        }
    }
    public int FindSaleSubPlane( SUB_TYPE type) {
        if (SubTypeDic.ContainsKey(type)) {
            return SubTypeDic[type];
        }
        return 0;
    }

    public void RemoveSaleSubPlane(SUB_TYPE type) {
        if (SubTypeDic.ContainsKey(type)) {
            SubTypeDic.Remove(type);
        }
    }
}
