/*
 * Plays the finish scene, scene 2. Nine answers go to the poll through Tick, and the resulting
 * score picks the ending. A score of exactly six approves and shows the titles, and any other
 * score shoots, darkens and returns to the menu. The ambience loop's timing is checked separately.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

public class FinishTests
{
    [Fact]
    public void ScoreOfExactlySixApprovesAndShowsTheTitles()
    {
        Load(2);
        // These nine ticks must add up to exactly six correct for approval.
        foreach (int answer in new[] { 0, 1, 0, 1, 0, 0, 1, 0, 0 })
        {
            Run("send Poll Tick " + answer);
        }
        Assert.True(Shown("Approved"));
        Assert.True(Shown("Titles"));
        Assert.False(Shown("PollCanvas"));
        Assert.False(Shown("Rejected"));
        Assert.True(Shown("Answer1"));
        Assert.False(Shown("Answer2"));
    }

    [Fact]
    public void AnyOtherScoreShootsDarkensAndReturnsToTheMenu()
    {
        Load(2);
        string last = "";
        for (int i = 0; i < 9; i++)
        {
            // Nine zero answers score 3, which is logged, and fire the pistol shot.
            last = Run("send Poll Tick 0");
        }
        Assert.Contains("log: Correct: 3", last);
        Assert.Contains("sound Pistol: Shot", last);
        Assert.True(Shown("Rejected"));
        Assert.False(Shown("Approved"));
        // After 1.5 s the poll falls under physics, the far clip drops below 1000 and audio is
        // muted. Scene 2 stays current for another half second.
        Run("wait 1.5");
        Assert.False(Get<Rigidbody>("Poll").isKinematic);
        Assert.True(Get<Camera>("PollCamera").farClipPlane < 1000);
        Assert.True(AudioListener.volume <= 0);
        Assert.Equal(2, EngineHost.Scene);
        Assert.Contains("scene 0 loaded", Run("wait 0.5"));
    }

    [Fact]
    public void FinishAmbiencePlaysAClipThenWaitsFiveToNineSeconds()
    {
        Assert.Contains("sound FinishAmbience", Load(2));
        float length = Get<AudioSource>("FinishAmbience").clip.length;
        // The next play starts no sooner than 4.9 s and no later than 9.1 s after the clip ends.
        // The invariant format keeps the decimal point readable for the command.
        Assert.DoesNotContain("sound FinishAmbience", Run(FormattableString.Invariant($"wait {length + 4.9f}")));
        Assert.Contains("sound FinishAmbience", Run("wait 4.2"));
    }
}
