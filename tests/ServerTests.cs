using System;
using System.Collections;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The game against the server stand-in, started here on a free loopback port.</summary>
public class ServerTests
{
    static Server StartServer(string notice, out string store)
    {
        // A GUID in the name keeps each test's store apart, so any line found there can only come
        // from that test's server.
        store = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N") + ".jsonl");
        var server = new Server(Server.FreePort(), notice, store);
        server.Start();
        return server;
    }

    [Fact]
    public void TitleShowsTheServersNoticeAndConnects()
    {
        using Server server = StartServer("　本日のお知らせ\r\n　二行目", out _);
        var game = new Launch(Launch.NewPrefs(), server.BaseUrl);
        string shown = game.Run("5");
        // The full-width spaces survive, and the CRLF between the two notice lines is shown as " |
        // ".
        Assert.Contains("UI_TitleOshiraseOshiraseText: 　本日のお知らせ | 　二行目", shown);
        Assert.True(Launch.Get<ServerConnect>("ServerConnect").IsConectServer());
    }

    [Fact]
    public void ANewRecordIsPostedAndTheResultSaysSo()
    {
        using Server server = StartServer("notice", out string store);
        var game = new Launch(Launch.NewPrefs(), server.BaseUrl);
        // Saves Alice as the name, picks and starts stage 1 and lets 400 frames pass; dropping the
        // boss to 1 hp afterwards lets held Z end the stage quickly.
        game.Run("5", "1 N", "TYPE Alice", "1 Return", "1 G", "1 Return", "400");
        Launch.Boss.hp = 1;
        string result = game.RunUntil("UI_GameOver", "300 Z");
        Assert.Contains("スコアをサーバーに送信しました", result);
        string stored = File.ReadAllText(store);
        Assert.Contains("\"kind\":\"score\"", stored);
        Assert.Contains("\"player_name\":\"Alice\"", stored);
        Assert.Contains("\"enemy_id\":\"1\"", stored);
        // The posted time is the score's time with three decimals, e.g. 41.2346 s is sent as
        // "41.235".
        Assert.Contains("\"score_time\":\"" + Score.GetInstance().GetTime().ToString("######0.000") + "\"", stored);
        foreach (string field in new[] { "client_version", "difficulty_id", "score_bomberd", "play_date" }) Assert.Contains("\"" + field + "\"", stored);

        // A slower clear is no new record: nothing more is posted and the result says nothing of it.
        game.Run("1 R", "400");
        Launch.Boss.hp = 1;
        // The 3000 extra frames make this clear slower than the first, so it is not a record.
        game.Run("3000");
        string again = game.RunUntil("UI_GameOver", "300 Z");
        Assert.DoesNotContain("スコアをサーバーに送信", again);
        // Exactly one score line in the store shows the second clear posted nothing.
        Assert.Single(File.ReadAllLines(store), l => l.Contains("\"kind\":\"score\""));
    }

    [Fact]
    public void ACallerWaitingOnTheScorePostReadsItsResult()
    {
        using Server server = StartServer("notice", out _);
        var game = new Launch(Launch.NewPrefs(), server.BaseUrl);
        game.Run("5");
        // Stage number, a fresh score and 80 s of time are set by hand and saved locally, so
        // Access has a record to post without playing a stage.
        UI.GetInstance().GameNo = "0001";
        Score.GetInstance().Initialize();
        Score.GetInstance().AddTime(80);
        Score.GetInstance().LocalSave();
        ServerScore post = Launch.Get<ServerScore>("ServerConnect");
        bool? sent = null;
        post.StartCoroutine(AccessThenRead(post, s => sent = s));
        // The coroutines advance only while frames run; if Access never finishes, sent stays null
        // and Assert.True fails.
        game.Run("60");
        Assert.True(sent);
    }

    static IEnumerator AccessThenRead(ServerScore post, Action<bool> read)
    {
        // Yielding the inner coroutine waits for Access to finish before IsSendSuccess is read.
        yield return post.StartCoroutine(post.Access());
        read(post.IsSendSuccess);
    }

    [Fact]
    public void LogLinesGoToTheServerAndTheDaysFile()
    {
        using Server server = StartServer("notice", out string store);
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        // The day's log file is written under the current directory, so it is pointed at a
        // temporary folder and put back in finally for later tests.
        Directory.SetCurrentDirectory(folder);
        try
        {
            var game = new Launch(Launch.NewPrefs(), server.BaseUrl, serverLog: true, localLog: true);
            game.Run("5", "1 N", "1 Escape");
            string stored = File.ReadAllText(store);
            Assert.Contains("\"kind\":\"log\"", stored);
            Assert.Contains("プレイヤー名を入力をキャンセル", stored);
            Assert.Contains("\"game_version\":\"0_010_20191230\"", stored);
            string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd_") + "0_010_20191230.log");
            Assert.Contains("[マネージャ]ゲーム起動", File.ReadAllText(file));
            Assert.Contains("プレイヤー名を入力をキャンセル", File.ReadAllText(file));
        }
        finally { Directory.SetCurrentDirectory(before); }
    }

    [Fact]
    public void ConsoleOutputFollowsItsFlag()
    {
        foreach (bool on in new[] { true, false })
        {
            // No server URL is given here; Logged returns what reached the console during the run,
            // and the cancel line must appear exactly when console is on.
            string captured = Launch.Logged(() => new Launch(Launch.NewPrefs(), console: on).Run("1 N", "1 Escape"));
            Assert.Equal(on, captured.Contains("[プレイヤー名入力]プレイヤー名を入力をキャンセル"));
        }
    }
}
