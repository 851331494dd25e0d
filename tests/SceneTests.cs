/*
 * Each scene starts from the shared test setup, runs for ten seconds of frames, and must log no
 * exception and remain the active scene. Online scenes first get a connected room, filled to five
 * players, before loading. A second test loads Space and calls LoadLevel on its gamecontroller for
 * a list of level numbers.
 */
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    // Online scenes are built for a full room, as the lobby loads them.
    [Theory]
    [InlineData("MainUI")]
    [InlineData("Space")]
    [InlineData("bingchuan")]
    [InlineData("bingshan")]
    [InlineData("city")]
    [InlineData("haungtu")]
    [InlineData("shamo")]
    [InlineData("shidi")]
    [InlineData("GameTutorial")]
    [InlineData("Online")]
    [InlineData("Online2")]
    [InlineData("Online3")]
    public void SceneRunsTenSeconds(string scene)
    {
        if (scene.StartsWith("Online"))
        {
            PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "1");
            Run(0.02f);
            PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 5 }, null);
            // These four joins plus the room's creator make five, filling MaxPlayers.
            foreach (string name in new[] { "b", "c", "d", "e" })
            {
                PhotonServer.Join(name);
            }
            PlayerPrefs.SetInt("changjingqk", 31);
        }
        Load(scene);
        Run(10f);
        Assert.Empty(Host.exceptions);
        // This fails if the scene switched to another during the run.
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // Level 0 and every map number that the lobby can give a room ship and load.
    [Fact]
    public void EveryLevelLoads()
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        Load("Space");
        foreach (int level in new[] { 0, 10, 14, 20, 24, 30, 34, 40, 44, 31, 32, 33, 51, 52, 53 })
        {
            // Any exception from any level is collected in Host.exceptions, which is checked once
            // after the loop.
            Find<Gamecontroller>("gamecontroller").LoadLevel(level);
        }
        Assert.Empty(Host.exceptions);
    }
}
