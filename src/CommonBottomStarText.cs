/*
 * Shows a star count on a UILabel: SetStar stores the count and picks a state by comparing it with
 * StarMaxCount, and assigning that state through _TextType writes the label text. Max writes
 * "MAX", Over writes the surplus as "+N", and Time leaves the label untouched. Start separately
 * copies the game ticket's next update time into updateTime.
 */
using UnityEngine;
using System;

public class CommonBottomStarText : MonoBehaviour
{
    public enum StarTextType
    {
        Text_Time,
        Text_Max,
        Text_Over,
    }
    public delegate void AddStarEventHandler();

    public AddStarEventHandler AddStarEvent;
    public int StarMaxCount = 5;

    // 상태
    private StarTextType TextType;

    // 갱신 체크하려는 시간.
    private DateTime updateTime;

    // 현재 개수
    public int CurrentCount;

    // 현재 스타 개수.
    private UILabel _lbl;

    private string mixLetter = string.Empty;

    // Use this for initialization
    void Awake()
    {
        // The _TextType setter writes to _lbl, so SetStar must not run before Awake or on an
        // object without a UILabel.
        _lbl = GetComponent<UILabel>();
        if (_lbl == null)
        {
            Debug.LogError("Could not find the UILabel for the floating text.");
        }
    }

    public StarTextType _TextType
    {
        get
        {
            return this.TextType;
        }
        set
        {
            this.TextType = value;

            // Text_Time has no case, so the label keeps whatever text it already had.
            switch (TextType)
            {
                case StarTextType.Text_Max:
                    _lbl.text = "MAX";
                    break;
                case StarTextType.Text_Over:
                    // For example, CurrentCount 7 with StarMaxCount 5 gives "+2".
                    _lbl.text = "+" + (CurrentCount - StarMaxCount).ToString();
                    break;
            }
        }
    }


    void Start()
    {
        SetNextUpdate();
    }

    void Update()
    {
    }

    public void SetStar(int star)
    {
        CurrentCount = star;
        UpdateStarState();
    }

    public void SetNextUpdate()
    {
        updateTime = Global.PlayerInfo.GameTicket.NextUpdate;
    }

    void UpdateStarState()
    {
        // The three comparisons cover every count, so each SetStar call sets exactly one state.
        if (StarMaxCount == CurrentCount)
        {
            _TextType = StarTextType.Text_Max;
        }
        else if (StarMaxCount > CurrentCount)
        {
            _TextType = StarTextType.Text_Time;
        }
        else if (StarMaxCount < CurrentCount)
        {
            _TextType = StarTextType.Text_Over;
        }
    }
}
