using System;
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
        Assert.Contains("UI_TitleOshiraseOshiraseText: 　本日のお知らせ | 　二行目", shown);
        Assert.True(Launch.Get<ServerConnect>("ServerConnect").IsConectServer());
    }

    [Fact]
    public void LogLinesGoToTheServerAndTheDaysFile()
    {
        using Server server = StartServer("notice", out string store);
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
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
}
