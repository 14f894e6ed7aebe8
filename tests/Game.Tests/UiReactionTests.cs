/*
 * Builds bare objects with Scenes.Make and advances them with Engine.Run and RunFor. A
 * TopStoreEvent tab's child glow keeps alpha above zero while unchecked, drops to 0 once a click
 * checks it, and glows again after a second click. A ShowStageChangePlaneUI banner starts at the
 * left marker on OnShow and reaches the centre within half a second with OnShowEnd pending. After
 * 4.5 more seconds it is hidden at the right marker.
 */
using UnityEngine;
using Xunit;

// Project classes whose job is to react to the UI kit: a checkbox's state change, a tween finishing.
public class UiReactionTests : GameTest
{
    [Fact]
    public void AStoreTabStopsItsGlowWhenCheckedAndResumesWhenUnchecked()
    {
        GameObject tab = Scenes.Make("Tab", null, typeof(UICheckbox), typeof(TopStoreEvent));
        GameObject glow = Scenes.Make("Glow", tab.transform, typeof(UISprite), typeof(AlphaTween));
        UISprite sprite = glow.GetComponent<UISprite>();
        tab.GetComponent<UICheckbox>().startsChecked = false;
        Engine.Run(10);
        Assert.True(sprite.alpha > 0f);

        UICamera.Notify(tab, "OnClick", null);
        Assert.True(tab.GetComponent<UICheckbox>().isChecked);
        Engine.Run(10);
        Assert.Equal(0f, sprite.alpha);

        UICamera.Notify(tab, "OnClick", null);
        Engine.Run(10);
        Assert.True(sprite.alpha > 0f);
    }

    [Fact]
    public void TheStageBannerSlidesInHoldsThenSlidesOutAndHides()
    {
        GameObject banner = Scenes.Make("Banner", null, typeof(ShowStageChangePlaneUI));
        var ui = banner.GetComponent<ShowStageChangePlaneUI>();
        ui.vLeftPos = Scenes.Make("Left", null).transform; ui.vLeftPos.position = new Vector3(-10, 0, 0);
        ui.vCenterPos = Scenes.Make("Center", null).transform;
        ui.vRightPos = Scenes.Make("Right", null).transform; ui.vRightPos.position = new Vector3(10, 0, 0);
        // The step lets the new components start, with all three markers assigned before OnShow
        // reads them.
        Engine.Step();

        ui.OnShow();
        Assert.Equal(-10f, banner.transform.position.x);
        Engine.RunFor(0.5f);
        Assert.Equal(0f, banner.transform.position.x, 3);
        Assert.True(ui.IsInvoking("OnShowEnd"));

        Engine.RunFor(4.5f);
        Assert.False(banner.activeSelf);
        Assert.Equal(10f, banner.transform.position.x, 3);
    }
}
