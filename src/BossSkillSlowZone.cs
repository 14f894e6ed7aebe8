/*
 * Holds the left, middle and right slow-zone objects. Show activates at most one of them after
 * hiding all three.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSkillSlowZone : MonoBehaviour
{

    public GameObject leftZone;
    public GameObject rightZone;
    public GameObject midZone;


    List<GameObject> listSlowZone;


    // Use this for initialization
    void Start()
    {
        listSlowZone = new List<GameObject>();

        // Insertion order sets the index mapping: 0 is left, 1 is middle, 2 is right.
        listSlowZone.Add(leftZone);
        listSlowZone.Add(midZone);
        listSlowZone.Add(rightZone);

        HideAll();
    }

    public void HideAll()
    {
        // 일단 다 비활성화
        for ( int i = 0; i < listSlowZone.Count; i++)
        {
            GameObject zone = listSlowZone[i];
            // Unity's bool conversion skips zones that were never assigned.
            if (zone)
            {
                zone.SetActiveRecursively(false);
            }
        }
    }

    public void Show(int index)
    {
        HideAll();

        // An index of 3 or more returns with every zone already hidden.
        if ( index >= listSlowZone.Count )
        {
            return;
        }

        GameObject zone = listSlowZone[index];
        if ( zone)
        {
            zone.SetActiveRecursively(true);
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
