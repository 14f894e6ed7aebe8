/*
 * Lazily created singleton for the stored user ID. The first access loads it from the "UserID"
 * key, using an empty string when nothing is saved, and SaveInfo writes it back.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LocalUserID {
    public string m_szUserID;

    static LocalUserID m_instance = null;
    public static LocalUserID Get
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new LocalUserID();
                m_instance.LoadInfo();
            }
            return m_instance;
        }
    }

    public bool SaveInfo()
    {
        DataSerializeMgr.SetString("UserID", this.m_szUserID);
        return true;
    }

    bool LoadInfo()
    {
        m_szUserID = DataSerializeMgr.GetString("UserID", string.Empty);
        return true;
    }
}
