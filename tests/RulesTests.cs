/*
 * Calls the game's classes directly. Manager.RanadomHankei is checked on a seeded random sequence,
 * Score's hit, penalty and local-save rules are checked against prefs files written for each test,
 * and the shared audio and name instances are checked after a Launch has set up the scene.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The game's own rules, called directly on its classes.</summary>
public class RulesTests
{
    [Fact]
    public void RanadomHankeiKeepsTheDistanceAndStaysInsideTheBounds()
    {
        // A fixed seed makes the 50 points the same on every run.
        UnityEngine.Random.InitState(7);
        Manager ma = new GameObject("Manager").AddComponent<Manager>();
        for (int i = 0; i < 50; i++)
        {
            // Centre (0, 0) and distance 1 come first, then two bound pairs, the first of which is
            // checked against x: each point must lie 1 from the centre within three decimals and
            // strictly inside −0.5 to 2.
            Vector2 p = ma.RanadomHankei(new Vector2(0, 0), 1f, -0.5f, 2f, -2f, 2f);
            Assert.Equal(1f, (p - new Vector2(0, 0)).magnitude, 3);
            Assert.True(p.x > -0.5f && p.x < 2f);
        }
        // No point of that circle lies inside: the centre is kept.
        Assert.Equal(new Vector2(5, 5), ma.RanadomHankei(new Vector2(5, 5), 1f, 0f, 0.1f, 0f, 0.1f));
        // Assert.Throws passes only for the exact type Exception, not a subclass; here the first
        // bound pair runs from 1 down to 0.
        Assert.Throws<Exception>(() => ma.RanadomHankei(Vector2.zero, 1f, 1f, 0f, 0f, 1f));
    }
}

/// <summary>The score rules, on the Score of the start's scene.</summary>
public class ScoreRulesTests
{
    [Fact]
    public void OnlyAPositivePenaltyCountsAHit()
    {
        new Launch(Launch.NewPrefs());
        Score score = Score.GetInstance();
        score.Initialize();
        // AddTime(10) counts one hit and adds 10 to both the penalty and the time, while
        // AddTime(0) adds nothing and counts no hit.
        score.AddTime(10);
        score.AddTime(0);
        Assert.Equal(1, score.GetBombed());
        Assert.Equal(10f, score.GetPenaltyTime());
        Assert.Equal(10f, score.GetTime());
    }

    [Fact]
    public void LocalSaveKeepsTheBetterTimeAndFillsAnEmptySlot()
    {
        string prefs = Launch.NewPrefs();
        // Slot 0001 holds a stored time of 100 before the launch reads the prefs file.
        System.IO.File.WriteAllText(prefs, "f\tLBT_Score_000_010_0001_Time\t100\n");
        new Launch(prefs);
        Score score = Score.GetInstance();
        UI.GetInstance().GameNo = "0001";
        score.Initialize();
        // 120 is worse than the stored 100, so it is not a new best and the stored 100 stays.
        score.AddTime(120);
        score.LocalSave();
        Assert.False(score.IsHiScore);
        Assert.Equal(100f, PlayerPrefs.GetFloat("LBT_Score_000_010_0001_Time"));

        score.Initialize();
        // 80 beats 100 and becomes the best, and the Bombed key records the one hit that
        // AddTime(80) counted.
        score.AddTime(80);
        score.LocalSave();
        Assert.True(score.IsHiScore);
        Assert.Equal(80f, score.GetLocalHightScore2Time(1));
        Assert.Equal(1, PlayerPrefs.GetInt("LBT_Score_000_010_0001_Bombed"));

        // Slot 0002 has no stored time, so even 500 is saved as its best.
        UI.GetInstance().GameNo = "0002";
        score.Initialize();
        score.AddTime(500);
        score.LocalSave();
        Assert.True(score.IsHiScore);
        Assert.Equal(500f, PlayerPrefs.GetFloat("LBT_Score_000_010_0002_Time"));
        // The enemy and difficulty record keeps the best of all three runs.
        Assert.Equal(80f, PlayerPrefs.GetFloat("bestTimeVer02-001_11_Time"));
    }
}

/// <summary>The shared instances the scene's objects make.</summary>
public class SharedInstanceTests
{
    [Fact]
    public void ABattleTrackStopsTheSelectMusic()
    {
        new Launch(Launch.NewPrefs());
        // Starting the select music and then the third battle track must stop both select sources.
        AudioManager.GetInstance().PlaySelect();
        AudioManager.GetInstance().PlayBgm3();
        Assert.False(Launch.Get<AudioSource>("selectIntro").isPlaying);
        Assert.False(Launch.Get<AudioSource>("selectRoop").isPlaying);
        Assert.True(Launch.Get<AudioSource>("bgm3Roop").isPlaying);
    }

    [Fact]
    public void EnemyNamesAreLookedUpThroughTheSharedInstance()
    {
        new Launch(Launch.NewPrefs());
        Assert.Equal("NULLON", ResourceEnemyNames.GetInstance().GetEnemyName(1));
    }
}
