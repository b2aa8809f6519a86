using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void J3_MenuButtonsOpenPagesTheThemesTheLeaderboardAndTheReplay()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Assert.Null(GameObject.Find("PlayButton"));
        Game.Play("click OnRateClicked", "click OnMoreGamesClicked", "click OnPlayButtonClicked");
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.trafficracer", output.ToString());
        Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Equal("ThemeSelectionScene", Application.loadedLevelName);

        Game.Race();
        Game.Play("click OnRecordClicked");
        GameManager.Instance.Score = 1234;
        Game.Find<PlayerCar>("PlayerCar").GameOver.SetActive(true);
        Game.Play("click OnMenuButtonClicked", "click OnGamecenterClicked");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID best 1234", output.ToString());
        Assert.NotNull(GameObject.Find("PlayButton"));
        Game.Play("click OnPlayClicked");
        Assert.Contains("everyplay PlayLastRecording", output.ToString());

        Game.Play("key Escape");
        Assert.EndsWith("quit\n", output.ToString());
        Assert.True(Engine.quit);
    }
}
