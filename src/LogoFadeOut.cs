/*
 * Plays a logo sequence by showing one child at a time. Each step advances when its countdown
 * expires, and scene index 1 loads once the steps run out. Step durations come from the two timer
 * lists, 0.5 s and then 0.1 s, and a sound plays once when step 1 is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogoFadeOut : MonoBehaviour {
    List<float> listMaxTime = new List<float>();
    List<float> listCurrTime = new List<float>();
    public float m_fMaxTime = 1.5f;
    public float m_fCurrTime = 1.5f;
    public int m_nStepLogo = 0;
    public bool m_bCyroNexSoundPlay = false;
    public UnityEngine.AudioClip audioClip = null;

	void Awake()
	{
	    listMaxTime.Add(0.5f);
	    listMaxTime.Add(0.1f);
	    listCurrTime.Add(0.5f);
	    listCurrTime.Add(0.1f);
	}
	
    void Update()
    {
        // With two timers the scene loads at step 2; for example, after 0.5 s the step goes from 0
        // to 1, and after 0.1 s more from 1 to 2.
        if (listCurrTime.Count <= m_nStepLogo)
        {
            Application.LoadLevel(1);
            return;
        }

        listCurrTime[m_nStepLogo] -= Time.deltaTime;
        if (listCurrTime[m_nStepLogo] < 0)
        {
            // Refills the expired timer to its full duration before the step changes.
            listCurrTime[m_nStepLogo] = listMaxTime[m_nStepLogo];

            // If no child exists for the current step, the step resets and the scene loads
            // immediately.
            if (transform.GetChildCount() <= m_nStepLogo)
            {
                m_nStepLogo = 0;
                Application.LoadLevel(1);
            }
            else
            {
                m_nStepLogo++;
            }
            return;
        }

        // Activates only the child that matches the current step and deactivates the others.
        if (transform.GetChildCount() > m_nStepLogo)
        {
			for(int i=0;i<transform.GetChildCount();i++)
			{
	            bool bActive = false;
				if ( m_nStepLogo == i )
					bActive = true;
				
				Transform t = transform.GetChild(i);
				if (t == null) continue;
				t.gameObject.SetActiveRecursively(bActive);
			}
			
            if (!m_bCyroNexSoundPlay && m_nStepLogo == 1)
            {
                NGUITools.PlaySound(this.audioClip);
                m_bCyroNexSoundPlay = true;
            }
        }
    }
}
