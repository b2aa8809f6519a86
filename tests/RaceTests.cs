using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void J5_RaceStartsOnTheSavedThemeAndScreenSet()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        PlayerPrefs.SetInt("Theme", 2);
        Game.Race();
        GameObject first = GameManager.Instance.AllocatedTrackList.Single();
        Assert.Equal("Tracks", first.transform.parent.name);
        Assert.StartsWith("beach_600_1024_", first.name);
        Assert.Equal(4.8, Camera.main.orthographicSize, 3);
        Assert.Equal(0.5, first.transform.localScale.x, 3);
        Assert.Equal(-3, GameObject.Find("PlayerCar").transform.position.y, 3);
        Assert.Equal("500", Game.Find<tk2dTextMesh>("Fuel").text);

        tk2dClippedSprite instruction = Game.Find<tk2dClippedSprite>("Instruction");
        int reveals = 0;
        for (int frame = 0; frame < 50 * 15; frame++)
        {
            bool wasFull = instruction.ClipRect.width >= 0.99f;
            Engine.Frame();
            if (!wasFull && instruction.ClipRect.width >= 0.99f)
                reveals++;
        }
        Assert.Equal(2, reveals);
        Assert.Equal(0, instruction.ClipRect.width);

        Track prefab = GameObject.Find("GameSceneTrackCollection").GetComponent<GameSceneTrackCollection>().beachTracks_600_1024
            .Single(t => t.name == first.name).GetComponent<Track>();
        first.GetComponent<Track>().Recycle();
        Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
    }

    static Transform SpawnWhiteCar(Vector3 offset)
    {
        Transform player = GameObject.Find("PlayerCar").transform;
        Transform car = GamePoolManager.Instance.CarPool.Spawn(Game.Find<CarGeneratorPool>("CarGeneratorPool").whiteCar, player.position + offset, Quaternion.identity);
        car.position = player.position + offset;
        return car;
    }

    [Fact]
    public void J6_DrivingSpeedsUpCountsDistanceSteersAndLaysTracks()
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
        Assert.Equal(GameManager.Instance.TrackLength, tracks[1].transform.position.y - tracks[0].transform.position.y, 1);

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
    public void J8_PassingAWhiteCarScoresFiftyOnce()
    {
        if (Game.Isolate(this))
            return;
        Game.Start();
        Game.Race();
        Game.Play("hold 2");
        SpawnWhiteCar(new Vector3(-1, 0.5f, 0));
        Game.Play("wait 2");
        Assert.Equal(50, GameManager.Instance.Score);
        Assert.Equal("50", Game.Find<tk2dTextMesh>("FlyingScore").text);
    }

    [Fact]
    public void J11_HittingACarTakesALifeAndRespawnsTheCar()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("hold 2");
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
    public void J15_GameSoundsPlayAtTheirMomentsOnlyWithSoundOn()
    {
        if (Game.Isolate(this))
            return;
        System.IO.StringWriter output = Game.Start();
        Game.Race();
        Game.Play("wait 1");
        Assert.Matches("sound GameSceneBackground\nsound GameStart\\d\n", output.ToString());
        Game.Play("hold 1");
        Assert.EndsWith("sound CarEngineHigh\n", output.ToString());
        output.GetStringBuilder().Clear();
        Game.Play("wait 0.1");
        Assert.StartsWith("sound CarEngineLow\n", output.ToString());
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 2");
        Assert.Matches("sound Accident\n(.*\n)*sound Crash\\d\n", output.ToString());

        PlayerPrefs.SetInt("Sound", 0);
        Game.Race();
        output.GetStringBuilder().Clear();
        Game.Play("hold 1", "wait 1");
        SpawnWhiteCar(new Vector3(0, 1.5f, 0));
        Game.Play("wait 2");
        Assert.True(GameManager.Instance.IsPlayerCarDead);
        Assert.DoesNotContain("sound", output.ToString());
    }
}
