/*
 * Names who triggers a wake-up and the sleep or wake status.
 */
using UnityEngine;

public enum WAKE_UP_SENDER
{
    None = 0,
    GoldCubeTicket,
    AllCubeTicket,
    Cubes,
}

public enum WAKE_UP_STATUS
{
    Activity = 0,
    SleepLv3,
    SleepLv2,
    SleepLv1,
    WakeUpByMe,
    WakeUpByOther,
}
