/*
 * Checks the js menus: the main menu's Play, Escape and start-up interstitial, the credits'
 * buttons, level select paging and locks, and the tile a win opens.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsTheLevelSelectAndEscapeQuits()
    {
        Play.Start("js", 0);
        Assert.Contains("scene 1", Play.Do("button Play", "show"));
        Play.Start("js", 0);
        Assert.Contains("Application quit", Play.Do("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheMainMenuShowsTheInterstitialAtStart()
    {
        // Start's output is joined to two frames', so the interstitial must print exactly once
        // across both.
        string printed = Play.Start("js", 0) + Play.Do("frames 2");
        Assert.Equal(1, Play.Count(printed, "Interstitial shown: YOUR_AD_UNIT_ID"));
    }

    [Fact]
    public void CreditsOpenTheFeedbackPageAndGoBackToTheMenu()
    {
        Play.Start("js", 22);
        Assert.Contains("Opened https://www.facebook.com/samplestudiopage", Play.Do("button Feedback"));
        Play.Do("button LoadMenu");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void TheLevelSelectOpensTheFirstTileFlipsPagesAndGoesBack()
    {
        Play.Start("js", 1);
        string page = Example.Show();
        Assert.Equal(1, Play.Count(page, "Button 78,108 162x162 01"));
        Assert.Equal(9, Play.Count(page, " lockTexture"));
        // The arrow at 1180,660 shows ten locked tiles and no 01; a second click brings tile 01
        // back.
        page = Play.Do("click 1180 660", "show");
        Assert.Equal(10, Play.Count(page, " lockTexture"));
        Assert.Equal(0, Play.Count(page, " 01"));
        Assert.Equal(1, Play.Count(Play.Do("click 1180 660", "show"), " 01"));
        // A click on a locked tile keeps scene 1; the button at 100,660 and Escape each return to
        // scene 0.
        Play.Do("click 400 189");
        Assert.Equal(1, Engine.scene);
        Play.Do("click 100 660");
        Assert.Equal(0, Engine.scene);
        Play.Do("button Play", "key Escape");
        Assert.Equal(0, Engine.scene);
        Play.Do("button Play", "click 159 189");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void AWinOpensTheNextTileWithTheStarsItSaved()
    {
        Play.Start("js", 3);
        Play.Do("frames 150");
        Play.Throw(80, 60);
        // After winning scene 3, the click at 448,513 opens the level select with tile 03 open and
        // three stars drawn.
        Play.Do("frames 120", "click 448 513", "frames 1");
        string page = Example.Show();
        Assert.Equal(1, Engine.scene);
        Assert.Equal(1, Play.Count(page, " 03"));
        Assert.Equal(7, Play.Count(page, " lockTexture"));
        Assert.Equal(3, Play.Count(page, " star"));
        Assert.Equal(1, Play.Count(page, "DrawTexture 319,270 54x54 star"));
    }
}
