/*
 * Plays stages from the start scene without a server and checks play controls, scoring, saved
 * records and the screens around a stage. Each test builds a Launch over a fresh prefs file and
 * drives it in frame-and-key steps. Records are read back through PlayerPrefs keys of the form
 * LBT_Score_000_010_<slot>_Time and _Bombed, where the slot is four digits.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Stages played from the start's scene.</summary>
public class StageTests
{
    [Fact]
    public void StageOneClearedWithZHeldSavesTheRecordAndUnlocksTheNextPanel()
    {
        var game = new Launch(Launch.NewPrefs());
        string warning = game.Run("1 G", "1 Return", "60");
        // Sixty frames after the start, the warning screen names the stage-1 enemy and the player
        // object already exists.
        Assert.Contains("UI_WarningEanamyName: " + Manager.GetInstance().GetEnemyName(1), warning);
        Assert.True(GameObject.FindWithTag("Player") != null);
        game.Run("900 Z");
        Assert.Contains("UI_UpperScore", game.Screen);
        int hp = GameManager.GetInstance().GetEnemyHp();
        // After 900 frames of fire the enemy is hurt but alive: hp is at least 1 and below its
        // starting value, and the upper HP bar stays within 1 to 999.
        Assert.InRange(hp, 1, GameManager.GetInstance().GetInitialEnemyHp() - 1);
        Assert.InRange(Launch.Get<Slider>("UI_UpperScoreHpBar").value, 1f, 999f);
        Assert.True(Score.GetInstance().GetTime() > 0);

        string result = game.RunUntil("UI_GameOver", "300 Z", 40);
        Score score = Score.GetInstance();
        Assert.True(score.GetBombed() > 0);
        // Each bomb costs 10 s of penalty, e.g. 2 bombs give 20 s, compared to three decimals.
        Assert.Equal(10f * score.GetBombed(), score.GetPenaltyTime(), 3);
        float saved = PlayerPrefs.GetFloat("LBT_Score_000_010_0001_Time");
        Assert.Equal(score.GetTime(), saved, 3);
        Assert.Equal(score.GetBombed(), PlayerPrefs.GetInt("LBT_Score_000_010_0001_Bombed"));
        Assert.Contains("NEW RECORD!", result);
        Assert.Contains("UI_GameOverTimeTime: " + saved.ToString("##0.000") + "秒", result);
        // With no earlier record the best time shows dashes.
        Assert.Contains("UI_GameOverBestTimeTime: ーーー 秒", result);

        string menu = game.Run("1 Escape");
        Assert.Contains("クリア！", menu);
        Assert.Contains("TimeScoreText: " + saved.ToString("0.000"), menu);
        // Back on the menu, the cleared panel shows its time and level 3 appears; DownArrow then
        // moves the selection to level 2.
        Assert.Contains("LevelText: 3", menu);
        game.Run("1 DownArrow");
        Assert.Equal("2", Launch.Selected.transform.Find("LevelText").GetComponent<Text>().text);
    }

    [Fact]
    public void DuringPlayArrowsMoveXSlowsRRetriesAndEscQuitsWithTheCutIn()
    {
        var game = new Launch(Launch.NewPrefs());
        game.Run("1 G", "1 Return", "300");
        Transform player = GameObject.FindWithTag("Player").transform;
        float x = player.position.x;
        game.Run("30 LeftArrow");
        // Thirty frames of LeftArrow move 2.2 × 0.5 = 1.1 left; thirty of RightArrow with X held
        // move 0.8 × 0.5 = 0.4 back, leaving x − 0.7.
        Assert.Equal(x - 2.2f * 0.5f, player.position.x, 2);
        game.Run("30 RightArrow X");
        Assert.Equal(x - 2.2f * 0.5f + 0.8f * 0.5f, player.position.x, 2);
        game.Run("3 Z");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("PlayerBullet"));

        GameObject stage = GameObject.FindWithTag("Game");
        game.Run("1 R", "5");
        // Unity's == null is true for a destroyed object, so R removed the old stage; one Game,
        // one Player and a time under 0.2 s show a fresh one began.
        Assert.True(stage == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Game"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.True(Score.GetInstance().GetTime() < 0.2f);

        string quit = game.Run("1 Escape");
        Assert.Contains("UI_Menu", game.Screen);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Game"));
        // The cut-in text is not in the Escape frame's output; it shows within the next 20 frames,
        // and its x falls over the 20 after that.
        Assert.DoesNotContain("なかったことにする", quit);
        Transform cutIn = GameObject.Find("UI_CutInNakattaKotoNiSuruText").transform;
        Assert.Contains("UI_CutInNakattaKotoNiSuruText: なかったことにする", game.Run("20"));
        float first = cutIn.position.x;
        game.Run("20");
        Assert.True(cutIn.position.x < first);
        Assert.Contains("-- UI_CutIn", game.Run("30"));
    }

    [Fact]
    public void ResultScreenRetriesOpensTheScoreBoardAndGoesBackToTheMenu()
    {
        var game = new Launch(Launch.NewPrefs());
        game.Run("1 G", "1 Return", "400");
        Launch.Boss.hp = 1;
        string result = game.RunUntil("UI_GameOver", "300 Z");
        // No server runs in this test, so the result reports that the score could not be sent.
        Assert.Contains("スコアをサーバーに送信できませんでした", result);
        Assert.Contains("OpenURL http://127.0.0.1:", game.Run("1 S"));
        // R on the result screen restarts the stage: the result is gone and exactly one Game
        // object exists.
        game.Run("1 R", "5");
        Assert.DoesNotContain("UI_GameOver", game.Screen);
        Assert.Single(GameObject.FindGameObjectsWithTag("Game"));
        game.Run("400");
        Launch.Boss.hp = 1;
        game.RunUntil("UI_GameOver", "300 Z");
        game.Run("1 Escape");
        Assert.Contains("UI_Menu", game.Screen);
        Assert.DoesNotContain("UI_GameOver", game.Screen);
    }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)]
    [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)] [InlineData(16)]
    public void EverySlotPlaysThroughItsPhasesToAClear(int slot)
    {
        var game = new Launch(Launch.NewPrefs());
        Launch.StartSlot(game, slot);
        // The slot becomes the four-digit key part, e.g. slot 7 reads LBT_Score_000_010_0007_Time;
        // a time above 0 shows that slot was cleared and saved.
        game.RunUntil("UI_GameOver", "300 Z", 60);
        Assert.True(PlayerPrefs.GetFloat("LBT_Score_000_010_" + slot.ToString("0000") + "_Time") > 0);
    }
}
