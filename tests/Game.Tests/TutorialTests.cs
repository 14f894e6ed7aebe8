// In game, part 3: the demonstration stage a first story start runs, with its fight guides (the talks and the
// bomb guide), and the first-shield guide of a normal game. The step guides of ShowStageStartHandler are never
// reached (the plane's creation marks the guide done), and nothing loads TutorialGameScene.
using UnityEngine;
using Xunit;

public class TutorialTests : InGameTest
{
    PlayerInfo Player { get { return Global.PlayerInfo; } }

    static void Click(GameObject target) { UICamera.Notify(target, "OnClick", null); Engine.Step(); }

    [Fact]
    public void AFirstStoryStartRunsTheDemonstrationStageWithItsGuidesThenOpensTheHangar()
    {
        // The demonstration not yet played.
        StartStoryFromLobby(false);
        Assert.Equal(63, Player.playerBestContinueInfo.bossIndex.GetSafty());   // stage 32's first boss row

        // The show's first plane (index 7) flies, not the player's own.
        Engine.RunFor(4f);
        GameObject plane = GameObject.FindWithTag("Player");
        Assert.Equal(Player.Inventory.FindMainShip(7).Detail.PlaneType, plane.GetComponent<PlayerBehavior>().planeType);
        Assert.True(plane.GetComponent<InputController>().enabled);

        // The bomb guide: its words, then the marker on the bomb button; pressing it ends the guide.
        var start = Object.FindObjectOfType<ShowStageStartHandler>();
        FightTutCtrl bombGuide = start.showStageUseBombTut;
        Assert.True(RunUntil(() => bombGuide.m_pTutGirlAndMsgNodeRoot.activeInHierarchy, 40f));
        Engine.RunFor(1f);
        Assert.Equal("ShowStageUseBombTut", bombGuide.m_TypewriterEffect.GetComponent<UILabel>().text);
        Click(bombGuide.m_pTutGirlAndMsgNodeRoot.transform.FindChild("NextButton").gameObject);
        GameObject press = ((UpgradeTutNodeWaitUI)bombGuide.m_TutNodes[1]).m_WaitUIClickObj;
        Assert.True(press.activeInHierarchy);
        Assert.Equal(press.transform, bombGuide.m_pClickOnObj.transform.parent);
        Click(press);
        Assert.False(bombGuide.m_pTutGirlAndMsgNodeRoot.activeSelf || press.activeSelf || bombGuide.m_pClickOnObj.activeSelf);

        // The first hand-over's talk closes by itself; the next plane (index 14) takes over.
        GameObject talk = start.showStageTalk1TutorialList[0].m_pTutGirlAndMsgNodeRoot;
        Assert.True(RunUntil(() => talk.activeInHierarchy, 10f));
        Assert.True(RunUntil(() => !talk.activeInHierarchy, 3f));
        Assert.True(RunUntil(() => GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player")
            .GetComponent<PlayerBehavior>().planeType == Player.Inventory.FindMainShip(14).Detail.PlaneType, 5f));

        // After the small boss falls the show goes on by its timers: its last talk, then the hangar.
        Assert.True(RunUntil(() => start.showStageTalk1TutorialList[3].m_pTutGirlAndMsgNodeRoot.activeInHierarchy, 150f));
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 10f));
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        Player.isCompDemonstrationTut = false;
        Player.SyncLocalData();
        Assert.True(Player.isCompDemonstrationTut);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") && (l.Contains("ShowStage") || l.Contains("FightTut")));
    }

    [Fact]
    public void TheFirstHitTheSaveShieldTurnsAwayShowsTheFirstShieldGuideOnce()
    {
        StartStage(1, () => Player.isFirstBeShoot = false);
        SpawnEnemyMgr.Get.enabled = false;
        Engine.RunFor(2f);
        GameObject plane = GameObject.FindWithTag("Player");
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.CrisisManagement));   // a save shield carried
        Assert.True(RunUntil(() => !BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.StreamMode), 10f));   // past the warp start's run
        FightTutCtrl guide = Object.FindObjectOfType<ShowStageStartHandler>().firstBeShootTutorial;

        for (int hit = 0; hit < 2; hit++)
        {
            EnemyShotAt(plane, 1);
            Engine.RunFor(1f);
            // The first hit: the shield turns it away and the guide shows; the second (shield spent) shows none.
            Assert.Equal(hit == 0, guide.m_pTutGirlAndMsgNodeRoot.activeInHierarchy);
            Assert.True(Player.isFirstBeShoot);
            if (hit == 0)
            {
                Assert.Equal(plane.GetComponent<DamageInfo>().MaxHp, plane.GetComponent<DamageInfo>().CurrentHp);
                Click(guide.m_pTutGirlAndMsgNodeRoot.transform.FindChild("NextButton").gameObject);
                Assert.False(guide.m_pTutGirlAndMsgNodeRoot.activeInHierarchy);
                Engine.RunFor(3f);   // past the control shield
            }
        }
        Assert.True(plane.GetComponent<DamageInfo>().CurrentHp < plane.GetComponent<DamageInfo>().MaxHp);
    }
}
