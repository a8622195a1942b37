// Drives the scripts through the example's own level, frame loop and physics step, a tone as music.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, whose engine field clears the shared static level before the
/// constructor builds it. Time.realtimeSinceStartup and the seeded Random are static and are never
/// reset, so their values carry over from test to test; the tests therefore run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// This is one second of a 194 Hz sine at 44100 samples a second. With 1024 bins taken from
    /// 2048 samples, bin i stands for i × 22050 / 1024 ≈ 21.5 Hz, so the tone falls in bin 9 (9 ×
    /// 21.53 ≈ 193.8 Hz), the bin the bar and enemy tests single out.
    /// </summary>
    static readonly float[] Tone = Enumerable.Range(0, 44100).Select(i => MathF.Sin(2 * MathF.PI * 194 * i / 44100)).ToArray();
    readonly Engine engine = new Engine();
    readonly Player player;

    public GameTests()
    {
        Level.Build(Tone, 44100);
        player = Find<Player>();
    }

    /// <summary>
    /// Unlike Engine.Active, this searches every object in the level, inactive ones included, and
    /// index counts in level order.
    /// </summary>
    static T Find<T>(int index = 0) => GameObject.level.Select(o => o.GetComponent<T>()).Where(c => c != null).ElementAt(index);
    static Vector3 At(float x, float y) => new Vector3(x, y, 0);
    /// <summary>
    /// Each frame moves the clock on by Engine.Step, 0.02 s.
    /// </summary>
    void Frames(int count, float horizontal = 0) { for (int i = 0; i < count; i++) engine.Frame(horizontal); }
    bool[] Shown() => new[] { player.health1, player.health2, player.health3 }.Select(i => i.GetComponent<Renderer>().enabled).ToArray();

    /// <summary>
    /// The spectrum depends only on the clock, so it matches what a script read during the last
    /// frame as long as no frame has passed in between.
    /// </summary>
    static float[] Spectrum(Component owner)
    {
        var spectrum = new float[1024];
        owner.GetComponent<AudioSource>().GetSpectrumData(spectrum, 0, FFTWindow.Rectangular);
        return spectrum;
    }

    static void AssertFacing(float x, float z, Transform transform)
    {
        Assert.Equal(x, transform.forward.x, 3);
        Assert.Equal(z, transform.forward.z, 3);
    }

    [Fact]
    public void BarsStandSideBySideAndFollowTheMusic()
    {
        // One frame is needed before the bars exist: Start runs in the first frame.
        Frames(1);
        var bars = GameObject.level.Where(o => o.GetComponent<AudioObjectColorChange>() != null).Select(o => o.transform).ToList();
        float[] spectrum = Spectrum(Find<AudioVisualizer>());
        Assert.Equal(50, bars.Count);
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(new Vector3(i - 25, 0, 20), bars[i].position);
            Assert.Equal(spectrum[i] * 50, bars[i].localScale.y, 4);
        }
        // The tallest of the bars is number 9, the tone's bin.
        Assert.Equal(9, bars.IndexOf(bars.OrderBy(bar => bar.localScale.y).Last()));
    }

    [Fact]
    public void BarGlowsWithItsHeight()
    {
        Frames(2);
        var bar = Find<AudioObjectColorChange>();
        float height = bar.transform.localScale.y;
        // Expected emission: red is 5 × 0.02, the colorOffset times the step; green is half the
        // bar's height; blue and alpha equal the height.
        Assert.Equal(new Color(5 * 0.02f, 0.5f * height, height, height), bar.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void CameraTakesThePlayersXOnlyAndWithNoPlayerStaysPut()
    {
        var camera = Find<CameraFollow>();
        player.transform.position = At(7, 0.5f);
        Frames(1);
        // Only x follows the player; the camera keeps its y of 5 and z of -10.
        Assert.Equal(new Vector3(7, 5, -10), camera.transform.position);
        camera.m_Player = null;
        player.transform.position = At(3, 0.5f);
        Frames(1);
        Assert.Equal(new Vector3(7, 5, -10), camera.transform.position);
    }

    [Fact]
    public void EnemyPatrolsAndPulsesWithTheMusicWithinItsBounds()
    {
        var enemy = Find<EnemyMovement>();
        for (int i = 0; i < 20; i++)
        {
            Frames(1);
            // The expected height uses the enemy's x and the clock after the frame, so both match
            // the frame's own values.
            float height = Spectrum(enemy)[9] * 10 + Mathf.Abs(2 * Mathf.Cos(enemy.transform.position.x + Time.realtimeSinceStartup));
            Assert.Equal(Mathf.Clamp(height, 0.5f, 150), enemy.transform.localScale.y, 4);
        }
        // The expected positions imply a speed of 0.2 units a frame: 20 + 20 × 0.2 = 24, another
        // 31 frames give 30.2, and the next frame brings it back to 30.
        Assert.Equal(24f, enemy.transform.position.x, 3);
        Frames(31);
        Assert.Equal(30.2f, enemy.transform.position.x, 3);
        Frames(1);
        Assert.Equal(30f, enemy.transform.position.x, 3);
        // A huge modifier pushes the height past the upper clamp of 150.
        enemy.heightModifier = 1e6f;
        Frames(1);
        Assert.Equal(150, enemy.transform.localScale.y);
    }

    [Fact]
    public void PlayerMoreThanHalfAUnitAboveStompsTheEnemyAndLowerDoesNot()
    {
        Frames(1);
        var lower = Find<EnemyMovement>(0).transform;
        // At y 1.3 the player is 0.3 above the enemy at y 1, less than half a unit, so the enemy
        // stays put; the second enemy gets a player 2 units above it.
        player.transform.position = At(lower.position.x, 1.3f);
        Frames(1);
        Assert.Equal(1, lower.position.y);
        var stomped = Find<EnemyMovement>(1).transform;
        player.transform.position = At(stomped.position.x, 3);
        Frames(1);
        float height = stomped.localScale.y;
        Frames(5);
        // A stomped enemy is parked at (0, -30), and its height stops changing there.
        Assert.Equal(At(0, -30), stomped.position);
        Assert.Equal(height, stomped.localScale.y);
    }

    [Fact]
    public void EscapeQuits()
    {
        var output = new StringWriter();
        // There are three input lines: empty, escape and empty. Only frames 1 and 2 are printed
        // before "quit", so the third line is never read; each state line starts with its frame
        // number.
        Program.Run(Tone, 44100, new StringReader("\nescape\n\n"), output);
        Assert.Equal(new[] { "1", "2", "quit" }, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split(' ')[0]));
    }

    [Fact]
    public void FireBallBobsBetweenItsHeightsAndParksOnTouchingThePlayer()
    {
        var fireBall = Find<FireBallMovement>().transform;
        float highest = 0, lowest = 0;
        // The extremes are updated after each of the 150 frames (3 s). Both start at 0, so lowest
        // can only go down from there.
        for (int i = 0; i < 150; i++, highest = Math.Max(highest, fireBall.position.y), lowest = Math.Min(lowest, fireBall.position.y)) Frames(1);
        Assert.InRange(highest, 10f, 10.21f);
        Assert.InRange(lowest, -5.21f, -5f);
        fireBall.position = player.transform.position;
        Frames(3);
        Assert.Equal(At(0, -30), fireBall.position);
    }

    [Fact]
    public void SpawnerActivatesItsPoolInTurnEveryTenSeconds()
    {
        // This is set before the first frame, so the pool built then has two objects.
        Find<PickUpManager>().NumberOfPickUps = 2;
        Frames(1);
        var pool = GameObject.level.Where(o => o.GetComponent<PickUpObject>() != null).ToList();
        Assert.Equal(2, pool.Count);
        Assert.DoesNotContain(pool, pickUp => pickUp.activeSelf);
        var spawns = new List<(int frame, int index)>();
        // 1509 frames are 30.18 s. A spawn shows as an active pick-up at y 20 with a whole x from
        // 0 to 19; 500 frames are the ten seconds between spawns.
        for (int frame = 2; frame <= 1510; frame++)
        {
            Frames(1);
            for (int i = 0; i < pool.Count; i++)
                if (pool[i].activeSelf && pool[i].transform.position.y == 20)
                {
                    Assert.Contains(pool[i].transform.position.x, Enumerable.Range(0, 20).Select(x => (float)x));
                    spawns.Add((frame, i));
                }
        }
        Assert.Equal(new[] { 0, 1, 0 }, spawns.Select(spawn => spawn.index));
        Assert.InRange(spawns[0].frame, 500, 502);
        Assert.InRange(spawns[1].frame - spawns[0].frame, 500, 502);
    }

    [Fact]
    public void HitPickUpFadesOutThenComesBackOpaqueAndUnhit()
    {
        Frames(1);
        var pickUp = Find<PickUpObject>().gameObject;
        var material = pickUp.GetComponent<Renderer>().material;
        pickUp.SetActive(true);
        pickUp.transform.position = At(12, 0.5f);
        Frames(1);
        // One frame of contact drops alpha from 1 to 0.99.
        Assert.Equal(0.99f, material.color.a, 4);
        Frames(105);
        Assert.False(pickUp.activeSelf);
        Assert.Equal(1, material.color.a);
        pickUp.SetActive(true);
        // At y 10 the pick-up is far above the player, so it is not hit and stays opaque.
        pickUp.transform.position = At(12, 10);
        Frames(5);
        Assert.Equal(1, material.color.a);
    }

    [Fact]
    public void PlayerMovesThroughItsRigidbodyAndTurnsToFaceTheMove()
    {
        // Forty frames let the player land. Frame runs Physics before Update, so a MovePosition
        // made in Update is only carried out in the next frame's physics step; that is why the
        // first frame of input leaves the position unchanged.
        Frames(40);
        Vector3 start = player.transform.position;
        Frames(1, 1);
        Assert.Equal(start, player.transform.position);
        // The player turns by 0.4 radians a frame, so one frame gives a facing of (sin 0.4, cos
        // 0.4).
        AssertFacing(MathF.Sin(0.4f), MathF.Cos(0.4f), player.transform);
        Frames(1, 1);
        Assert.Equal(start.x + 0.2f, player.transform.position.x, 4);
        Assert.True(player.transform.position.y > start.y);
        Frames(2, 1);
        AssertFacing(1, 0, player.transform);
        Frames(1, -1);
        Assert.Equal(MathF.Cos(0.4f), player.transform.forward.x, 3);
        // Eight frames of 0.4 radians make 3.2, more than π, so the turn from +x to -x is
        // complete.
        Frames(7, -1);
        AssertFacing(-1, 0, player.transform);
    }

    [Fact]
    public void PlayerJumpsThreeUnitsOnlyAgainAfterLandingAndFallsFaster()
    {
        Frames(40);
        // A landed player rests with a y velocity of -1.
        Assert.Equal(-1, player.GetComponent<Rigidbody>().velocity.y);
        float ground = player.transform.position.y;
        engine.Frame(0, jump: true);
        Frames(1);
        Assert.InRange(player.transform.position.y, ground + 2.9f, ground + 3);
        var pickUp = Find<PickUpObject>().gameObject;
        pickUp.SetActive(true);
        pickUp.transform.position = player.transform.position + At(0.5f, 0);
        Frames(1);
        Assert.False(pickUp.activeSelf);
        float inAir = player.transform.position.y;
        // A second jump in the air is ignored, so the player keeps falling.
        engine.Frame(0, jump: true);
        Frames(1);
        Assert.True(player.transform.position.y < inAir);
        // Sixty frames, 1.2 s, are enough to land, after which a jump works again.
        Frames(60);
        engine.Frame(0, jump: true);
        Frames(1);
        Assert.InRange(player.transform.position.y, ground + 2.9f, ground + 3);
    }

    [Fact]
    public void PlayerCollectsPickUpAndShowsTheCount()
    {
        Frames(40);
        var pickUp = Find<PickUpObject>().gameObject;
        pickUp.SetActive(true);
        pickUp.transform.position = player.transform.position + At(0.5f, 0);
        Frames(1);
        Assert.False(pickUp.activeSelf);
        Assert.Equal("1", player.pickUpText.text);
    }

    [Fact]
    public void EachFireBallHidesTheNextIconOnceAndTheLastReloadsTheLevel()
    {
        Frames(40);
        // Each entry gives the fireball's index and the icons expected to be shown. The same
        // fireball a second time hides nothing more, and the last icon asks for the current level
        // to be reloaded.
        foreach (var (fireBall, shown) in new[] { (0, "110"), (0, "110"), (1, "100"), (0, "000") })
        {
            Assert.Equal(-1, Application.levelToLoad);
            Find<FireBallMovement>(fireBall).transform.position = player.transform.position;
            Frames(2);
            Assert.Equal(shown.Select(c => c == '1'), Shown());
        }
        Assert.Equal(Application.loadedLevel, Application.levelToLoad);
    }

    [Fact]
    public void EnemyAboveHurtsTheSameOnlyAfterFiveSecondsAnotherAtOnceBelowNever()
    {
        Frames(40);
        // Each entry gives the enemy, its height above the player, the frames to wait and the
        // icons expected. An enemy 0.3 below does no harm. The same enemy again at once does none,
        // another does, and after 260 frames (5.2 s) the same one hurts again.
        foreach (var (enemy, above, wait, shown) in new[] { (0, -0.3f, 0, "111"), (0, 0.5f, 0, "110"), (0, 0.5f, 0, "110"), (1, 0.5f, 0, "100"), (1, 0.5f, 260, "000") })
        {
            var transform = Find<EnemyMovement>(enemy).transform;
            Frames(wait);
            transform.position = player.transform.position + At(0, above);
            Frames(1);
            // Moving the enemy away ends the contact. Engine.Physics only reports pairs that were
            // not touching in the step before, so the next placement counts as a new touch.
            transform.position = At(100, 1);
            Frames(1);
            Assert.Equal(shown.Select(c => c == '1'), Shown());
        }
        Assert.Equal(Application.loadedLevel, Application.levelToLoad);
    }

    [Fact]
    public void PlayerWithNoHealthIconsIsNotHurt()
    {
        // With one icon missing, neither a fireball nor an enemy above hides the third icon.
        player.health1 = null;
        Frames(40);
        Find<FireBallMovement>().transform.position = player.transform.position;
        Find<EnemyMovement>().transform.position = player.transform.position + At(0, 0.5f);
        Frames(1);
        Assert.True(player.health3.GetComponent<Renderer>().enabled);
    }
}
