/*
 * Spawns background prefabs on per-entry random timers and scrolls each spawned object along -z
 * until it passes an exit depth, then returns it to the pool. InitFlowObjectInfo must run first:
 * it sizes parallel arrays indexed like flowObjectInfoList and sets the flag that lets Update
 * spawn. Each frame, Update runs UpdateSpawnTime, which calls OnSpawnFlowObject, and then
 * MoveFlowObject, which despawns objects that have left. Entries marked isOnlyOne hold a per-entry
 * flag that blocks further spawns until their object leaves. RemoveFlowObjectInfo stops spawning
 * and despawns every live object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundFlowObjectController : MonoBehaviour 
{
    /// <summary>
    /// The integer value sets the spawn height through y = level * -100 - 100, so Level1 spawns at
    /// y -100 and Level6 at y -600.
    /// </summary>
    public enum ObjectDepthLevel
    {
        Level1 = 0,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6
    }

	#region data from file 

    /// <summary>
    /// One inspector-edited entry per element of flowObjectInfoList; each entry gets its own spawn
    /// timer and draws its random values from the min/max pairs below.
    /// </summary>
    [System.Serializable]
    public class TestFlowObjectClass
    {
        public ObjectDepthLevel     depthlevel;

        /// <summary>
        /// 흐르는 오브젝트 프리팹 리스트
        /// </summary>
        public GameObject[] FlowObjects;

        /// <summary>
        /// 오브젝트 최소 크기
        /// </summary>
        public float ObjectScaleMin;
        /// <summary>
        /// 오브젝트 최대 크기
        /// </summary>
        public float ObjectScaleMax;

        /// <summary>
        /// 오브젝트 생성 간격 최소
        /// </summary>
        public float SpawnIntervalMin;
        /// <summary>
        /// Upper bound for the seconds between spawns; the float overload of Random.Range picks a
        /// value between SpawnIntervalMin and this, both included.
        /// </summary>
        public float SpawnIntervalMax;

        /// <summary>
        /// 오브젝트 움직임 속도 최소
        /// </summary>
        public float MoveSpeedMin;
        public float MoveSpeedMax;

        /// <summary>
        /// 오브젝트 회전 속도 최소
        /// </summary>
        public float RotationSpeedMin;
        public float RotationSpeedMax;

        /// <summary>
        /// 회전 여부
        /// </summary>
        public bool isRotation;
        /// <summary>
        /// 씬에 단 한개만 존재 여부
        /// </summary>
        public bool isOnlyOne;
    }

    /// <summary>
    /// Runtime record rolled once at spawn time. Because this is a struct, FlowObjectList[i] yields
    /// a copy, so its fields cannot be changed in place through the list indexer.
    /// </summary>
    public struct BackGroundFlowObjectInfo
    {
        public GameObject      FlowObject;

        /// <summary>
        /// 오브젝트 속도
        /// </summary>
        public float   FlowObjectSpeed;
        /// <summary>
        /// 회전 값
        /// </summary>
        public float   FlowObjectRotSpeed;
        /// <summary>
        /// 오브젝트 크기
        /// </summary>
        public float   FlowObejectScale;
        /// <summary>
        /// 회전 방향
        /// </summary>
        public Vector3     FlowRotationDir;
        /// <summary>
        /// 회전 여부
        /// </summary>
        public bool        isRotation;
        /// <summary>
        /// 씬에 단 한개만 존재 여부
        /// </summary>
        public bool        isOnlyOne;

        /// <summary>
        /// 오브젝트 레이어
        /// </summary>
        public ObjectDepthLevel     DepthLevel;
    }

    /// <summary>
    /// Its element index is the index used by every per-entry array below.
    /// </summary>
    public TestFlowObjectClass[]               flowObjectInfoList;

    #endregion

	#region data from origin 
	
    /// <summary>
    /// Live spawned objects; MoveFlowObject removes entries once they pass the exit depth.
    /// </summary>
    List<BackGroundFlowObjectInfo>  FlowObjectList = new List<BackGroundFlowObjectInfo>();

    int                             FlowTypeCount;

    /// <summary>
    /// Per-entry arrays with the same length as flowObjectInfoList, allocated in InitFlowObjectInfo
    /// and nulled in RemoveFlowObjectInfo.
    /// </summary>
    float[]                         IntervalMin;
    float[]                         IntervalMax;

    /// <summary>
    /// UpdateTime counts seconds since an entry's last spawn attempt, and IntervalTime is the
    /// randomly rolled target.
    /// </summary>
    float[]                         UpdateTime;
    float[]                         IntervalTime;

    /// <summary>
    /// True while a single-instance entry has a live object, which blocks further spawns for that
    /// entry.
    /// </summary>
    bool[]                          IsOnlyOne;

    /// <summary>
    /// UpdateSpawnTime runs only while this is true; it is set only after initialisation finds at
    /// least one entry.
    /// </summary>
    bool                            IsSpawnFlowObject;

    /// <summary>
    /// Vertical spacing between depth levels, used in the spawn height formula.
    /// </summary>
    readonly float                  DepthSize = 100f;

    #endregion


	#region public method 

    /// <summary>
    /// The arrays are allocated before the empty check, so with zero entries the flag stays false
    /// and no spawning happens.
    /// </summary>
    public void InitFlowObjectInfo()
    {
        IsSpawnFlowObject = false;

        FlowTypeCount = flowObjectInfoList.Length;
        
        IntervalMin = new float[FlowTypeCount];
        IntervalMax = new float[FlowTypeCount];
        UpdateTime = new float[FlowTypeCount];
        IntervalTime = new float[FlowTypeCount];
        IsOnlyOne = new bool[FlowTypeCount];
        
        if(FlowTypeCount <= 0)
        {
            Debug.Log("BackGroundFlowObjectController : FlowObjectList is Empty");

            return;
        }

        for(int i = 0; i < FlowTypeCount; i++)
        {
            IntervalMin[i] = flowObjectInfoList[i].SpawnIntervalMin;
            IntervalMax[i] = flowObjectInfoList[i].SpawnIntervalMax;

            // Each entry waits one random interval before its first spawn, so spawning does not
            // start immediately.
            IntervalTime[i] = Random.Range(IntervalMin[i], IntervalMax[i]);

            UpdateTime[i] = 0f;

            IsOnlyOne[i] = false;
        }

        IsSpawnFlowObject = true;
    }

    /// <summary>
    /// The flag is cleared together with the arrays, so UpdateSpawnTime returns early instead of
    /// reading the nulled arrays; calling InitFlowObjectInfo again restarts spawning.
    /// </summary>
    public void RemoveFlowObjectInfo()
    {
        FlowTypeCount = 0;
        IntervalMin = null;
        IntervalMax = null;
        UpdateTime = null;
        IntervalTime = null;
        IsOnlyOne = null;

        IsSpawnFlowObject = false;

        for(int i = 0; i < FlowObjectList.Count; i++)
        {
            Global.PrefabMgr.Despawn(FlowObjectList[i].FlowObject);
        }

        FlowObjectList.Clear();
    }

	#endregion


	#region monobehavior method

    /// <summary>
    /// Spawning runs before moving, so a newly spawned object moves in the same frame it appears.
    /// </summary>
    void Update() 
    {
        UpdateSpawnTime();
        MoveFlowObject();
	}
	#endregion


	#region inner method 
    /// <summary>
    /// 오브젝트 생성 시간 갱신
    /// </summary>
    void UpdateSpawnTime()
    {
        if (!IsSpawnFlowObject)
        {
            return;
        }

        for(int i = 0; i < FlowTypeCount; i++)
        {
            UpdateTime[i] += Time.smoothDeltaTime;

            // Example: if IntervalTime[i] was rolled as 2.5, the entry spawns once 2.5 seconds
            // have built up, then rolls a new interval and restarts from zero.
            if(UpdateTime[i] >= IntervalTime[i])
            {
                // For single-instance entries the timer still resets even when the spawn is
                // skipped, so after the live object leaves, the next spawn waits for the next
                // interval to run out.
                if(flowObjectInfoList[i].isOnlyOne)
                {
                    if(!IsOnlyOne[i])
                    {
                        OnSpawnFlowObject(i);
                        IsOnlyOne[i] = true;
                    }
                }
                else
                {
                    OnSpawnFlowObject(i);
                }

                IntervalTime[i] = Random.Range(IntervalMin[i], IntervalMax[i]);
                UpdateTime[i] = 0f;
            }
        }
    }

    /// <summary>
    /// 오브젝트 생성
    /// </summary>
    /// <param name="Index"></param>
    void OnSpawnFlowObject(int Index)
    {
        // An entry with an empty prefab array never spawns, but its timer keeps cycling.
        if(flowObjectInfoList[Index].FlowObjects.Length >= 1)
        {
            Bounds bound = Global.WorldBound.GetBound();
            // Keeps the spawn x at least 20 units inside each side of the world bound.
            float xPos = Random.Range(bound.min.x + 20f, bound.max.x - 20f);

            int FlowObjectRandomIndex = Random.Range(0, flowObjectInfoList[Index].FlowObjects.Length);

            BackGroundFlowObjectInfo fobjeinfoS = new BackGroundFlowObjectInfo();

            // A random prefab from the entry is spawned through the pool by its transform.
            fobjeinfoS.FlowObject = Global.PrefabMgr.EnemySpawn(flowObjectInfoList[Index].FlowObjects[FlowObjectRandomIndex].transform);
            fobjeinfoS.DepthLevel = flowObjectInfoList[Index].depthlevel;
            fobjeinfoS.FlowObjectSpeed = Random.Range(flowObjectInfoList[Index].MoveSpeedMin, flowObjectInfoList[Index].MoveSpeedMax);
            fobjeinfoS.FlowObjectRotSpeed = Random.Range(flowObjectInfoList[Index].RotationSpeedMin, flowObjectInfoList[Index].RotationSpeedMax);
            fobjeinfoS.FlowObejectScale = Random.Range(flowObjectInfoList[Index].ObjectScaleMin, flowObjectInfoList[Index].ObjectScaleMax);
            fobjeinfoS.FlowObject.transform.localScale = new Vector3(fobjeinfoS.FlowObejectScale, fobjeinfoS.FlowObejectScale, fobjeinfoS.FlowObejectScale);
            // Example: Level3 (value 2) with scale 41.7 gives y = 2 * -100 - 100 = -300 and z =
            // 900 + 41 / 2 = 920, because the scale is cut to an int before the integer halving.
            fobjeinfoS.FlowObject.transform.position = new Vector3(xPos, ((int)fobjeinfoS.DepthLevel * -DepthSize) - 100f, 900 + ((int)fobjeinfoS.FlowObejectScale / 2));
            // Each rotation axis gets -1 or +1 from ChooseDir.
            fobjeinfoS.FlowRotationDir = new Vector3(ChooseDir(), ChooseDir(), ChooseDir());
            fobjeinfoS.isRotation = flowObjectInfoList[Index].isRotation;
            fobjeinfoS.isOnlyOne = flowObjectInfoList[Index].isOnlyOne;

            if (null != fobjeinfoS.FlowObject)
            {
                fobjeinfoS.FlowObject.renderer.castShadows = false;
                fobjeinfoS.FlowObject.renderer.receiveShadows = false;
            }

            FlowObjectList.Add(fobjeinfoS);
        }
    }
    /// <summary>
    /// 오브젝트 움직이는 메서드
    /// </summary>
    void MoveFlowObject()
    {
        // Each object moves toward -z by its own speed times smoothDeltaTime, and spins if
        // rotation is enabled.
        for(int i = 0; i < FlowObjectList.Count; i++)
        {
            FlowObjectList[i].FlowObject.transform.position = new Vector3(FlowObjectList[i].FlowObject.transform.position.x,
                                                                             FlowObjectList[i].FlowObject.transform.position.y,
                                                                             FlowObjectList[i].FlowObject.transform.position.z - (FlowObjectList[i].FlowObjectSpeed * Time.smoothDeltaTime));
            if(FlowObjectList[i].isRotation)
            {
                FlowObjectList[i].FlowObject.transform.Rotate(FlowObjectList[i].FlowRotationDir * FlowObjectList[i].FlowObjectRotSpeed * Time.smoothDeltaTime);
            }

            // The exit depth scales with object size. Example: scale 40 leaves once z drops below
            // -140.
            if(FlowObjectList[i].FlowObject.transform.position.z < -FlowObjectList[i].FlowObejectScale - 100f)
            {
                // Clearing goes by depth level, so every entry sharing this level, not only the
                // one that spawned the object, may spawn again.
                if(FlowObjectList[i].isOnlyOne)
                {
                    RefreshOnlyOneInfo(FlowObjectList[i].DepthLevel);
                }

                Global.PrefabMgr.Despawn(FlowObjectList[i].FlowObject);
                FlowObjectList.RemoveAt(i);
                // Stepping back after RemoveAt makes the element that shifted into slot i get
                // processed rather than skipped.
                i--;
            }
        }
    }

    /// <summary>
    /// 레이어 깊이(x,y,z축 레벨)
    /// </summary>
    /// <param name="depthlevel"></param>
    void RefreshOnlyOneInfo(ObjectDepthLevel depthlevel)
    {
        // Clears the single-instance flag of each entry whose depthlevel matches.
        for(int i = 0; i < flowObjectInfoList.Length; i++)
        {
            if(flowObjectInfoList[i].depthlevel == depthlevel)
            {
                IsOnlyOne[i] = false;
            }
        }
    }

    /// <summary>
    /// 랜덤 방향 선택
    /// </summary>
    /// <returns></returns>
    float ChooseDir()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields -1, 0 or 1.
        // Mapping 0 to 1 makes +1 twice as likely as -1.
        float dir = Random.Range(-1, 2);
        if (dir == 0.0f) dir = 1.0f;
        return dir;
    }
    #endregion
}
