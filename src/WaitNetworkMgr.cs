using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "waiting for the network" indicator. Callers show it under a key when a request starts and
/// hide it under the same key when the reply (or failure) arrives; the indicator object
/// (m_objWaitUI, "WaitNetworkUI") is active while any key is pending. It lives across scene
/// loads, since a wait started in one scene may end in the next.
/// </summary>
public class WaitNetworkMgr : MonoBehaviour
{
    public GameObject m_objWaitUI = null;

    private List<string> m_keys = new List<string>();   // pending keys, oldest first

    private static WaitNetworkMgr m_instance = null;

    /// <summary>
    /// The instance in the scene, or a new "WaitNetworkMgr" object with a "WaitNetworkUI" child
    /// when none exists.
    /// </summary>
    public static WaitNetworkMgr Get
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = FindObjectOfType(typeof(WaitNetworkMgr)) as WaitNetworkMgr;
                if (null == m_instance)
                {
                    GameObject go = new GameObject("WaitNetworkMgr");
                    m_instance = go.AddComponent<WaitNetworkMgr>();
                    DontDestroyOnLoad(go);
                }
                if (null == m_instance.m_objWaitUI)
                {
                    m_instance.m_objWaitUI = new GameObject("WaitNetworkUI");
                    m_instance.m_objWaitUI.tag = "WaitNetworkUI";
                    m_instance.m_objWaitUI.transform.parent = m_instance.transform;
                }
                m_instance.UpdateUI();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Adds key to the pending keys (once). isBuy marks a purchase wait (HandlerPackageItemPupup);
    /// it is only logged.
    /// </summary>
    public void Show(string key, bool isBuy)
    {
        if (!m_keys.Contains(key))
            m_keys.Add(key);
        Debug.Log(string.Format("WaitNetwork Show {0}{1} ({2} pending)", key, isBuy ? " (buy)" : "", m_keys.Count));
        UpdateUI();
    }

    /// <summary>Removes key; a key that is not pending changes nothing.</summary>
    public void Hide(string key)
    {
        if (!m_keys.Remove(key))
            return;
        Debug.Log(string.Format("WaitNetwork Hide {0} ({1} pending)", key, m_keys.Count));
        UpdateUI();
    }

    /// <summary>Drops every pending key.</summary>
    public void HideForce()
    {
        if (m_keys.Count > 0)
            Debug.Log("WaitNetwork HideForce " + string.Join(",", m_keys.ToArray()));
        m_keys.Clear();
        UpdateUI();
    }

    public bool IsUse(string key)
    {
        return m_keys.Contains(key);
    }

    /// <summary>The most recently shown key still pending, or "" when none is.</summary>
    public string GetKey()
    {
        return m_keys.Count > 0 ? m_keys[m_keys.Count - 1] : string.Empty;
    }

    void UpdateUI()
    {
        if (null != m_objWaitUI)
            m_objWaitUI.SetActive(m_keys.Count > 0);
    }

    void OnApplicationQuit()
    {
        m_instance = null;
    }
}
