using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    [Theory]
    [InlineData("MainUI")]
    [InlineData("Space")]
    [InlineData("GameTutorial")]
    public void SceneRunsTenSeconds(string scene)
    {
        Load(scene);
        Run(10f);
        Assert.Empty(Host.exceptions);
    }
}
