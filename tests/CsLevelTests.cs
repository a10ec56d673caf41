/*
 * Plays scene 2 of the cs script set through Play's commands and checks bird hand-out, the enemy's
 * turn, glue, bomb, hit and border deaths, the delayed win, game over, pause and the Space and A
 * keys. Each test starts the level afresh, so no state carries over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CsLevelTests
{
    [Fact]
    public void TheNextBirdIsHandedOutOnAThrowAndTheCameraMovesToIt()
    {
        Play.Start("cs", 2);
        Play.Do("frames 80");
        GameObject[] birds = Play.Tagged("Player");
        Assert.Equal(2, birds.Length);
        // Birds are handed out from the last created down, so birds[1] sits on the sling while
        // birds[0] waits disabled until a throw.
        Assert.Same(birds[1], Play.HandedOut());
        Assert.False(birds[0].GetComponent<PsychoBirdCS>().enabled);
        Play.Throw(80, 20);
        Assert.True(birds[0].GetComponent<PsychoBirdCS>().enabled);
        Play.Do("frames 60");
        Assert.True(Camera.main.transform.position.x > -4f);
        Play.Do("frames 160");
        // A destroyed UnityEngine.Object converts to false, so this checks that the thrown bird is
        // gone and the camera has moved to the next one.
        Assert.False(birds[1]);
        Assert.True(Vector2.Distance(Camera.main.transform.position, birds[0].transform.position) < 1.5f);
    }

    [Fact]
    public void AnEnemyTurnsBackOnceAtTheReverseZone()
    {
        Play.Start("cs", 2);
        GameObject enemy = Play.Tagged("Bird")[0];
        Play.Do("frames 59");
        Assert.Equal(4.5f, enemy.transform.position.x, 2);
        Play.Do("frames 600");
        float x = enemy.transform.position.x;
        Play.Do("frames 600");
        // Over the second 600 frames the enemy is expected to move 5 units left, 0.5 a second at
        // 60 frames a second, facing flipped.
        Assert.Equal(x - 5f, enemy.transform.position.x, 2);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void GlueSlowsABirdAndABombBlowsItUp()
    {
        Play.Start("cs", 2);
        Play.Do("frames 80");
        GameObject bird = Play.HandedOut();
        Rigidbody2D body = bird.GetComponent<Rigidbody2D>();
        Vector3 glue = Engine.objects.First(o => o.name == "Glue").transform.position;
        Play.Throw(80, 20);
        Vector2 before = body.velocity;
        // Keeps the velocity from the frame before the bird comes within 0.95 units of the glue,
        // so an x speed of 10 there is expected to become 3.
        while (Vector2.Distance(bird.transform.position, glue) > 0.95f)
        {
            before = body.velocity;
            Play.Do("frames 1");
        }
        Assert.Equal(before.x * 0.3f, body.velocity.x, 3);
        Play.Do("frames 60");
        bird = Play.HandedOut();
        // The steeper 80 by 80 pull sends the next bird to the bomb, which must destroy it and
        // leave an Explosion.
        Play.Throw(80, 80);
        Play.Do("frames 30");
        Assert.False(bird);
        Assert.Contains(Engine.objects, o => o.name == "Explosion");
    }

    [Fact]
    public void AHitKillsWithAPuffAndTheEnemyLeavesASplashButABorderLeavesNone()
    {
        Play.Start("cs", 2);
        GameObject enemy = Play.Tagged("Bird")[0];
        Play.Do("frames 80");
        Play.Throw(80, 60);
        Play.Do("frames 75");
        Assert.Contains(Engine.objects, o => o.name == "Smoke Puff");
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipY);
        Play.Do("frames 75");
        Assert.False(enemy);
        Assert.Contains(Engine.objects, o => o.name == "Splash");
        Play.Do("frames 60");
        GameObject bird = Play.HandedOut();
        Play.Throw(120, 80);
        // This wider pull sends the bird off the level, and no Splash may appear before it is
        // destroyed, so the enemy's earlier splash must already be gone.
        while (bird)
        {
            Assert.DoesNotContain(Engine.objects, o => o.name == "Splash");
            Play.Do("frames 1");
        }
    }

    [Fact]
    public void AWinShowsTwoSecondsLaterWithStarsAndTheAd()
    {
        Play.Start("cs", 2);
        Play.Do("frames 80");
        Play.Throw(80, 60);
        // No win line after 180 frames but one after 30 more, so the win appears in between. Count
        // matches printed lines by their ending.
        Assert.Equal(0, Play.Count(Play.Do("frames 180", "show"), "You Win!!!"));
        string printed = Play.Do("frames 30", "show");
        Assert.Equal(1, Play.Count(printed, "You Win!!!"));
        Assert.Equal(2, Play.Count(printed, " starIcon"));
        Assert.Contains("Interstitial shown: YOUR_AD_UNIT_ID", printed);
        Assert.Equal(2, PlayerPrefs.GetInt("Level02Star"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxSceneNum"));
        Assert.False(Camera.main.GetComponent<PsychoCameraCS>().enabled);
    }

    [Fact]
    public void AnEnemyAtTheTargetEndsTheGameStopsTheBirdsAndShowsTheAd()
    {
        Play.Start("cs", 2);
        string printed = Play.Do("frames 2400", "show");
        Assert.Equal(1, Play.Count(printed, "Game Over!!!"));
        Assert.Contains("Interstitial shown: YOUR_AD_UNIT_ID", printed);
        Assert.All(Play.Tagged("Player"), b => Assert.False(b.GetComponent<PsychoBirdCS>().enabled));
        Assert.False(Camera.main.GetComponent<PsychoCameraCS>().enabled);
    }

    [Fact]
    public void TheLastBirdLostAfterTheLastEnemyFellIsNoGameOver()
    {
        Play.Start("cs", 2);
        Play.Do("frames 80");
        Play.Throw(80, 60);
        Play.Do("frames 75");
        Play.Throw(80, 80);
        // Losing the second bird after the only enemy died must not end the game, and the win
        // still shows.
        Assert.Equal(0, Play.Count(Play.Do("frames 30", "show"), "Game Over!!!"));
        Assert.Contains(Engine.objects, o => o.name == "Explosion");
        Assert.Equal(1, Play.Count(Play.Do("frames 120", "show"), "You Win!!!"));
    }

    [Fact]
    public void PauseStopsTheLevelAndTheSoundChoiceIsSaved()
    {
        Play.Start("cs", 2);
        Play.PauseThenMute("click 1230 50", "click 694 340");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Play.Do("click 640 502", "frames 1", "click 1230 50", "frames 1");
        Assert.Equal(1, Play.Count(Example.Show(), "72x72 muteIcon"));
        Play.Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpaceAndAPushAndSlowTheThrownBird()
    {
        Play.Start("cs", 2);
        Play.Do("frames 80");
        Rigidbody2D body = Play.HandedOut().GetComponent<Rigidbody2D>();
        Play.Throw(80, 60);
        Play.Do("frames 5");
        Vector2 v = body.velocity;
        Play.Do("key Space");
        // One frame of gravity (9.81/60) plus a force of 50 over a 0.02 step divided by mass: with
        // mass 1, y velocity rises by 0.8365.
        Assert.Equal(v.y - 9.81f / 60f + 50f * 0.02f / body.mass, body.velocity.y, 3);
        v = body.velocity;
        Play.Do("key A");
        Assert.Equal(v.x * 0.75f, body.velocity.x, 3);
    }
}
