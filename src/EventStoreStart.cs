/*
 * A start button whose click depends on ButtonStartType. In story mode it plays the current stage
 * CG and shows loading. In hunting mode it runs the shared start checks from EventStartAndReady
 * before starting the current boss level.
 */
using UnityEngine;

public class EventStoreStart : MonoBehaviour
{

    public enum BtnStartType
    {
        eStoryStart,
        eHuntingStart
    }

    public BtnStartType ButtonStartType;

    public storyintroctrl m_storyintroctrl;

    public HurntingModeCtrl m_hurntingModeCtrl;

    public EventStartAndReady m_EventStartAndReady;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetButtonStartType(BtnStartType type)
    {
        ButtonStartType = type;
    }

    void OnClick()
    {       
        switch(ButtonStartType)
        {
            case BtnStartType.eStoryStart:
                m_storyintroctrl.StartCurrentStageCG_Play();
                m_EventStartAndReady.ShowLoadingUI();
                break;
            case BtnStartType.eHuntingStart:
                // The mode is set to HELL before StartEvent, because ChooseGameStart reads it from
                // SetupDataInfo.
                SetupDataInfo.Get.ModeLevel = (int)MODE_LEVEL_TYPE.HELL;
                if (m_EventStartAndReady.StartEvent())
                {
                    // Boss start and hurt ratio are applied only when StartEvent accepted the
                    // request.
                    m_hurntingModeCtrl.m_SelectModeLevel.OnHuntingStart(m_hurntingModeCtrl.GetCurrentBossLevel());
                    Global.PlayerInfo.SetfHurtRatio(Global.PlayerInfo.GetCurrentShipsATK(), Global.PlayerInfo.NewHunttingMode_CurrentATK);
                }
                break;
        }
    }
}
