using UnityEngine;

public enum NoticeType
{
    Normal,     //노멀
    Line,       //라인
    Event,      //이벤트
    WebUrl,     //WEBURL
}

/// <summary>
/// All is zero, so an unset target means every platform.
/// </summary>
public enum NoticeTarget
{
    All,    //All
    IOS,    //IOS
    AOS,    //AOS
}

/// <summary>
/// EveryTime is zero, so an unset notice shows on every check.
/// </summary>
public enum NoticeShowType
{
    EveryTime,  //매번 보여줌
    OnceADay,   //하루에 한번
    OnlyOne,    //한번
}
