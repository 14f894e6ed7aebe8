/*
 * Gathers UI state codes: panel fade steps, platforms, scenes, home and hangar tabs, image
 * download states, mission kinds and plane view filters.
 */
using UnityEngine;

/// <summary>
/// Has no access modifier, so it is internal to its assembly.
/// </summary>
enum PanelAlphaState
{
    eNone = 0,
    eShowStart,
    eShowBlend,
    eShowEnd,
    eHideStart,
    eHideBlend,
    eHideEnd,
    eMax,
}

/// <summary>
/// Starts at 1, so a default Platform value of 0 matches no member.
/// </summary>
public enum Platform
{
    iPhone = 1,
    WebPlayer = 2,
    iPad = 3,
    iPhoneRetina = 4,
    Standalone = 5,
    Android = 6,
    FlashPlayer = 7,
    NaCl = 8,
    iPadRetina = 9,
    iPhone5 = 10,
}

public enum SceneType
{
    eLoginScene = 0,
    eMainGameScene,
    eRenewalLobbyScene,
}

public enum eHomeHangarType
{
    HOME = 0,
    HANGAR,
    MAX,
}

public enum eImageDownloadState
{
    Start = 0,
    Download,
    End,
    /// <summary>
    /// None and Wait are both 0, equal to Start.
    /// </summary>
    None = Start,   // other names the code uses for the state before a download starts
    Wait = Start,
}

public enum eMissionType
{
    OneDay = 0,
    Season,
    Main,
}

public enum ePlaneViewType
{
    HOLD = 0,
    BUY,
    EVENT,
    ALL,
    MAX,
}
