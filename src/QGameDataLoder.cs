/*
 * Unity component whose Start calls QGameDataMgr.Get.Init for data setup.
 */
using UnityEngine;

public class QGameDataLoder : MonoBehaviour
{
    void Start ()
    {
        // 데이터 초기화 
        QGameDataMgr.Get.Init ();
    }
}
