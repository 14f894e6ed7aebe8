/*
 * Spawns the WeaponObject prefab once in Start, parents it to this object and moves it to
 * WeaponPos; Update does nothing, and onScoreHandler is never invoked here.
 */
using UnityEngine;

public class WeaponChildEquip : MonoBehaviour
{
    public GameObject WeaponObject;
    public Transform WeaponPos;

    public delegate void OnScore();
    public OnScore onScoreHandler;

    void Start()
    {
        PlayerInfo player = Global.PlayerInfo;

        GameObject obj = Global.PrefabMgr.Spawn(WeaponObject.transform);
        obj.transform.parent = this.gameObject.transform;
        obj.transform.position = WeaponPos.transform.position;
        if (player.GameInfo.CurrentSubShip == null)
            return;
    }

    void Update()
    {
    }
}
