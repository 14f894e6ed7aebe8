/*
 * Despawns its own object through the prefab manager when it receives the OnClearBullet message.
 */
using UnityEngine;

public class BeamChaserBulletBehavior : MonoBehaviour
{
    void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(gameObject);
    }
}
