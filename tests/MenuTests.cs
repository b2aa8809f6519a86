/*
 * Exercises the menu, theme and background scenes through the host, one scene flow per test. Every
 * test first calls Game.Isolate and returns at once in the first run, so its body runs only in a
 * fresh load of the engine, game and host statics. Game.Start captures console output and seeds
 * the random generator before the host starts. The assertions then read the captured lines,
 * PlayerPrefs and the live scene objects.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuButtonsOpenPagesTheThemesTheLeaderboardAndTheReplay()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        // PlayButton is absent on the first menu and present after the recorded race and its game
        // over further down.
        Assert.Null(GameObject.Find("PlayButton"));
        Game.Play("click OnRateClicked", "click OnMoreGamesClicked", "click OnPlayButtonClicked");
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.trafficracer", output.ToString());
        Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Equal("ThemeSelectionScene", Application.loadedLevelName);

        // Record, set a known score and then activate the game-over panel, so the leaderboard line
        // below can show that exact best of 1234.
        Game.Race();
        Game.Play("click OnRecordClicked");
        GameManager.Instance.Score = 1234;
        Game.Find<PlayerCar>("PlayerCar").GameOver.SetActive(true);
        Game.Play("click OnMenuButtonClicked", "click OnGamecenterClicked");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID best 1234", output.ToString());
        Assert.NotNull(GameObject.Find("PlayButton"));
        Game.Play("click OnPlayClicked");
        Assert.Contains("everyplay PlayLastRecording", output.ToString());

        // Escape on the menu ends the run: "quit" must be the last line written, and Engine.quit
        // must be set.
        Game.Play("key Escape");
        Assert.EndsWith("quit\n", output.ToString());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuComesUpFittedToTheScreenWithRoadAnimationsAndMusic()
    {
        if (Game.Isolate(this))
            return;
        // At 1080x1920 the expected orthographic size is 1920 / 200 = 9.6, and the expected track
        // id is 2.
        System.IO.StringWriter output = Game.Start(1080, 1920);
        Game.Play("wait 0.1");
        Assert.Equal(2, TrackId.instance.trackId);
        Assert.Equal("background_1920x1080", Game.Find<SpriteRenderer>("Background").sprite.name);
        Assert.Equal(9.6, Camera.main.orthographicSize, 3);
        GameObject firstPiece = GameObject.Find("MenuTrack");
        Vector3 title = GameObject.Find("Title").transform.position, play = GameObject.Find("Play").transform.position;
        Vector3[] cars = Enumerable.Range(0, 3).Select(i => GameObject.Find("MenuCar" + i).transform.position).ToArray();

        Game.Play("wait 1");
        MenuSceneMoveTrack[] pieces = Engine.Live<MenuSceneMoveTrack>().ToArray();
        // Two live track pieces at once, with the second's base at the first's EndPoint to
        // whole-unit precision, show the pieces chain without a gap.
        Assert.Equal(2, pieces.Length);
        Assert.Equal(pieces[0].transform.FindChild("EndPoint").position.y, pieces[1].transform.position.y, 0);
        Assert.NotEqual(title, GameObject.Find("Title").transform.position);
        Assert.NotEqual(play, GameObject.Find("Play").transform.position);
        Assert.NotEqual(1, GameObject.Find("Glitter").transform.localScale.x);
        Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(cars[i], GameObject.Find("MenuCar" + i).transform.position));
        Game.Play("wait 2");
        // Unity's overloaded == makes a destroyed object compare equal to null, so this shows the
        // first piece is gone, not just moved.
        Assert.True(firstPiece == null);

        // Going to the themes and back must not leave a second music object or play the background
        // music a second time.
        Game.Play("click OnPlayButtonClicked", "key Escape", "wait 0.1");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Single(Engine.Live<MenuSceneSound>());
        Assert.Single(Regex.Matches(output.ToString(), "sound BackGroundSound"));
    }

    [Fact]
    public void SoundButtonFlipsThePrefTheSpriteAndTheMusic()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        AudioSource music = Game.Find<AudioSource>("BackGroundSound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(music.isPlaying);
        Game.Play("click OnSoundButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("sound_off", Game.Find<SpriteRenderer>("SoundButton").sprite.name);
        Assert.False(music.isPlaying);
        Game.Play("click OnPlayButtonClicked", "key Escape");
        Assert.False(music.isPlaying);
        Assert.Equal("sound_off", Game.Find<SpriteRenderer>("SoundButton").sprite.name);
        // Clearing the captured output leaves only what the second click writes, which must be the
        // single music line.
        output.GetStringBuilder().Clear();
        Game.Play("click OnSoundButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("sound_on", Game.Find<SpriteRenderer>("SoundButton").sprite.name);
        Assert.Equal("sound BackGroundSound\n", output.ToString());
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void ThemeButtonsSaveAndHighlightTheThemeGoRacesOnItBackReturns()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Play("click OnPlayButtonClicked", "tap 3");
        Assert.Equal(3, PlayerPrefs.GetInt("Theme"));
        Assert.Equal("theme_button_3_on", Game.Find<SpriteRenderer>("3").sprite.name);
        Assert.Equal("theme_button_0_off", Game.Find<SpriteRenderer>("0").sprite.name);
        Assert.Equal("theme_3", Game.Find<SpriteRenderer>("ThemePicture").sprite.name);
        Game.Play("tap Back");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Game.Play("click OnPlayButtonClicked");
        Assert.Equal("theme_button_3_on", Game.Find<SpriteRenderer>("3").sprite.name);
        Game.Play("key Escape");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Game.Play("click OnPlayButtonClicked", "tap 1", "tap Go");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // Theme 1 races on tracks whose names start with "countrySide_600_1024_".
        Assert.StartsWith("countrySide_600_1024_", GameManager.Instance.AllocatedTrackList[0].name);
    }

    [Fact]
    public void LoadBackgroundPicksBySizeOverridesThenNearestRatioKeepingTheLowerIndexOnTies()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        // 1536x2048 and 768x1024 share a ratio; 600 wide falls through the overrides to the ratio.
        foreach ((int width, int height, int id, string background) in new[] {
            (1536, 2048, 4, "2048x1536"), (500, 960, 5, "960x500"), (640, 960, 1, "1024x600"),
            (800, 1200, 0, "960x640"), (768, 1024, 3, "1024x768"), (600, 800, 3, "1024x768") })
        {
            // The screen size is set before the menu reloads, so the background is chosen for the
            // new size.
            Screen.width = width;
            Screen.height = height;
            Application.LoadLevel("MenuScene");
            Game.Play("wait 0.04");
            Assert.Equal(id, TrackId.instance.trackId);
            Assert.Equal("background_" + background, Game.Find<SpriteRenderer>("Background").sprite.name);
            // For 1536x2048 the expected size is 2048 / 200 = 10.24.
            Assert.Equal(height / 200f, Camera.main.orthographicSize, 3);
        }
    }
}
