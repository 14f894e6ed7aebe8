using UnityEngine;

/// <summary>
/// The client's running time since login, which the server limits: when it answers 102 (played for
/// too long) the clock restarts, and once the player has read the notice (OnMsgRev) the session ends
/// and the game goes back to the login scene.
/// </summary>
public class QClientRuningTime
{
    static QClientRuningTime m_instance = null;
    public static QClientRuningTime Get
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new QClientRuningTime();
            }
            return m_instance;
        }
    }

    float m_fStartTime = 0f;
    bool m_bIsLogin = false;

    /// <summary>Set when the login reply arrives; the clock starts with the session.</summary>
    public bool IsLogin
    {
        get { return m_bIsLogin; }
        set
        {
            if (value && !m_bIsLogin)
            {
                Reset();
            }
            m_bIsLogin = value;
        }
    }

    public void Reset()
    {
        m_fStartTime = Time.realtimeSinceStartup;
    }

    public void OnMsgRev(bool isOk)
    {
        IsLogin = false;
        Application.LoadLevel("LoginScene");
    }
}
