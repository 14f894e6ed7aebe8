/*
 * Manages a scrolling NGUI grid. AddPrefab adds children under RootGrid, ResetPosition re-lays
 * them out and scrolls back, and ResetScrollView destroys every child. On each frame where the
 * clipping panel has moved, Update works out which row indices fall inside the visible area plus a
 * margin and activates only those children. The resets set m_oldPos to zero, forcing a recompute
 * on the next frame unless the panel sits exactly at zero.
 */
using UnityEngine;
using System.Collections;

public class ScrollViewMng : MonoBehaviour
{
    public GameObject RootGrid;
    public UIDraggablePanel DraggablePanel;

    private Vector3 m_oldPos;
    private UIPanel panel;

    // Use this for initialization
    void Start()
    {
        // Without an assigned grid, this object's own children are the rows.
        if (null == RootGrid)
        {
            RootGrid = gameObject;
        }

        panel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    public GameObject AddPrefab(GameObject prefab)
    {
        GameObject obj = NGUITools.AddChild(RootGrid, prefab);

        return obj;
    }

    public void ResetPosition()
    {
        RootGrid.GetComponent<UIGrid>().Reposition();
        NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
        // Assumes RootGrid's parent holds the UIDraggablePanel.
        RootGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
        m_oldPos = Vector3.zero;
    }

    public void ResetScrollView()
    {
        int count = RootGrid.transform.GetChildCount();
        if (count <= 0) return;

        if (null == panel)
        {
            panel = NGUITools.FindInParents<UIPanel>(gameObject);
        }
        // Turned off while destroying children and restored afterwards.
        bool isStatic = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;

        // Runs backwards so each index still names a live child while children are destroyed
        // immediately.
        for (int index = count - 1; index >= 0; index--)
        {
            Transform tran = RootGrid.transform.GetChild(index);
            if (null != tran)
            {
                NGUITools.DestroyImmediate(tran.gameObject);
            }
        }
        DraggablePanel.RestrictWithinBounds(true);

        SpringPanel spring = panel.GetComponent<SpringPanel>();

        if (null != spring)
        {
            Vector3 vec = spring.target;
            // Zeroing the spring target stops a running spring from pulling back to the old scroll
            // offset.
            vec.Set(0, 0, 0);
            spring.target = vec;
        }

        panel.widgetsAreStatic = isStatic;
        m_oldPos = Vector3.zero;
    }

    /// <summary>
    /// Includes children that Update has hidden, since inactive children still count.
    /// </summary>
    public System.Collections.ArrayList GetPrefabs()
    {
        System.Collections.ArrayList addObjs = new System.Collections.ArrayList();
        int count = RootGrid.transform.GetChildCount();
        for (int index = 0; index < count; index++)
        {
            addObjs.Add(RootGrid.transform.GetChild(index).gameObject);
        }

        return addObjs;
    }

    // Update is called once per frame
    void Update()
    {
        if (null == panel) return;

        if (m_oldPos != panel.transform.localPosition)
        {
            m_oldPos = panel.transform.localPosition;

            float cellheight = RootGrid.GetComponent<UIGrid>().cellHeight;
            // clipValue is the number of rows that fit. With clip height 400 and cellHeight 100 it
            // is 4 and centerValue is 2; with clipRange.y -300, index is (2 + 300) / 100,
            // truncated to 3.
            float clipValue = panel.clipRange.w / cellheight;
            float centerValue = clipValue / 2.0f;
            int index = (int)((centerValue - panel.clipRange.y) / cellheight);

            int around = 4;

            int indexMin = index - around;
            // Continuing the example, indexMin is -1 and indexMax is 3 + 4 + 4 = 11; with one more
            // row on each side, children 0 to 12 stay active.
            int indexMax = index + (int)clipValue + around;

            ChangeVisibleUpdate(RootGrid, indexMin - 1, indexMax + 1);
        }
    }

    void ChangeVisibleUpdate(GameObject rootGrid, int indexMin, int indexMax)
    {
        // Hidden children keep their place in the transform, so indices stay aligned with grid
        // rows.
        for (int index = 0; index < rootGrid.transform.GetChildCount(); index++)
        {
            Transform tran = rootGrid.transform.GetChild(index);
            if (index >= indexMin && index <= indexMax)
            {
                NGUITools.SetActive(tran.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(tran.gameObject, false);
            }
        }
    }
}
