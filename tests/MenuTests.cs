using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 10: the splash, the menus, the shops and the daily award.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void SplashPlaysItsMovieThenLoadsGamePlayWhoseLoadingLayerFades()
    {
        Play("Splash", "wait 0.2");
        Assert.Contains("PlayFullScreenMovie TGF.mp4", Printed);
        Assert.Equal("GamePlay", EngineHost.CurrentScene);
        Assert.DoesNotContain("alpha 0.00", Run("show LoadingLayer"));
        Run("wait 2");
        Assert.True(Find("LoadingLayer").GetComponent<UnityEngine.UI.Image>().color.a <= 0f);
    }
}
