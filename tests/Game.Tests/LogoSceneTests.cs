/*
 * Loads build scene 0 and checks that the first LogoFadeOut child shows alone, the second replaces
 * it within a second, and LoginScene, build index 1, loads within two more seconds.
 */
using UnityEngine;
using Xunit;

public class LogoSceneTests : GameTest
{
    [Fact]
    public void TheLogosShowInTurnThenSceneOneLoads()
    {
        Engine.LoadScene(Engine.BuildScenes[0]);
        Transform logo = GameObject.Find("LogoFadeOut").transform;

        Engine.Step();
        Assert.True(logo.GetChild(0).gameObject.activeSelf);
        Assert.False(logo.GetChild(1).gameObject.activeSelf);

        Assert.True(RunUntil(() => logo.GetChild(1).gameObject.activeSelf, 1f));
        Assert.False(logo.GetChild(0).gameObject.activeSelf);

        Assert.True(RunUntil(() => Application.loadedLevelName == "LoginScene", 2f));
        Assert.Equal(1, Application.loadedLevel);
    }
}
