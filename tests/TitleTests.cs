/*
 * Drives the screens outside a stage, such as title, menu, name entry, options, exit, score board
 * and stage panels, from the start scene. It checks what each screen shows and what it saves.
 * Prefs live in the file Launch.NewPrefs returns: writing rows into it before a Launch seeds saved
 * values, and ending the session then launching again over the same file shows what persists.
 * Seeded rows are a type letter, key and value, tab-separated, read back here with GetFloat for f,
 * GetInt for i and GetString for s. Panels are found by walking tags and names in the scene.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens outside a stage, driven through the start's scene.</summary>
public class TitleTests
{
    [Fact]
    public void LaunchShowsVersionAndTheCouldNotConnectNotice()
    {
        var game = new Launch(Launch.NewPrefs());
        string shown = game.Run("5");
        Assert.Contains("UI_Title", game.Screen);
        Assert.Equal("Version0.010.20191230", Launch.Text("UI_TitleOshiraseVersion"));
        // With no server URL the title shows the could-not-connect notice and ServerConnect
        // reports no connection.
        Assert.Contains("サーバーに接続できませんでした", shown);
        Assert.False(Launch.Get<ServerConnect>("ServerConnect").IsConectServer());
        Assert.True(AudioManager.GetInstance().IsPlaySelect);
    }

    [Fact]
    public void TitleKeysOpenScreensAndLinks()
    {
        var game = new Launch(Launch.NewPrefs());
        game.Run("1 G");
        // G opens the menu, and the screen list then holds just the menu and its button canvases.
        Assert.Equal("UI_MenuButtonCanvases\nUI_Menu", game.Screen);
        game.Run("1 Escape", "1 N");
        Assert.Contains("UI_InputPlayerName", game.Screen);
        // Return after three DownArrows on the title opens the options screen, the same path the
        // slider test takes.
        game.Run("1 Escape", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 Return");
        Assert.Contains("UI_Option", game.Screen);
        game.Run("1 Escape");
        string links = game.Run("1 W", "1 T", "1 D", "1 O");
        Assert.Contains("OpenURL http://127.0.0.1:", links);
        // Each of W, T, D and O opens one link, so splitting on OpenURL gives exactly five pieces.
        Assert.Equal(4, links.Split("OpenURL").Length - 1);
        Assert.Contains("/web/manual", links);

        // Esc: the exit screen; Return on its focused cancel goes back, Return on exit quits.
        game.Run("1 Escape");
        Assert.Equal("UI_ExitGameCancel", Launch.Selected.name);
        game.Run("1 Return");
        Assert.Contains("UI_Title", game.Screen);
        game.Run("1 Escape", "1 LeftArrow");
        // LeftArrow moves focus from the cancel button to the exit button.
        Assert.Equal("UI_ExitGameButton", Launch.Selected.name);
        Assert.Contains("[quit]", game.Run("1 Return"));
        // Quitting writes [quit] to the output and ends the session.
        Assert.True(game.Session.Ended);
    }

    [Fact]
    public void NameEntrySavesOnReturnAndKeepsOnEscape()
    {
        string prefs = Launch.NewPrefs();
        var game = new Launch(prefs);
        // Twenty Backspaces clear whatever name the field starts with before Alice is typed.
        game.Run("1 N", "20 Backspace", "TYPE Alice", "1 Return");
        Assert.Contains("UI_Title", game.Screen);
        Assert.Equal("Alice", PlayerPrefs.GetString("LBT_PlayerName_000_010"));
        game.Run("1 N", "TYPE Bob", "1 Escape");
        Assert.Equal("Alice", PlayerPrefs.GetString("LBT_PlayerName_000_010"));
        // An emptied name on Return is stored as empty without harm.
        game.Run("1 N", "20 Backspace", "1 Return");
        Assert.Equal("", PlayerPrefs.GetString("LBT_PlayerName_000_010"));
        game.Run("1 N", "TYPE Carol", "1 Return");
        // Ending the session and launching again over the same prefs file shows the saved Carol is
        // read back into the field.
        game.Session.End();

        var again = new Launch(prefs);
        again.Run("1 N");
        Assert.Equal("Carol", Launch.Text("UI_InputPlayerName_InputFieldText"));
    }

    [Fact]
    public void OptionSlidersApplySaveAndAreKeptAcrossLaunches()
    {
        string prefs = Launch.NewPrefs();
        var game = new Launch(prefs);
        // After options open, the arrows set SE to 12 and BGM to 9, and the SE value is already in
        // prefs before the screen is left.
        game.Run("1 DownArrow", "1 DownArrow", "1 DownArrow", "1 Return", "1 UpArrow", "1 RightArrow", "1 RightArrow", "1 UpArrow", "1 LeftArrow");
        Assert.Equal(12, AudioManager.GetInstance().UserSetSeSlider);
        Assert.Equal(9, AudioManager.GetInstance().UserSetBgmSlider);
        Assert.Equal(0.45f, GameObject.Find("selectRoop").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.6f, GameObject.Find("explosion").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(12, PlayerPrefs.GetInt("LBT_SeVolume_000_010"));
        game.Run("1 Escape");
        Assert.Contains("UI_Title", game.Screen);
        game.Session.End();

        var again = new Launch(prefs);
        // BGM 9 is restored at launch, before options are opened.
        Assert.Equal(9, AudioManager.GetInstance().UserSetBgmSlider);
        again.Run("1 DownArrow", "1 DownArrow", "1 DownArrow", "1 Return");
        Assert.Equal(12f, Launch.Get<Slider>("UI_OptionSeSlider").value);
        // Return on the control focused when options open puts both back to 10: BGM in memory and
        // SE in prefs.
        again.Run("1 Return");
        Assert.Equal(10, AudioManager.GetInstance().UserSetBgmSlider);
        Assert.Equal(10, PlayerPrefs.GetInt("LBT_SeVolume_000_010"));
        // DownArrow then Return leaves options for the title.
        again.Run("1 DownArrow", "1 Return");
        Assert.Contains("UI_Title", again.Screen);
    }

    [Fact]
    public void StageSelectBackScoreBoardAndWipe()
    {
        string prefs = Launch.NewPrefs();
        File.WriteAllText(prefs, "f\tLBT_Score_000_010_0001_Time\t100\ns\tLBT_PlayerName_000_010\tAlice\n");
        var game = new Launch(prefs);
        string menu = game.Run("1 G");
        Assert.Equal("UI_MenuButton", Launch.Selected.name);
        Assert.Contains("LevelText: 3", menu);
        // With only stage 1 cleared, the menu shows panels up to level 3 and none for level 4.
        Assert.DoesNotContain("LevelText: 4", menu);
        Assert.True(GameObject.Find("UI_MenuButtonCanvasPrefab(Clone)").transform.Find("UI_MenuButtonPanel/UI_MenuButton").GetComponent<Button>().interactable);
        // Eight DownArrows and a RightArrow reach the score board button on the menu.
        string url = game.Run("1 DownArrow", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 DownArrow", "1 RightArrow", "1 Return");
        Assert.Equal("UI_MenuScoreBoard", Launch.Selected.name);
        Assert.Contains("OpenURL http://127.0.0.1:", url);
        // Ctrl+Alt+C wipes the saved stage-1 time.
        game.Run("1 C LeftControl LeftAlt");
        Assert.False(PlayerPrefs.HasKey("LBT_Score_000_010_0001_Time"));
        game.Run("1 Escape");
        Assert.Contains("UI_Title", game.Screen);
    }
}

/// <summary>
/// Checks the local records board built from seeded prefs.
/// </summary>
public class ScoreBoardTests
{
    [Fact]
    public void LocalRecordsListTheSavedStageAndDashes()
    {
        string prefs = Launch.NewPrefs();
        // Stage 1 is seeded with 95.5 s, 2 bombs and a name; stage 2 has nothing saved.
        File.WriteAllText(prefs, "f\tLBT_Score_000_010_0001_Time\t95.5\ni\tLBT_Score_000_010_0001_Bombed\t2\ns\tLBT_Score_000_010_0001_Name\tAlice\n");
        var game = new Launch(prefs);
        string shown = game.Run("1 S");
        Assert.Contains("UI_ScoreBoard", game.Screen);
        // Times show three decimals, so 95.5 appears as 95.500, and the unplayed stage 2 shows a
        // dash.
        Assert.Contains("Time: 95.500", shown);
        Assert.Contains("PlayerName: Alice", shown);
        Assert.Equal("-", GameObject.Find("UI_ScoreBoardGame02").transform.Find("Time").GetComponent<Text>().text);
        // A second S on the board opens the online board's link.
        Assert.Contains("OpenURL", game.Run("1 S"));
        game.Run("1 Escape");
        Assert.Contains("UI_Title", game.Screen);
        Assert.DoesNotContain("UI_ScoreBoard", game.Screen);
    }
}

public class MenuPanelTests
{
    /// <summary>
    /// Walks every object tagged as a balloon panel and returns the parent whose LevelText reads n,
    /// or null when no panel for that level exists.
    /// </summary>
    static Transform Panel(int n)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("UI_MenuBalloonPanel"))
            if (go.transform.parent.Find("UI_MenuButton/LevelText").GetComponent<Text>().text == n.ToString()) return go.transform.parent;
        return null;
    }
    /// <summary>
    /// Joins panel n's three star texts, e.g. "★☆☆"; a missing panel makes the lookup throw.
    /// </summary>
    static string Stars(int n) => string.Concat(new[] { 1, 2, 3 }.Select(i => Panel(n).Find("UI_MenuButton/Star" + i + "Text").GetComponent<Text>().text));

    [Fact]
    public void StarsRecordsDimmingAndHiddenPanelsFollowTheSavedTimes()
    {
        string prefs = Launch.NewPrefs();
        // Stage 1: 120 s without a hit; stage 2: 200 s with 3 hits; stage 3 never cleared.
        File.WriteAllText(prefs, "f\tLBT_Score_000_010_0001_Time\t120\nf\tLBT_Score_000_010_0002_Time\t200\ni\tLBT_Score_000_010_0002_Bombed\t3\n");
        var game = new Launch(prefs);
        game.Run("1 G");
        // These records give three stars, one star and none.
        Assert.Equal("★★★", Stars(1));
        Assert.Equal("★☆☆", Stars(2));
        Assert.Equal("☆☆☆", Stars(3));
        Assert.Equal("200.000秒", Panel(2).Find("BalloonPanel/TimeScoreText").GetComponent<Text>().text);
        Assert.Equal("3回", Panel(2).Find("BalloonPanel/BomberdScoreText").GetComponent<Text>().text);
        // Stage 3, the first uncleared one, is playable; stage 4 is shown but locked and dimmed,
        // and no panel exists for stage 5.
        Assert.True(Panel(3).Find("UI_MenuButton").GetComponent<Button>().interactable);
        Assert.False(Panel(4).Find("UI_MenuButton").GetComponent<Button>().interactable);
        Assert.Equal(0.19607843f, Panel(4).Find("UI_MenuButton").GetComponent<Image>().color.a, 5);
        Assert.Null(Panel(5));
    }
}
