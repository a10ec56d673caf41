/*
 * Plays scene 2 of the js script set: birds arriving at the sling, grabbing and throwing within
 * reach, the enemy's sine flight and fall, win and game-over screens with saved stars, and pause
 * with the sound toggle.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class JsLevelTests
{
    /// <summary>
    /// Where the handed-out bird is expected to rest, in world units.
    /// </summary>
    private static readonly Vector3 sling = new Vector3(-6f, -2f, 0f);

    [Fact]
    public void BirdsAppearAQuarterSecondApartAndTheLastIsEnlargedOntoTheSling()
    {
        Play.Start("js", 2);
        Play.Do("frames 13");
        Assert.Single(Play.Tagged("Player"));
        Play.Do("frames 5");
        // The second bird is absent at 13 frames but present at 18, about a quarter second (15
        // frames) after the first.
        Assert.Equal(-9f, Play.Tagged("Player")[1].transform.position.x, 3);
        Play.Do("frames 70");
        GameObject last = Play.Tagged("Player")[4];
        Assert.Same(last, Play.HandedOut());
        // The last of five birds is scaled by 1/0.75 ≈ 1.333 and is still moving onto the sling,
        // which it reaches 60 frames later.
        Assert.Equal(1f / 0.75f, last.transform.localScale.x, 3);
        Assert.InRange(last.transform.position.x, -7.49f, -6.01f);
        Play.Do("frames 60");
        Assert.True(Vector3.Distance(last.transform.position, sling) < 0.01f);
    }

    [Fact]
    public void AGrabbedBirdIsPulledWithinReachAndThrownWithATrail()
    {
        Play.Start("js", 2);
        Play.Do("frames 150");
        GameObject bird = Play.HandedOut();
        Transform grabber = ((SlingShotJS)UnityEngine.Object.FindObjectOfType(typeof(SlingShotJS))).grabber;
        Vector3 camera = Camera.main.transform.position;
        // A drag 300 pixels left and up holds the bird 1 unit from the sling and the grabber 1.5,
        // and must not pan the camera.
        Play.Do("touch Began 640 360", "touch Moved 340 60", "frames 1");
        Assert.Equal(1f, Vector3.Distance(bird.transform.position, sling), 3);
        Assert.Equal(1.5f, Vector3.Distance(grabber.position, sling), 3);
        Assert.Equal(camera, Camera.main.transform.position);
        Play.Do("touch Moved 640 160", "touch Moved 640 150");
        Assert.Equal(0.5f, Vector3.Distance(bird.transform.position, sling), 3);
        Play.Do("touch Moved 560 300", "touch Ended 560 300");
        Rigidbody2D body = bird.GetComponent<Rigidbody2D>();
        Vector2 pulled = sling - bird.transform.position;
        // Launch speed is the pull times 100 over a 0.02 step divided by mass: a 0.5 pull with
        // mass 1 gives 1.
        Assert.Equal(pulled.x * 100f * 0.02f / body.mass, body.velocity.x, 3);
        Play.Do("frames 30");
        Assert.True(Engine.objects.Count(o => o.name == "Dot") > 5);
        Assert.True(Camera.main.transform.position.x > camera.x + 2f);
        Play.Do("frames 200");
        Assert.False(bird);
        Assert.Same(Play.Tagged("Player")[3], Play.HandedOut());
    }

    [Fact]
    public void AnEnemyFliesLeftOnASineAndAHitOneFallsFlipsAndFades()
    {
        Play.Start("js", 2);
        GameObject enemy = Play.Tagged("Bird")[0];
        Play.Do("frames 149");
        Vector3 p = enemy.transform.position;
        // The expected x counts 150 frames at 0.5 units a second from 4, giving 2.75; y is 1 +
        // sin(5.5) ≈ 0.2945.
        Assert.Equal(4f - 0.5f * 150f / 60f, p.x, 2);
        Assert.Equal(1f + (float)Math.Sin(p.x * 2f), p.y, 3);
        Play.Throw(80, 60);
        Play.Do("frames 60");
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipY);
        Play.Do("frames 60");
        Assert.True(enemy.transform.position.y < -3.5f);
        Assert.InRange(enemy.GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        Play.Do("frames 60");
        Assert.False(enemy);
    }

    [Fact]
    public void AWinShowsTheStarsSavesThemAndRestartsOrGoesOn()
    {
        Play.Start("js", 2);
        Play.Do("frames 150");
        Play.Throw(80, 60);
        string overlay = Play.Do("frames 120", "show");
        Assert.Equal(1, Play.Count(overlay, "You Win!!!"));
        Assert.Equal(1, Play.Count(overlay, "144x144 01"));
        Assert.Equal(3, Play.Count(overlay, " starIcon"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level02Star"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxSceneNum"));
        // The click at 640,513 restarts scene 2; after a second win, the click at 832,491 moves on
        // to scene 3.
        Play.Do("click 640 513", "frames 150");
        Assert.Equal(2, Engine.scene);
        Play.Throw(80, 60);
        Play.Do("frames 120", "click 832 491");
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void AnEnemyAtTheTargetEndsTheGameAndTheMenuButtonLeaves()
    {
        Play.Start("js", 2);
        Assert.Equal(1, Play.Count(Play.Do("frames 1400", "show"), "Game Over!!!"));
        Play.Do("click 832 491");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void TheLastBirdSpentEndsTheGame()
    {
        Play.Start("js", 2);
        Play.Do("frames 150");
        for (int i = 0; i < 5; i++)
        {
            // Five 20 pixel pulls are expected to miss, and spending the last bird ends the game.
            Play.Throw(20, 0);
            Play.Do("frames 190");
        }
        Assert.Equal(1, Play.Count(Play.Do("show"), "Game Over!!!"));
    }

    [Fact]
    public void AWinWithTheLastBirdGivesFewerStarsKeepsTheBestAndStands()
    {
        Play.Start("js", 2);
        // Set after Start so the saved best of 3 is in place; the 2-star win must not lower it.
        PlayerPrefs.SetInt("Level02Star", 3);
        Play.Do("frames 150");
        for (int i = 0; i < 4; i++)
        {
            Play.Throw(20, 0);
            Play.Do("frames 190");
        }
        Play.Throw(80, 60);
        string overlay = Play.Do("frames 400", "show");
        Assert.Equal(1, Play.Count(overlay, "You Win!!!"));
        Assert.Equal(2, Play.Count(overlay, " starIcon"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level02Star"));
    }

    [Fact]
    public void PauseStopsEverythingAndTheSoundButtonMutes()
    {
        Play.Start("js", 2);
        Vector3 p = Play.PauseThenMute("click 1239 41", "click 694 376");
        // A second sound click unmutes and the 832,491 click resumes, so the enemy moves again;
        // Escape then toggles timeScale between 0 and 1.
        Play.Do("click 694 376", "click 832 491", "frames 30");
        Assert.Equal(1f, AudioListener.volume);
        Assert.NotEqual(p, Play.Tagged("Bird")[0].transform.position);
        Play.Do("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Play.Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
    }
}
