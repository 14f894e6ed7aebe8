/*
 * Scrolls a stack of fog planes toward -z and wraps any plane that falls below changeHeight to one
 * fogHeight above the highest plane, giving an endless loop. Start first spreads the planes
 * fogHeight apart by list index, and Update then moves and recycles them each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundFogController : MonoBehaviour 
{
    public List<GameObject>     fogPlanes;
    public float                flowSpeed;

    public float                fogHeight = 1024;
    public float                changeHeight = -500;

    void Start()
    {
        if(fogPlanes.Count == 0)
        {
            return;
        }

        for(int i = 0; i < fogPlanes.Count; i++)
        {
            if (null == fogPlanes[i])
            {
                continue;
            }

            GameObject fogPlane = fogPlanes[i];
            // Plane i is pushed fogHeight * i beyond its scene z. With the default 1024, the
            // planes sit at offsets 0, 1024 and 2048.
            fogPlanes[i].transform.position = new Vector3(fogPlane.transform.position.x
                , fogPlane.transform.position.y
                , fogPlane.transform.position.z + (fogHeight * i));
        }
    }


    void Update()
    {
        if(fogPlanes.Count == 0)
        {
            return;
        }

        // The scroll speed scales with the full travel span. With the defaults, (1024 + 500) *
        // flowSpeed units per second.
        float moveValue = (Time.deltaTime * (fogHeight + -changeHeight)) * flowSpeed;

        for(int i = 0; i < fogPlanes.Count; i++)
        {
            if (null == fogPlanes[i])
            {
                continue;
            }

            GameObject fogPlane = fogPlanes[i];

            fogPlane.transform.position = new Vector3(fogPlane.transform.position.x, fogPlane.transform.position.y, fogPlane.transform.position.z + -moveValue);
           
            if (fogPlane.transform.position.z < changeHeight)
            {
                int topFigPosIndex = GetTopFigIndex();

                Vector3 topFogPlanePos = fogPlanes[topFigPosIndex].transform.position;
                topFogPlanePos.z = topFogPlanePos.z + fogHeight;
                // A top plane with a higher index has not moved yet this frame, so the target z is
                // pre-shifted by moveValue to keep the spacing after that plane moves.
                if (topFigPosIndex > i)
                {
                    topFogPlanePos.z = topFogPlanePos.z + -moveValue;
                }

                fogPlane.transform.position = topFogPlanePos;
            }
        }
    }

    /// <summary>
    /// Returns the index of the non-null plane with the highest z. If slot 0 is null, the first
    /// non-null plane replaces it as the starting candidate.
    /// </summary>
    int GetTopFigIndex()
    {
        int topindex = 0;

        for (int i = 0; i < fogPlanes.Count; i++)
        {
            if(null == fogPlanes[i])
            {
                continue;
            }

            if (null == fogPlanes[topindex] || fogPlanes[i].transform.position.z > fogPlanes[topindex].transform.position.z)
            {
                topindex = i;
            }
        }

        return topindex;
    }
}
