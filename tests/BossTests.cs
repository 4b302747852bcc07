/*
 * Drives the game through Launch: each test builds a fresh session with its own prefs file,
 * usually starts slot 1 so the boss is in place, then either calls the boss's shot and spaceship
 * methods directly or runs input lines and checks the canvases on the screen, component state or
 * what was logged to standard error. Launch.Boss is the first object tagged Enemy. The shot
 * methods' results are asserted as absolute frame numbers counted from the start frame of 1000
 * passed to them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The boss's patterns, bullets, hits and turning, in a stage of the start's scene.</summary>
public class BossTests
{
    [Fact]
    public void PatternsChainFromTheirStartFrameAndAHigherRankFiresTheTopTier()
    {
        var game = new Launch(Launch.NewPrefs());
        Launch.StartSlot(game, 1);
        Enemy boss = Launch.Boss;
        GameObject jiki = GameObject.FindWithTag("Player");
        // Second grid 50 frames after the start: six sweeps of 10 columns, 5 frames apart, and 30.
        Assert.Equal(1000 + 50 + 6 * 80, boss.ShotIchimatsu(1000, 2, boss.gameObject, jiki));
        // Passing 3 instead of 2 must give the same end frame, 1000 + 50 + 480 = 1530.
        Assert.Equal(1000 + 50 + 6 * 80, boss.ShotIchimatsu(1000, 3, boss.gameObject, jiki));

        EnemyShot0009 shot9 = boss.gameObject.AddComponent<EnemyShot0009>();
        Enemy1Shot1 shot1 = boss.gameObject.AddComponent<Enemy1Shot1>();
        // One frame passes after the two shot components are added and before they are called.
        game.Run("1");
        // 1000 + 50 + 6 × (12 × 5 + 40) = 1000 + 50 + 600 = 1650.
        Assert.Equal(1000 + 50 + 6 * (12 * 5 + 40), shot9.Shot(1000, 0, 2, boss.gameObject, jiki));
        // These compare the results for 2 and 3 with each other only, not with a fixed frame.
        Assert.Equal(shot1.ShotA_Normal(0, 2, boss.gameObject, jiki), shot1.ShotA_Normal(0, 3, boss.gameObject, jiki));
        Assert.Equal(shot1.ShotA_Terrible(0, 2, boss.gameObject, jiki), shot1.ShotA_Terrible(0, 3, boss.gameObject, jiki));
    }

    [Fact]
    public void ADeadBossTakesNoMoreHits()
    {
        var game = new Launch(Launch.NewPrefs());
        Launch.StartSlot(game, 1);
        Enemy boss = Launch.Boss;
        // The boss is marked dead before 600 frames of input with Z, so its hp and expCount must
        // stay as read here.
        boss.isDead = true;
        int hp = boss.hp;
        int expCount = boss.expCount;
        game.Run("600 Z");
        Assert.Equal(hp, boss.hp);
        Assert.Equal(expCount, boss.expCount);
    }

    [Fact]
    public void QuittingDuringTheSpawnWaitOrTheWarningLeavesJustTheMenu()
    {
        var game = new Launch(Launch.NewPrefs());
        string log = Launch.Logged(() =>
        {
            // Quitting 5 frames after Return, with 300 frames after that, must land on UI_Menu
            // with no UI_Warning canvas left on the screen.
            game.Run("1 G", "1 Return", "5", "1 Escape", "300");
            Assert.Contains("UI_Menu", game.Screen);
            Assert.DoesNotContain("UI_Warning", game.Screen);

            // The same quit, 60 frames after Return this time.
            game.Run("1 Return", "60", "1 Escape", "300");
            Assert.Contains("UI_Menu", game.Screen);
        });
        // Standard error was captured for both quits, so any exception the game logged there fails
        // the test.
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void ASmoothSpeedChangeHoldsTheTargetSpeed()
    {
        var game = new Launch(Launch.NewPrefs());
        EnemyRotation rotation = new GameObject("Rotation").AddComponent<EnemyRotation>();
        game.Run("1");
        // After a left turn at 60, a smooth slowdown with 180 must settle at 2 degrees a frame,
        // and one with 60 must settle at 6.
        rotation.StartLeftRotation(60);
        rotation.StartSlowDownRotationSmooth(10, 180);
        Assert.Equal(2f, TurnInOneFrame(game, rotation), 3);
        rotation.StartSlowDownRotationSmooth(10, 60);
        Assert.Equal(6f, TurnInOneFrame(game, rotation), 3);
    }

    static float TurnInOneFrame(Launch game, EnemyRotation rotation)
    {
        // Thirty frames pass before the measured frame, so the turn is sampled once the change has
        // had time to run.
        game.Run("30");
        float z = rotation.transform.eulerAngles.z;
        game.Run("1");
        // Adding 360 before the modulo keeps the result in 0 to 360 across the wrap: from z = 359
        // to z = 1 gives (1 − 359 + 360) % 360 = 2.
        return (rotation.transform.eulerAngles.z - z + 360f) % 360f;
    }

    [Fact]
    public void EachBulletTakesItsOwnPrefabAndSpacing()
    {
        var game = new Launch(Launch.NewPrefs());
        Launch.StartSlot(game, 1);
        Spaceship ship = Launch.Boss.GetComponent<Spaceship>();
        Vector3 from = new Vector3(0, 2, 0);
        // Only syurui, iro, size, bunkatsu and rensya vary; every other ShotAllWay argument is
        // fixed, and all shots start at (0, 2, 0).
        Action<int, int, float, int, int> shoot = (syurui, iro, size, bunkatsu, rensya) =>
            ship.ShotAllWay(syurui, iro, 1, new Vector3(size, size, 1), 1, null, from, 0f, null, Vector3.zero, 0, 0, 60, 0.1f, bunkatsu, rensya, 10);
        string log = Launch.Logged(() =>
        {
            // Kinds 730 and 710 at size 5 must each create their very small variant, which is then
            // found by its clone name.
            shoot(730, 4, 5, 1, 1);
            shoot(710, 2, 5, 1, 1);
            game.Run("1");
            Assert.NotNull(GameObject.Find("bullet7HariAkaVerySmall(Clone)"));
            Transform en = GameObject.Find("bullet7EnMurasakiVerySmall(Clone)").transform;
            Vector3 scale = en.localScale;

            // No very small prefab for these: nothing is fired and the last bullet is left as it was.
            shoot(30, 1, 5, 1, 1);
            shoot(20, 2, 5, 1, 1);
            game.Run("1");
            // The scale read before kinds 30 and 20 were fired must be unchanged, and no bare new
            // object may appear in place of a prefab.
            Assert.Equal(scale, en.localScale);
            Assert.Null(GameObject.Find("New Game Object"));

            // Two all-way patterns at once, two bursts each: the white one keeps its 90 degrees.
            shoot(10, 1, 100, 4, 2);
            shoot(10, 3, 100, 8, 2);
            game.Run("15");
            // Angles are rounded and taken modulo 360 so 360 and 0 count as one; the white bullets
            // must show exactly four, even with the split-of-8 pattern fired at the same time.
            var angles = GameObject.FindGameObjectsWithTag("EnemyBullet").Where(b => b.name == "bulletEnShiro(Clone)")
                .Select(b => Mathf.Round(b.transform.eulerAngles.z) % 360).Distinct().Count();
            Assert.Equal(4, angles);
        });
        Assert.DoesNotContain("Exception", log);

        // A version-7 purple ring has no prefab and says so.
        Assert.Contains("まだ実装してないところ", Launch.Logged(() =>
        {
            // Kind 720 at size 500: the log captured here must contain that message.
            shoot(720, 2, 500, 1, 1);
            game.Run("1");
        }));
    }
}
