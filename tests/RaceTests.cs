/*
 * Exercises the race scene: start-up, driving, traffic, scoring, crashes, fuel, power-ups, game
 * over, the review prompt, pause and recording. Each test reruns itself in a fresh load through
 * Game.Isolate, starts the host and enters the race with Game.Race. It then drives the race with
 * host commands, or steps Engine.Frame itself while setting GameManager fields, PlayerPrefs, Input
 * and layer collisions directly. Spawn puts traffic cars at exact spots near the player,
 * LetTrafficThrough turns traffic collisions off and GameOverOnce forces a game over. The track
 * test replays one race per screen size, each in its own load, and checks positions against the
 * road Road computes from a track's boundaries.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void RaceStartsOnTheSavedThemeAndScreenSet()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        PlayerPrefs.SetInt("Theme", 2);
        Game.Race();
        GameObject first = GameManager.Instance.AllocatedTrackList.Single();
        Assert.Equal("Tracks", first.transform.parent.name);
        Assert.StartsWith("beach_600_1024_", first.name);
        // Theme 2 at the default 640x960 gives an orthographic size of 960 / 200 = 4.8, a single
        // "beach_600_1024_" track at scale 0.5, the player at y -3 and full fuel of 500.
        Assert.Equal(4.8, Camera.main.orthographicSize, 3);
        Assert.Equal(0.5, first.transform.localScale.x, 3);
        Assert.Equal(-3, GameObject.Find("PlayerCar").transform.position.y, 3);
        Assert.Equal("500", Game.Find<tk2dTextMesh>("Fuel").text);
        Track prefab = Game.Find<GameSceneTrackCollection>("GameSceneTrackCollection").beachTracks_600_1024
            .Single(t => t.name == first.name).GetComponent<Track>();
        // Recycling puts the track back in its prefab's pool, so the pool holds one, and the next
        // Spawn hands back that same object rather than a new one.
        first.GetComponent<Track>().Recycle();
        Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
        Assert.Same(first, prefab.Spawn(first.transform.position).gameObject);

        tk2dClippedSprite instruction = Game.Find<tk2dClippedSprite>("Instruction");
        int reveals = 0;
        // 750 frames are watched. A reveal counts only on the frame the clip width first reaches
        // 0.99, so a clip that stays full counts once; the instruction must reveal twice and end
        // fully clipped at width 0.
        for (int frame = 0; frame < 50 * 15; frame++)
        {
            bool wasFull = instruction.ClipRect.width >= 0.99f;
            Engine.Frame();
            if (!wasFull && instruction.ClipRect.width >= 0.99f)
                reveals++;
        }
        Assert.Equal(2, reveals);
        Assert.Equal(0, instruction.ClipRect.width);
    }

    // Spawned up the road, clear of the player, then placed, so that the car's own check of its
    // place neither moves nor removes it.
    static Transform Spawn(Transform prefab, Vector3 offset)
    {
        // The position is relative to the player, so an offset such as (0, 1.5, 0) puts the car
        // directly ahead however far the race has gone.
        Vector3 place = GameObject.Find("PlayerCar").transform.position + offset;
        Transform car = GamePoolManager.Instance.CarPool.Spawn(prefab, place + new Vector3(0, 10, 0), Quaternion.identity);
        car.position = place;
        return car;
    }

    /// <summary>
    /// The white car prefab comes from the scene's CarGeneratorPool, so callers pass only the
    /// offset from the player.
    /// </summary>
    static Transform SpawnWhiteCar(Vector3 offset) => Spawn(Game.Find<CarGeneratorPool>("CarGeneratorPool").whiteCar, offset);

    [Fact]
    public void DrivingSpeedsUpCountsDistanceSteersAndLaysTracks()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Race();
        Game.Play("hold 3");
        Assert.InRange(GameManager.Instance.CarSpeed, 55, 60);
        Assert.True(Game.Find<SpriteRenderer>("FireParticle").enabled);
        var tracks = GameManager.Instance.AllocatedTrackList;
        Assert.Equal(2, tracks.Count);
        // The second track sits exactly TrackLength above the first, within 0.1.
        Assert.Equal(GameManager.Instance.TrackLength, tracks[1].transform.position.y - tracks[0].transform.position.y, 1);

        // After tilting left and coasting, speed must fall to 40-45 and the fire effect go out.
        // The two tracks stay active and have scrolled down to between -45 and -10, and the player
        // must end at the road's left limit of x -1.5.
        Game.Play("tilt -1", "wait 4");
        Assert.InRange(GameManager.Instance.CarSpeed, 40, 45);
        Assert.False(Game.Find<SpriteRenderer>("FireParticle").enabled);
        Assert.Equal(2, tracks.Count(t => t.activeSelf));
        Assert.InRange(tracks[0].transform.position.y, -45, -10);
        Assert.Equal(GameManager.Instance.TrackLength, tracks[1].transform.position.y - tracks[0].transform.position.y, 1);
        Assert.True(int.Parse(Game.Find<tk2dTextMesh>("Distance").text) > 300);
        Assert.Equal(-1.5, GameObject.Find("PlayerCar").transform.position.x, 2);
    }

    [Fact]
    public void PassingAWhiteRedOrBlueCarScoresFiftyHundredOrHundredFiftyOnce()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        // Traffic collisions are off, so cars spawned beside the player pass it instead of
        // crashing, and the scores can be read one at a time.
        LetTrafficThrough();
        Game.Play("hold 2");
        CarGeneratorPool generator = Game.Find<CarGeneratorPool>("CarGeneratorPool");
        output.GetStringBuilder().Clear();
        // An offset of -0.5 sideways and 0.5 ahead puts the car alongside, not in the player's
        // path. White scores 50, red takes the total to 150 and blue to 300, so each scores only
        // once.
        Spawn(generator.whiteCar, new Vector3(-0.5f, 0.5f, 0));
        Game.Play("wait 2");
        Assert.Equal(50, GameManager.Instance.Score);
        Assert.Equal("50", Game.Find<tk2dTextMesh>("FlyingScore").text);
        Assert.Contains("sound NearMiss", output.ToString());
        Spawn(generator.redCar, new Vector3(-1.5f, 0.5f, 0));
        Game.Play("wait 2");
        Assert.Equal(150, GameManager.Instance.Score);
        Spawn(generator.skyBlueCar, new Vector3(-1.5f, 0.5f, 0));
        Game.Play("wait 2");
        Assert.Equal(300, GameManager.Instance.Score);
        // All three flying score texts are still live, in spawn order, with the values 50, 100 and
        // 150.
        Assert.Equal(new[] { "50", "100", "150" }, Engine.Live<tk2dTextMesh>().Where(text => text.name == "FlyingScore").Select(text => text.text));
    }

    [Fact]
    public void HittingACarTakesALifeAndRespawnsTheCar()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("hold 2");
        // A white car 1.5 ahead in the player's lane hits it: the player dies and its sprite
        // hides, and three seconds later it is back at y -3 with two lives and the third life icon
        // off.
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 1");
        Assert.Contains("sound Accident", output.ToString());
        Assert.True(GameManager.Instance.IsPlayerCarDead);
        Assert.False(Game.Find<SpriteRenderer>("PlayerCar").enabled);
        Game.Play("wait 3");
        Assert.Equal(2, GameManager.Instance.Life);
        Assert.Equal("life_off", Game.Find<SpriteRenderer>("Life3").sprite.name);
        Assert.False(GameManager.Instance.IsPlayerCarDead);
        Assert.Equal(-3, GameObject.Find("PlayerCar").transform.position.y, 3);
    }

    [Fact]
    public void GameSoundsPlayAtTheirMomentsOnlyWithSoundOn()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("wait 1");
        // Race start writes the background music line and then a GameStart line ending in one
        // digit, in that order.
        Assert.Matches("sound GameSceneBackground\nsound GameStart\\d\n", output.ToString());
        Game.Play("hold 1");
        // Holding ends on the high engine sound, and the first line written after release is the
        // low one.
        Assert.EndsWith("sound CarEngineHigh\n", output.ToString());
        output.GetStringBuilder().Clear();
        Game.Play("wait 0.1");
        Assert.StartsWith("sound CarEngineLow\n", output.ToString());
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 2");
        // The crash writes Accident, then any lines, then a Crash line ending in one digit.
        Assert.Matches("sound Accident\n(.*\n)*sound Crash\\d\n", output.ToString());

        // With the Sound pref at 0, a new race with driving and a crash writes no line containing
        // "sound".
        PlayerPrefs.SetInt("Sound", 0);
        Game.Race();
        output.GetStringBuilder().Clear();
        Game.Play("hold 1", "wait 1");
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 2");
        Assert.True(GameManager.Instance.IsPlayerCarDead);
        Assert.DoesNotContain("sound", output.ToString());
    }

    // As invisibility does: the player's layer ignores the traffic's, so a long race has no crash.
    static void LetTrafficThrough(bool through = true)
    {
        // Pass false to turn the player's collisions with all three traffic layers back on.
        foreach (string layer in new[] { "RedCar", "SkyBlueCar", "WhiteCar" })
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("PlayerCar"), LayerMask.NameToLayer(layer), through);
    }

    [Fact]
    public void TrafficSpawnsWhiteFirstSitsOnTheRoadMovesAndLeaves()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Race();
        LetTrafficThrough();
        Game.Play("wait 0.5");
        // No traffic appears in the first half second.
        Assert.Empty(GameManager.Instance.Cars);
        Game.Play("hold 40");
        var cars = GameManager.Instance.Cars;
        // After 40 seconds of holding, 13 to 28 cars have been spawned, and the first 11 are all
        // white. Repeats in Cars show the pool hands out the same Transform more than once, and
        // every active car is between x -1.5 and 1.5.
        Assert.InRange(cars.Count, 13, 28);
        Assert.All(cars.Take(11), car => Assert.Equal("WhiteCar", car.name));
        Assert.Contains(cars.Skip(11), car => car.name != "WhiteCar");
        Assert.True(cars.Distinct().Count() < cars.Count);
        Assert.All(cars.Where(car => car.gameObject.activeSelf), car => Assert.InRange(car.position.x, -1.5, 1.5));

        CarGeneratorPool generator = Game.Find<CarGeneratorPool>("CarGeneratorPool");
        Game.Play("tilt 1");
        // A red car ahead and a blue car further ahead both drift right within 0.2 seconds, and
        // the blue one also moves down. By 2 seconds the blue car has turned back left.
        Transform red = Spawn(generator.redCar, new Vector3(-0.5f, 2, 0));
        Transform blue = Spawn(generator.skyBlueCar, new Vector3(-1, 3.5f, 0));
        Vector3 redStart = red.position, blueStart = blue.position;
        Game.Play("wait 0.2");
        Assert.True(red.position.x > redStart.x);
        Assert.True(blue.position.x > blueStart.x);
        Assert.True(blue.position.y < blueStart.y);
        Game.Play("wait 1.8");
        float turned = blue.position.x;
        Game.Play("wait 0.4");
        Assert.True(blue.position.x < turned);

        // A car that comes out of the pool on top of another goes back to it.
        Transform below = Spawn(generator.redCar, new Vector3(0, 8, 0));
        // The white car is spawned straight from the pool 1.3 above the red one, without Spawn's
        // detour, so its own check of its place sees the overlap.
        Transform white = GamePoolManager.Instance.CarPool.Spawn(generator.whiteCar, below.position + new Vector3(0, 1.3f, 0), Quaternion.identity);
        // Within 0.02 seconds the overlapping car is deactivated, not destroyed.
        Game.Play("wait 0.02");
        Assert.True(white != null && !white.gameObject.activeSelf);
    }

    [Fact]
    public void FuelDropsWarnsIsRefilledByFuelCarsAndEndsTheGameWhenEmpty()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        LetTrafficThrough();
        tk2dUIProgressBar bar = Game.Find<tk2dUIProgressBar>("FuelBar");
        // The loop tracks fuel from 500 and the frame of its last change. Each change must be a
        // drop of 15 to 19, at least 150 and at most 251 frames after the previous one, and the
        // label and bar must follow it; bar Value is fuel / 500, so 483 shows 0.966.
        float fuel = 500, last = 0;
        for (int frame = 1; frame <= 50 * 16; frame++)
        {
            Engine.Frame();
            if (GameManager.Instance.Fuel == fuel)
                continue;
            Assert.InRange(fuel - GameManager.Instance.Fuel, 15, 19);
            Assert.InRange(frame - last, 150, 251);
            fuel = GameManager.Instance.Fuel;
            last = frame;
            Assert.Equal(fuel.ToString(), Game.Find<tk2dTextMesh>("Fuel").text);
            Assert.Equal(fuel / 500, bar.Value, 3);
        }
        // Under 470 after 800 frames means more than two minimum drops of 15.
        Assert.True(fuel < 470);

        GameManager.Instance.Fuel = 340;
        Game.Play("wait 3.1");
        Transform fuelCar = GameObject.FindGameObjectWithTag("FuelCar").transform;
        // The fuel car is moved to 1 ahead of the player so the next half second collects it.
        fuelCar.position = GameObject.Find("PlayerCar").transform.position + new Vector3(0, 1, 0);
        output.GetStringBuilder().Clear();
        int score = GameManager.Instance.Score;
        Game.Play("wait 0.5");
        Assert.Contains("sound FuelCollect", output.ToString());
        Assert.True(fuelCar != null && !fuelCar.gameObject.activeSelf);
        Assert.Contains(Engine.Live<tk2dTextMesh>(), text => text.name == "FlyingScore" && text.text == "1500");
        // The gain must include the fuel car's 1500 and leaves room for up to 150 more from other
        // scoring in that half second.
        Assert.InRange(GameManager.Instance.Score - score, 1500, 1650);
        // The bounds 340 - 19 + 30 = 351 and 340 + 39 = 379 admit a refill of 30 to 39, with or
        // without one fuel drop of up to 19 in the same half second.
        Assert.InRange(GameManager.Instance.Fuel, 340 - 19 + 30, 340 + 39);

        GameManager.Instance.Fuel = 20;
        // Calling SetFuel(20) directly is what must write the fuel warning sound.
        Game.Find<GameController>("GameController").SetFuel(20);
        Assert.Contains("sound FuelWarning", output.ToString());
        // Empty fuel is the fifth game over here, and the panel stays behind the review prompt.
        for (int run = 1; run <= 4; run++)
            GameOverOnce();
        // The panel is deactivated so the empty-fuel game over activates it again, which makes it
        // the fifth.
        Game.Find<PlayerCar>("PlayerCar").GameOver.SetActive(false);
        Game.Play("wait 12");
        Assert.Equal("0", Game.Find<tk2dTextMesh>("Fuel").text);
        Assert.True(GameManager.Instance.IsPlayerCarDead);
        Assert.NotNull(GameObject.Find("ReviewPopUP"));
        Game.Play("wait 6");
        Assert.Null(GameObject.Find("GameOver"));
    }

    [Fact]
    public void PowerUpsAppearOnTheRoadTheShieldTakesOneHitInvisibilityLetsCarsThrough()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        LetTrafficThrough();
        GameObject power = null;
        // Touch is held until a shield or invisibility pick-up appears, or until 1250 frames pass.
        // It must appear between distance 1500 and 1600, and one frame later it must be on the
        // road between x -1.5 and 1.5.
        Input.touching = true;
        for (int frame = 0; frame < 50 * 25 && power == null; frame++)
        {
            Engine.Frame();
            power = GameObject.FindGameObjectWithTag("Shield") ?? GameObject.FindGameObjectWithTag("Invisible");
        }
        Input.touching = false;
        Assert.InRange(GameManager.Instance.Distance, 1500, 1600);
        Engine.Frame();
        Assert.InRange(power.transform.position.x, -1.5, 1.5);
        // The found pick-up is removed and traffic collisions restored, so the placed pick-ups
        // below and real crashes decide the rest.
        Object.Destroy(power);
        LetTrafficThrough(false);

        GameObject[] powers = Game.Find<PowerUpGenerator>("PowerUpGenerator").powers;
        Transform player = GameObject.Find("PlayerCar").transform;
        // powers[0] is the shield: picked up 1 ahead, it shows and absorbs one head-on crash,
        // after which IsShieldPower is false and the player still lives.
        Object.Instantiate(powers[0], player.position + new Vector3(0, 1, 0), Quaternion.identity);
        Game.Play("wait 0.5");
        Assert.True(GameManager.Instance.IsShieldPower);
        Assert.True(Game.Find<SpriteRenderer>("ShieldPower").enabled);
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 1");
        Assert.False(GameManager.Instance.IsShieldPower);
        Assert.False(GameManager.Instance.IsPlayerCarDead);

        // powers[1] is invisibility. A white car driven through while it lasts adds exactly 50 but
        // writes no NearMiss or Overtake sound, and after five seconds it wears off and both the
        // near miss and the crash return.
        Object.Instantiate(powers[1], player.position + new Vector3(0, 1, 0), Quaternion.identity);
        Game.Play("wait 0.5");
        Assert.Contains("sound InvisiblePowerUp", output.ToString());
        Assert.True(Game.Find<SpriteRenderer>("Invisible").enabled);
        output.GetStringBuilder().Clear();
        int score = GameManager.Instance.Score;
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 1");
        Assert.False(GameManager.Instance.IsPlayerCarDead);
        Assert.Equal(score + 50, GameManager.Instance.Score);
        Assert.DoesNotMatch("sound (NearMiss|Overtake)", output.ToString());
        Game.Play("wait 5");
        Assert.False(Game.Find<SpriteRenderer>("Invisible").enabled);
        SpawnWhiteCar(new Vector3(-0.5f, 0.5f, 0));
        Game.Play("wait 1");
        Assert.Contains("sound NearMiss", output.ToString());
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 1");
        Assert.True(GameManager.Instance.IsPlayerCarDead);
    }

    static void GameOverOnce()
    {
        // Deactivating first makes SetActive(true) an actual activation even if the panel was
        // already showing, and that activation is what each game over in these tests rests on.
        GameObject panel = Game.Find<PlayerCar>("PlayerCar").GameOver;
        panel.SetActive(false);
        panel.SetActive(true);
    }

    [Fact]
    public void GameOverSavesAndShowsBestsReportsAndPromptsReviewOnTheFifth()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("hold 1");
        // A score of 300 at game over is saved as HighScore, and the distance so far as
        // HighDistance. The in-race Score text is no longer found, YourScore shows 300 and the
        // score is reported to the leaderboard.
        GameManager.Instance.Score = 300;
        int distance = GameManager.Instance.Distance;
        GameOverOnce();
        Assert.Equal(300, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(distance, PlayerPrefs.GetInt("HighDistance"));
        Assert.Null(GameObject.Find("Score"));
        Assert.Equal("300", Game.Find<tk2dTextMesh>("YourScore").text);
        Assert.Contains("Reporting score 300 on leaderboard YOUR_LEADERBOARD_ID", output.ToString());

        // After a restart with no driving, a lower score of 100 leaves the best at 300 and shows a
        // distance of 0.
        Game.Play("click OnRestartButtonClicked");
        GameManager.Instance.Score = 100;
        GameOverOnce();
        Assert.Equal("300", Game.Find<tk2dTextMesh>("HighScore").text);
        Assert.Equal("100", Game.Find<tk2dTextMesh>("YourScore").text);
        Assert.Equal("0", Game.Find<tk2dTextMesh>("YourDistance").text);
        GameOverOnce();
        GameOverOnce();
        // Over the first four game overs, the lines with that prefix, leaving out its start lines,
        // are exactly one video availability check and then one interstitial availability check.
        Assert.Equal(new[] { "heyzap video isAvailable default", "heyzap interstitial isAvailable default" },
            output.ToString().Split('\n').Where(line => line.StartsWith("heyzap") && !line.StartsWith("heyzap start")));

        // The fifth game over shows the review prompt instead of the panel. Unlock opens the app
        // page, sets CarUnlocked to 1, closes the prompt and shows the stats, and the restarted
        // race uses the unlocked car sprite.
        GameOverOnce();
        Assert.Null(GameObject.Find("GameOver"));
        Assert.NotNull(GameObject.Find("ReviewPopUP"));
        Game.Play("click OnUnlockButtonClicked");
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.app", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked"));
        Assert.Null(GameObject.Find("ReviewPopUP"));
        Assert.NotNull(GameObject.Find("StatsTexts"));
        Game.Play("click OnRestartButtonClicked", "wait 0.02");
        Assert.Equal("unlocked_car", Game.Find<SpriteRenderer>("PlayerCar").sprite.name);
    }

    [Fact]
    public void GameOverCycleOfEightPromptsOnTheFifthUntilNeverAskAndRestartsAfterTheEighth()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Race();
        for (int run = 1; run <= 4; run++)
            GameOverOnce();
        GameOverOnce();
        Assert.NotNull(GameObject.Find("ReviewPopUP"));
        Game.Play("click OnNotNowClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("NeverAsk"));
        // Game overs six to eight close the first cycle of eight. In the next cycle the fifth
        // prompts again, because Not Now left NeverAsk at 0.
        for (int run = 6; run <= 8; run++)
            GameOverOnce();
        for (int run = 1; run <= 5; run++)
            GameOverOnce();
        Assert.NotNull(GameObject.Find("ReviewPopUP"));
        Game.Play("click OnDontAskClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("NeverAsk"));
        // After Don't Ask sets NeverAsk to 1, seven more game overs end with the panel up and no
        // prompt.
        for (int run = 7; run <= 13; run++)
            GameOverOnce();
        Assert.Null(GameObject.Find("ReviewPopUP"));
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void PauseResumeRestartMenuAndPageButtons()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("hold 1");
        // Touch is held through the pause so the six seconds would change the distance, fuel and
        // track if time still ran. Time.timeScale 0 is what keeps all three as they were.
        Input.touching = true;
        Game.Play("click OnPauseButtonClicked");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("play", Game.Find<SpriteRenderer>("PauseButton").sprite.name);
        Assert.False(Game.Find<SpriteRenderer>("FireParticle").enabled);
        string distance = Game.Find<tk2dTextMesh>("Distance").text, fuel = Game.Find<tk2dTextMesh>("Fuel").text;
        float track = GameManager.Instance.AllocatedTrackList[0].transform.position.y;
        Game.Play("wait 6");
        Assert.Equal(distance, Game.Find<tk2dTextMesh>("Distance").text);
        Assert.Equal(fuel, Game.Find<tk2dTextMesh>("Fuel").text);
        Assert.Equal(track, GameManager.Instance.AllocatedTrackList[0].transform.position.y);
        Game.Play("click OnPauseButtonClicked");
        Input.touching = false;
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("pause", Game.Find<SpriteRenderer>("PauseButton").sprite.name);
        Assert.True(Game.Find<SpriteRenderer>("FireParticle").enabled);

        Game.Play("click OnMoreGamesClicked", "click OnReviewClicked", "click SendMail");
        Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.app", output.ToString());
        Assert.Contains("url mailto:support@studio.example?subject=Email&body=from Unity", output.ToString());
        GameManager race = GameManager.Instance;
        // Restart from the paused state loads a new race with a new GameManager and puts timeScale
        // back to 1.
        Game.Play("click OnPauseButtonClicked", "click OnRestartButtonClicked");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.NotSame(race, GameManager.Instance);
        Assert.Equal(1, Time.timeScale);
        Game.Play("click OnMenuButtonClicked");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void RecordingStartsPausesResumesStopsAtGameOverAndReplays()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        SpriteRenderer record = Game.Find<SpriteRenderer>("RecordButton");
        Assert.Equal("record", record.sprite.name);
        Assert.Null(GameObject.Find("ReplayButton"));
        // Four clicks go record, pause, resume, pause, each shown by the button sprite.
        // Substring(10) strips the ten-character prefix from each of those output lines, leaving
        // the bare calls in order.
        foreach (string sprite in new[] { "recording", "record_paused", "recording", "record_paused" })
        {
            Game.Play("click OnRecordClicked");
            Assert.Equal(sprite, record.sprite.name);
        }
        Assert.Equal(new[] { "StartRecording", "PauseRecording", "ResumeRecording", "PauseRecording" },
            output.ToString().Split('\n').Where(line => line.StartsWith("everyplay ")).Select(line => line.Substring(10)));
        // A game over stops the recording and shows the replay button, whose click plays the last
        // recording.
        GameOverOnce();
        Assert.Contains("everyplay StopRecording", output.ToString());
        Assert.NotNull(GameObject.Find("ReplayButton"));
        Game.Play("click OnPlayClicked");
        Assert.Contains("everyplay PlayLastRecording\n", output.ToString());
    }

    [Fact]
    public void FuelCarsComeOnceForEachThresholdPassedUntilFuelRisesAboveItAgain()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Race();
        LetTrafficThrough();
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("PlayerCar"), LayerMask.NameToLayer("Default"));
        Game.Play("hold 2");
        // Fuel is reset to the given value before every frame so normal use can't move it past a
        // threshold. The count adds only rises in the number of FuelCar-tagged objects, since
        // Max(0, ...) ignores frames where one leaves; 10 seconds are 500 frames.
        int FuelCarsIn(float fuel, float seconds)
        {
            int appeared = 0;
            for (int frame = 0; frame < seconds * 50; frame++)
            {
                GameManager.Instance.Fuel = fuel;
                int before = GameObject.FindGameObjectsWithTag("FuelCar").Length;
                Engine.Frame();
                appeared += System.Math.Max(0, GameObject.FindGameObjectsWithTag("FuelCar").Length - before);
            }
            return appeared;
        }
        // At 340 one fuel car comes, and holding at 345 brings no second. Going to 360 and back to
        // 340 brings one again, and dropping straight to 20 passes more thresholds at once and
        // brings five.
        Assert.Equal(1, FuelCarsIn(340, 10));
        Assert.Equal(0, FuelCarsIn(345, 5));
        Assert.Equal(0, FuelCarsIn(360, 4));
        Assert.Equal(1, FuelCarsIn(340, 4));
        Assert.Equal(5, FuelCarsIn(20, 20));
    }

    [Fact]
    public void TracksMeetAndHoldTheRaceOnEveryScreenWithATrackSet()
    {
        // Each screen size runs in its own fresh load, because the game's statics would carry one
        // race into the next.
        foreach ((int width, int height) in new[] { (640, 960), (600, 1024), (960, 1440), (1080, 1920), (768, 1024), (1536, 2048), (500, 960) })
            Game.RunFresh(this, nameof(RaceAtFullTiltLeftAndRight), width, height);
    }

    // A minute at full tilt, left and right in turn: each track is laid its own length above the
    // last and goes back to its pool when dropped, the car stays on the road but in the moments
    // after a crash, and so does the traffic.
    void RaceAtFullTiltLeftAndRight(int width, int height)
    {
        Game.Start(width, height);
        Game.Race();
        var tracks = GameManager.Instance.AllocatedTrackList;
        Transform car = GameObject.Find("PlayerCar").transform;
        GameObject last = tracks[0], dropped = tracks[0];
        Input.touching = true;
        for (int frame = 0; frame < 50 * 60; frame++)
        {
            // The tilt flips every 100 frames: frames 0-99 give +1, 100-199 give -1, and frame 250
            // gives 250 / 100 = 2, which is even, so +1.
            Input.acceleration = new Vector3(frame / 100 % 2 == 0 ? 1 : -1, 0, 0);
            GameManager.Instance.Life = 3; // crashes go on, and the race runs its minute
            Engine.Frame();
            string at = width + "x" + height + " frame " + frame;
            // A change in the newest track means one was just laid. It must sit above the previous
            // newest by the road length of both, within 0.1.
            if (last != tracks[tracks.Count - 1])
            {
                GameObject before = last;
                last = tracks[tracks.Count - 1];
                float apart = last.transform.position.y - before.transform.position.y;
                Assert.True(System.Math.Abs(Road(before).height - apart) < 0.1f && System.Math.Abs(Road(last).height - apart) < 0.1f, at + " apart " + apart);
            }
            // A change in the oldest track means one was dropped. Unity's == reports a destroyed
            // object as null, so the old reference must still be non-null, which shows it went
            // back to its pool.
            if (dropped != tracks[0])
            {
                Assert.True(dropped != null, at + " a dropped track was destroyed, not pooled");
                dropped = tracks[0];
            }
            Rect road = Road(tracks[0]), ahead = Road(last);
            // Unless the player is dead, it must be between the oldest track's inner edges, above
            // that track's bottom and below the newest track's top. Every live traffic car must be
            // between the same edges.
            Assert.True(GameManager.Instance.IsPlayerCarDead || car.position.x > road.x && car.position.x < road.x + road.width
                && car.position.y > road.y && car.position.y < ahead.y + ahead.height, at + " car " + car.position);
            foreach (OpponentCarHandler traffic in Engine.Live<OpponentCarHandler>())
                Assert.True(traffic.transform.position.x > road.x && traffic.transform.position.x < road.x + road.width, at + " traffic " + traffic.transform.position);
        }
    }

    // Between the inner edges of a track's boundaries, along their length.
    static Rect Road(GameObject track)
    {
        // Each boundary's collider is taken as centred on its transform, and the left boundary's
        // collider size and scale stand for both sides.
        Transform left = track.transform.FindChild("LeftBoundry"), right = track.transform.FindChild("RightBoundry");
        BoxCollider2D side = left.GetComponent<BoxCollider2D>();
        // For example, with the left boundary at x -2, the right one at 2, size.x 0.5 and scale 1,
        // halfWidth is 0.25, so the rect starts at -1.75 and is 4 - 0.5 = 3.5 wide; y starts half
        // the length below the boundary's centre.
        float halfWidth = side.size.x * left.lossyScale.x / 2, length = side.size.y * left.lossyScale.y;
        return new Rect(left.position.x + halfWidth, left.position.y - length / 2, right.position.x - left.position.x - 2 * halfWidth, length);
    }
}
