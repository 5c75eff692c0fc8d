using UnityEngine;
using Xunit;

public class SmokeTests : Play
{
    [Fact]
    public void TutorialLevelStartsFromTheMenu()
    {
        Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level1", "wait 2");
        Assert.Equal("Stage1", Application.loadedLevelName);
        Assert.Equal(0, GlobalManager.instance.levelId);
        Assert.True(GameManger.instance.remainTime < GameManger.instance.totalTime);
    }
}
