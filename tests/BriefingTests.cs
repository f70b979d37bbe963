/*
 * Runs the briefing scene from Program.BuildBriefing in 10 ms frames and checks what
 * AnimSceneController leaves behind: the ads and the sky at start, the mission text and its typing
 * clicks, and the panels, game state and loaded scene after OK or Back. Each case sets the level
 * and environment before building, since the controller's start-up reads them on the first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BriefingTests : SceneTest
{
    static AnimSceneController StartBriefing(int levelNo, int envSelection)
    {
        GlobalGameHandler.LevelNo = levelNo;
        GlobalGameHandler.envSelection = envSelection;
        AnimSceneController anim = Program.BuildBriefing();
        Engine.Frame(0.01f);
        return anim;
    }

    [Fact]
    public void TypesTheMissionOfTheNextLevelUnderTheDaySky()
    {
        AnimSceneController anim = StartBriefing(5, 0);
        Assert.Equal(new[] { "banner", "interstitial " + MoPubAds._interstitialOnSelectionId }, MoPubAds.shown);
        Assert.Same(anim.daySky, RenderSettings.skybox);
        Assert.True(anim.missionPanel.activeSelf);
        // For level 5 the text is expected to be still incomplete after 1.6 s more and complete by
        // 2.0 s.
        Run(1.6f);
        Assert.NotEqual("Kill 4 gangsters!", anim.missionText.text);
        Run(0.4f);
        Assert.Equal("Kill 4 gangsters!", anim.missionText.text);
        Assert.True(anim.isMissionTyping);
        Assert.Equal(18, anim.GetComponent<AudioSource>().played.Count(c => c == anim.clip));
    }

    [Fact]
    public void OkStopsTheTypingMidwayAndLoadsTheGame()
    {
        AnimSceneController anim = StartBriefing(2, 0);
        Run(0.5f);
        anim.OnButtonOK();
        // References outlive the load: this frame destroys every object, yet the test can still
        // read their state.
        Engine.Frame(0.2f);
        Assert.Equal(anim.btnPress, anim.GetComponent<AudioSource>().played.Last());
        Assert.Equal("", anim.missionText.text);
        Assert.False(anim.missionText.gameObject.activeSelf || anim.missionPanel.activeSelf);
        Assert.True(anim.loadingPanel.activeSelf && anim.isFade);
        Assert.Equal(GlobalGameHandler.GameState.GameStart, GlobalGameHandler.gameState);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void BackLoadsTheMainMenuAndLeavesTheGameState()
    {
        AnimSceneController anim = StartBriefing(2, 0);
        anim.Back();
        Engine.Frame(0.01f);
        Assert.False(anim.missionPanel.activeSelf);
        Assert.True(anim.loadingPanel.activeSelf && anim.isFade);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(default(GlobalGameHandler.GameState), GlobalGameHandler.gameState);
    }

    [Fact]
    public void AnyOtherEnvironmentIsNightAndAStoppedClockDoesNotStopTheTyping()
    {
        // With timeScale 0, Time.time never advances, so a coroutine parked on WaitForSeconds
        // would never resume; the typing is still expected to move.
        Time.timeScale = 0;
        AnimSceneController anim = StartBriefing(9, 1);
        Assert.Same(anim.nightSky, RenderSettings.skybox);
        Run(0.5f);
        Assert.StartsWith("Def", anim.missionText.text);
    }

    [Fact]
    public void ALevelWithoutMissionTypesNothingAndTheFadeLastsHalfASecond()
    {
        AnimSceneController anim = StartBriefing(10, 0);
        anim.OnFade();
        // The fade is expected to end between 0.5 and 0.6 seconds.
        Run(0.5f);
        Assert.True(anim.isFade && anim.missionPanel.activeSelf);
        Run(0.1f);
        Assert.False(anim.isFade);
        Assert.Equal("", anim.missionText.text);
        Assert.Empty(anim.GetComponent<AudioSource>().played);
    }
}
