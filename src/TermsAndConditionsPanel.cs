/*
 * Shows a consent panel and closes it once both checkboxes are ticked. Open caches the children
 * Checkbox0 and Checkbox1 by name before showing the panel. Each check event hides the sender's
 * FirstMark child and tests whether every cached box is checked, and Close hides the panel and
 * empties the cache. OnEventClose hands quitting to a tagged ApplicationQuit object, and RecvMsg
 * quits on OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class TermsAndConditionsPanel : MonoBehaviour
{
    bool _init = false;
    Dictionary<string, UICheckbox> CheckBoxDic = new Dictionary<string, UICheckbox>();

	// Use this for initialization
	void Start( )
    {
	}
	
	// Update is called once per frame
	void Update( )
    {	
	}

    void init()
    {
        if (_init)
        {
            return;
        }

        for (int i = 0; i < 2; ++i)
        {
            string name = string.Format("Checkbox{0}", i.ToString());
            // Both children must exist and carry a UICheckbox; the _init guard keeps Add from
            // meeting a duplicate key until Close clears the cache.
            CheckBoxDic.Add(name, transform.FindChild(name).GetComponent<UICheckbox>());
        }
        _init = true;
    }

    public void Open()
    {
        init();
        NGUITools.SetActive(gameObject, true);
    }

    public void Close()
    {
        NGUITools.SetActive(gameObject, false);
        // Clearing the cache and resetting _init lets a later Open refill it.
        CheckBoxDic.Clear();
        _init = false;
    }


    // 체크 박스 체크시 이벤트
    void OnEventCheck( GameObject target )
    {
        if (CheckBoxDic.ContainsKey(target.name))
        {
            CheckBoxDic[target.name].isChecked = target.GetComponent<UICheckbox>().isChecked;

            Transform firstMark = target.transform.FindChild("FirstMark");
            if (null != firstMark)
            {
                NGUITools.SetActive(firstMark.gameObject, false);
            }
        }

        if (IsAllChecked())
        {
            Close();
        }
    }

    // 모든체크박스 체크여부
    bool IsAllChecked()
    {
        int count = 0;
        foreach(var cb in CheckBoxDic.Values)
        {
            if (cb.isChecked)
            {
                count++;
            }
        }
        // With an empty cache both counts are 0, so a check event that arrives before Open or
        // after Close also calls Close.
        return CheckBoxDic.Count == count;
    }

    // 나가기 버튼
    void OnEventClose( )
    {
        // 종료 옵션 설정        
        GameObject appObj = GameObject.FindWithTag( "ApplicationQuit" );
        if( appObj != null )
        {
            ApplicationQuit appQuit = appObj.GetComponent< ApplicationQuit >( );
            if( appQuit != null )
            {
                appQuit.IsEscape = true;
                appQuit.AllActive( true );
            }
        }
    }

    void RecvMsg( bool isOk )
    {
        if( isOk )
        {
            Application.Quit( );
        }
    }
}
