/*
 * Checks the Sky scene's skybox cycle and cursor locking, and that the Logo scene switches to Main
 * after a set time.
 */
using UnityEngine;
using Xunit;

public class SkyTests : GameTest
{
    [Fact]
    public void StartShowsFirstSkyAndHidesAndLocksCursor()
    {
        Cursor.visible = true;
        Load("Sky");

        Assert.Equal("Sunny", RenderSettings.skybox.name);
        Assert.Equal("Sunny", GameObject.Find("SkyName").GetComponent<GUIText>().text);
        Assert.False(Cursor.visible);
        Assert.True(Screen.lockCursor);
    }

    [Fact]
    public void Fire1OrJumpShowsNextSkyWrappingAfterLast()
    {
        Load("Sky");

        // The skies go Sunny, Sunset, Night and then wrap to Sunny, whether Fire1 or Jump is
        // pressed.
        Run("button Fire1");
        Assert.Equal("Sunset", RenderSettings.skybox.name);
        Run("button Jump");
        Assert.Equal("Night", GameObject.Find("SkyName").GetComponent<GUIText>().text);
        Run("button Fire1");
        Assert.Equal("Sunny", RenderSettings.skybox.name);
    }

    [Fact]
    public void EscapeUnlocksAndShowsCursor()
    {
        Load("Sky");

        Run("key escape");

        Assert.True(Cursor.visible);
        Assert.False(Screen.lockCursor);
    }
}

public class LogoTests : GameTest
{
    [Fact]
    public void LoadsMainAfterEnterTime()
    {
        Load("Logo");

        // The switch happens between 2.9 s and 3.1 s, and the new scene's cube is then found.
        Run("wait 2.9");
        Assert.Equal("Logo", Engine.sceneName);
        Run("wait 0.2");
        Assert.Equal("Main", Engine.sceneName);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MagicCube"));
    }
}
