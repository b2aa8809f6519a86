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
}
