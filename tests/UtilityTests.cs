/*
 * Sets the shared static Screen size to 1536x2048, expecting Utility.IsIpad true, then to 640x960,
 * expecting false.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
    [Fact]
    public void IsIpadPicksTheIpadTrackSetByScreenRatio()
    {
        // Because Screen is static state shared across tests, the assembly-wide attribute keeps
        // tests from running in parallel.
        Screen.width = 1536;
        Screen.height = 2048;
        Assert.True(Utility.IsIpad());
        Screen.width = 640;
        Screen.height = 960;
        Assert.False(Utility.IsIpad());
    }
}
