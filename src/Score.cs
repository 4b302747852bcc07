/*
 * Keeps the current run's time and bomb counts and the saved best records, reading and writing
 * them through PlayerPrefs. Update grows the run's time each frame while the timer is on, and
 * AddTime adds penalties and bomb counts on top. Records live in three stores: a 4×4 table keyed
 * by enemy and difficulty, fifteen legacy per-menu floats, and a per-game array indexed by the
 * UI's game number. FindObject must run first, because Load logs through Manager and Initialize
 * and the per-game lookups read the UI component. Load then fills the stores, Initialize resets a
 * run, and LocalSave compares the run with the records and persists it.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

// ローカルスコアを管理する構造体
struct LocaHighlScore{
    /// <summary>
    /// A record in the enemy-by-difficulty table. SetScoreToHiscore fills Bombd from the bomberd
    /// counter.
    /// </summary>
    public float Time;
    public int Bombd;
    public string Date;
    public string Name;
    public LocaHighlScore(float time, int bombd, string date, string name){
        this.Time = time;
        this.Bombd = bombd;
        this.Date = date;
        this.Name = name;
    }
};
// ローカルスコアを管理する構造体
struct LocaHighlScore2{
    /// <summary>
    /// A record in the per-game array. LocalSave fills Bombed from the bombed counter.
    /// </summary>
    public float Time;
    public int Bombed;
    public string Date;
    public string Name;
    public LocaHighlScore2(float time, int bombed, string date, string name){
        this.Time = time;
        this.Bombed = bombed;
        this.Date = date;
        this.Name = name;
    }
};
/// <summary>
/// A Time of 0 in any record is treated as "no record yet" by IsUpdateHiscore, LocalSave and
/// isClearedStageOne. This works because PlayerPrefs.GetFloat returns 0 for a missing key.
/// </summary>
public class Score : MonoBehaviour
{
    /// <summary>
    /// Filled by Load from PlayerPrefs or by SetPlayerName, and written into every record that is
    /// saved.
    /// </summary>
    string playerName;
    // 現在のスコアを管理する変数
    float time;
    /// <summary>
    /// The running sum of every AddTime amount since Initialize, so it is already included in time.
    /// </summary>
    float penaltyTime;
    /// <summary>
    /// Set by Initialize from the per-game record and by SetBestTime from the enemy and difficulty
    /// table, and returned by GetUpperScoreBestTime.
    /// </summary>
    float bestTime;
    int enemyHP;
    /// <summary>
    /// bomberd and bombed always move together in AddTime and are reset together in Initialize.
    /// LocalSave writes bomberd under the menuSelected keys and bombed under the per-game keys.
    /// </summary>
    int bomberd;
    int bombed;

    /// <summary>
    /// Read in Load from the bestTimeVer001_ keys and compared in SetUpperScoreBestTimeToBestTime.
    /// This class reads them but never saves them to PlayerPrefs.
    /// </summary>
    float bestTime11, bestTime12, bestTime13;
    float bestTime21, bestTime22, bestTime23;
    float bestTime31, bestTime32, bestTime33;
    float bestTime41, bestTime42, bestTime43;
    float bestTime51, bestTime52, bestTime53;

    /// <summary>
    /// Created as [4,4] in Load, and only indices 1 to 3 in each dimension are filled. Index 0
    /// keeps the struct default: Time 0 and null strings.
    /// </summary>
    LocaHighlScore[,] localHighScores;
    /// <summary>
    /// Sized by Const.CO.MAX_GAME_NO and indexed by UIComponent.GetGameNameToInt(), so that value
    /// must stay within 0 to MAX_GAME_NO-1.
    /// </summary>
    LocaHighlScore2[] localHighScores2 = new LocaHighlScore2[Const.CO.MAX_GAME_NO];
    /// <summary>
    /// Because the struct is copied by value, this keeps the record as it was at Initialize even
    /// after LocalSave overwrites the array slot.
    /// </summary>
    LocaHighlScore2 lastHightScore;
    /// <summary>
    /// While true, Update adds frame time; StartTimer and StopTimer toggle it.
    /// </summary>
    bool timeCountDownFlag;

    /// <summary>
    /// A prefix put in front of the lines sent to Manager.OutputLog2.
    /// </summary>
    String gamenName = "[スコア管理]";

    //-----------------------------------------------------------------
    //パブリックフィールド
    //-----------------------------------------------------------------
    public bool IsHiScore { get; private set; }// ハイスコアなら1トゥル、通常0フォルス

    GameObject manager;
    Manager ma;
    GameObject UIgameobject;
    UI UIComponent;
    GameObject UI_UpperScore;
    UI_UpperScore UI_UpperScoreComponent;
    ServerScore serverScoreComponent;

    // シングルトンのため、staticなフィールドを定義
    static Score _Score;

    /// <summary>
    /// If more than one Score wakes, the last one to run Awake becomes the instance.
    /// </summary>
    void Awake(){
        // staticなフィールドに自身を格納
        _Score = this;
    }
    /// <summary>
    /// Returns null until some Score has run Awake.
    /// </summary>
    public static Score GetInstance(){
        // staticなフィールドに自身を返す
        return _Score;
    }
    /// <summary>
    /// Adds each frame's deltaTime, so 60 frames of about 0.0167 s add roughly 1 s. AddTime can add
    /// more on top of that.
    /// </summary>
    void Update()
    {
        if (timeCountDownFlag){
            time += UnityEngine.Time.deltaTime;
        }
    }
    /// <summary>
    /// Reads UIComponent and localHighScores2, so FindObject and Load must have run first.
    /// Otherwise UIComponent is null and the call throws.
    /// </summary>
    public void Initialize()
    {
        StopTimer();  // ここはボムされた時の処理を削除するとつかわなくなる
        time = 0;     // 画面上の現在時刻 Even.ReSatrtButton
        bomberd = 0;  // 爆弾した回数 Score.AddTime()あたり Even.ReSatrtButton
        bombed = 0;   // 爆弾された回数 Score.AddTime()あたり Even.ReSatrtButton
        penaltyTime = 0;  // ペナルティ（爆弾）加算時間 Score.AddTime()あたり Even.ReSatrtButton
        // A value of 0 here means this game has no saved record yet.
        bestTime =  localHighScores2[UIComponent.GetGameNameToInt()].Time;
        // This snapshot is what GetLastHightScoreTime and the logs report as the previous score,
        // even after a new record is saved.
        lastHightScore = localHighScores2[UIComponent.GetGameNameToInt()];
        IsHiScore = false;

        Debug.Log("[Score.Initialize()]コンソールの次行はイニシャライズ後のScoreの全データ ゲーム初回は全部空");
        Debug.Log(GetAllScoreData());
    }
    /// <summary>
    /// Returns the record time from the last Initialize. After LocalSave stores a new best, this
    /// differs from GetBestTime, which reads the live array.
    /// </summary>
    public float GetLastHightScoreTime(){
        return lastHightScore.Time;
    }
    /// <summary>
    /// GameObject.Find returns null when no active object has that name, and the following
    /// GetComponent call then throws. ServerScore must sit on this same GameObject, and its own
    /// FindObject is called from here.
    /// </summary>
    public void FindObject(){
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        UIgameobject = GameObject.Find ("UI");
        UIComponent = UIgameobject.GetComponent<UI>();
        UI_UpperScore = GameObject.Find("UI_UpperScore");
        UI_UpperScoreComponent = UI_UpperScore.GetComponent<UI_UpperScore>();
        serverScoreComponent = GetComponent<ServerScore>();
        serverScoreComponent.FindObject();
    }
    public void StartTimer()
    {
        timeCountDownFlag = true;
    }

    public void StopTimer()
    {
        timeCountDownFlag = false;
    }

    /// <summary>
    /// A positive amount counts one bomb no matter its size. For example, AddTime(10) at time 12.5
    /// gives time 22.5, raises penaltyTime by 10 and raises both counters by 1. Zero or negative
    /// amounts change time and penaltyTime only.
    /// </summary>
    public void AddTime(float addTime)
    {
        if (addTime > 0){
            bomberd++;
            bombed++;
        }
        penaltyTime += addTime;
        time += addTime;
    }
    // ローカルスコアってよばれてるけど実際はハイスコア
    public float GetLocalScoreTime(int enemyNo, int difficultyNo){
        // Valid indices are 0 to 3, but only 1 to 3 are loaded, so index 0 returns Time 0, and the
        // string getters below return null there.
        return localHighScores[enemyNo, difficultyNo].Time;
    }
    
    public int GetLocalScoreBombd(int enemyNo, int difficultyNo){
        return localHighScores[enemyNo, difficultyNo].Bombd;
    }
    
    public string GetLocalScoreDate(int enemyNo, int difficultyNo){
        return localHighScores[enemyNo, difficultyNo].Date;
    }

    public string GetLocalScoreName(int enemyNo, int difficultyNo){
        return localHighScores[enemyNo, difficultyNo].Name;
    }
    // UI_UpperScore.Start()
    public float GetThisGameLocalScoreTime()
    {
        // Returns the same value as GetBestTime.
        return localHighScores2[UIComponent.GetGameNameToInt()].Time;
    }

    public float GetTime()
    {
        return time;
    }

    public int GetBomberd()
    {
        return bomberd;
    }

    public int GetBombed()
    {
        return bombed;
    }

    public float GetPenaltyTime()
    {
        return penaltyTime;
    }

    public float GetUpperScoreBestTime()
    {
        return bestTime;
    }

    /// <summary>
    /// bestTime always ends as the table time for the UI's selected enemy and difficulty, because
    /// the final assignment runs after the MENU_SELECTED chain whatever that chain chose. A
    /// MENU_SELECTED value not listed skips the chain.
    /// </summary>
    public void SetBestTime(int MENU_SELECTED){
        int enemySelected = UIComponent.GetEmemySelected();
        int DifficlutySelectrd =UIComponent.GetDifficltySelectrd();
        if (MENU_SELECTED == 11){
            bestTime = bestTime11;
        }else if (MENU_SELECTED == 12){
            bestTime = bestTime12;
        }else if (MENU_SELECTED == 13){
            bestTime = bestTime13;
        }else if (MENU_SELECTED == 21){
            bestTime = bestTime21;
        }else if (MENU_SELECTED == 22){
            bestTime = bestTime22;
        }else if (MENU_SELECTED == 23){
            bestTime = bestTime23;
        }else if (MENU_SELECTED == 31){
            bestTime = bestTime31;
        }else if (MENU_SELECTED == 32){
            bestTime = bestTime32;
        }else if (MENU_SELECTED == 33){
            bestTime = bestTime33;
        }else if (MENU_SELECTED == 41){
            bestTime = bestTime41;
        }else if (MENU_SELECTED == 42){
            bestTime = bestTime42;
        }else if (MENU_SELECTED == 43){
            bestTime = bestTime43;
        }else if (MENU_SELECTED == 51){
            bestTime = bestTime51;
        }else if (MENU_SELECTED == 52){
            bestTime = bestTime52;
        }else if (MENU_SELECTED == 53){
            bestTime = bestTime53;
        }
        bestTime = localHighScores[enemySelected, DifficlutySelectrd].Time;
    }

    /// <summary>
    /// Reads the live array, so after LocalSave saves a new record this returns the new time at
    /// once.
    /// </summary>
    public float GetBestTime()
    {
        return localHighScores2[UIComponent.GetGameNameToInt()].Time;
    }

    public string GetPlayerName()
    {
        return playerName;
    }

    public void SetPlayerName(String name)
    {
        playerName = name;
    }
 
    //プレイヤー名も読み込む
    public void Load()
    {
        // Sized 4×4 so that enemy and difficulty numbers 1 to 3 can index it directly without
        // subtracting 1.
        localHighScores = new LocaHighlScore[4, 4];
        string playerPrefs = "bestTimeVer02-001_";
        string debugText = gamenName + "\n";

        // enemy1、11、21、31、41
        for (int enemyNo = 1; enemyNo <= 3; enemyNo++){
            debugText += "enemyNo=" + enemyNo;


            // enemy1-1、11、21、31、41
            for (int difficultyNo = 1; difficultyNo <= 3; difficultyNo++){
                // For enemyNo 2 and difficultyNo 3 the key is "bestTimeVer02-001_23_Time". A
                // missing key yields 0, or an empty string for the string fields.
                localHighScores[enemyNo, difficultyNo].Time = PlayerPrefs.GetFloat(playerPrefs + enemyNo.ToString() + difficultyNo.ToString() + "_Time" );
                localHighScores[enemyNo, difficultyNo].Bombd = PlayerPrefs.GetInt(playerPrefs  + enemyNo.ToString() + difficultyNo.ToString() + "_Bombd" );
                localHighScores[enemyNo, difficultyNo].Date = PlayerPrefs.GetString(playerPrefs  + enemyNo.ToString() + difficultyNo.ToString() + "_Date" );
                localHighScores[enemyNo, difficultyNo].Name = PlayerPrefs.GetString(playerPrefs  + enemyNo.ToString() + difficultyNo.ToString() + "_Name" );

                debugText += " {difficultyNo =" + difficultyNo;
                debugText += " _Time=" + localHighScores[enemyNo, difficultyNo].Time.ToString("##0.000");
                debugText += " _Bombd=" + localHighScores[enemyNo, difficultyNo].Bombd.ToString("0");
                debugText += " _Date=" + localHighScores[enemyNo, difficultyNo].Date;
                debugText += " _Name=<" + localHighScores[enemyNo, difficultyNo].Name + ">}";
            }

            debugText += "\n";
        }



        // 選択作品、難易度別に記録を保持する
        // -VersionNo は難易度が異なっていた場合ソート順がおかしくなるため、過去のデータが存在していたが削除
        // バージョンが変わると過去のデータ使用できない、選択作品、難易度が足りない。
        bestTime11 = PlayerPrefs.GetFloat("bestTimeVer001_11");
        // The digits in these keys are the same MENU_SELECTED values that SetBestTime and
        // SetUpperScoreBestTimeToBestTime test.
        bestTime12 = PlayerPrefs.GetFloat("bestTimeVer001_12");
        bestTime13 = PlayerPrefs.GetFloat("bestTimeVer001_13");
        bestTime21 = PlayerPrefs.GetFloat("bestTimeVer001_21");
        bestTime22 = PlayerPrefs.GetFloat("bestTimeVer001_22");
        bestTime23 = PlayerPrefs.GetFloat("bestTimeVer001_23");
        bestTime31 = PlayerPrefs.GetFloat("bestTimeVer001_31");
        bestTime32 = PlayerPrefs.GetFloat("bestTimeVer001_32");
        bestTime33 = PlayerPrefs.GetFloat("bestTimeVer001_33");
        bestTime41 = PlayerPrefs.GetFloat("bestTimeVer001_41");
        bestTime42 = PlayerPrefs.GetFloat("bestTimeVer001_42");
        bestTime43 = PlayerPrefs.GetFloat("bestTimeVer001_43");
        bestTime51 = PlayerPrefs.GetFloat("bestTimeVer001_51");
        bestTime52 = PlayerPrefs.GetFloat("bestTimeVer001_52");
        bestTime53 = PlayerPrefs.GetFloat("bestTimeVer001_53");

        // プレイヤー名
        playerName = PlayerPrefs.GetString(Const.CO.GetPlayerPrefsPlayerNameVersion());

        // debugText collects the loaded values together with the player name.
        debugText += "\n nowPlayerName=<" + playerName + ">";

        // The per-game keys use a version prefix from Const.CO, unlike the fixed prefixes above.
        playerPrefs = Const.CO.GetPlayerPrefsVersion() + "_";

        for (int i = 0; i < Const.CO.MAX_GAME_NO; i ++){
            // i is padded to four digits, so game 7 reads prefix + "_0007_Time". LocalSave builds
            // its key from UI.GetInstance().GameNo, so the two match only when GameNo's text has
            // this same four-digit form.
            localHighScores2[i].Time = PlayerPrefs.GetFloat(playerPrefs + i.ToString("0000") + "_Time");
            localHighScores2[i].Bombed = PlayerPrefs.GetInt(playerPrefs + i.ToString("0000") + "_Bombed");
            localHighScores2[i].Date = PlayerPrefs.GetString(playerPrefs + i.ToString("0000") + "_Date");
            localHighScores2[i].Name = PlayerPrefs.GetString(playerPrefs + i.ToString("0000") + "_Name");
        }

        Debug.Log("[Score.Load()]コンソールの次行はロード後のScoreの全データの改行付き。テキストログには改行付きも吐く");
        Debug.Log("コンソールのみ" + GetAllScoreData());
        // Needs ma, which only FindObject sets.
        ma.OutputLog2(1,gamenName + GetAllScoreDataOneLine());

        // HasKey decides between the stored slider value and the default from Const.CO, so a
        // stored 0 is kept as it is. AudioManager.GetInstance() must already return an instance.
        if (PlayerPrefs.HasKey(Const.CO.GetPlayerPrefsBgmVolumeVersion())){
            AudioManager.GetInstance().UserSetBgmSlider = PlayerPrefs.GetInt(Const.CO.GetPlayerPrefsBgmVolumeVersion());
        }else{
            AudioManager.GetInstance().UserSetBgmSlider = Const.CO.AUDIO_INITIAL_BGM_VOLUME;
        }
        if (PlayerPrefs.HasKey(Const.CO.GetPlayerPrefsSeVolumeVersion())){
            AudioManager.GetInstance().UserSetSeSlider = PlayerPrefs.GetInt(Const.CO.GetPlayerPrefsSeVolumeVersion());
        }else{
            AudioManager.GetInstance().UserSetSeSlider = Const.CO.AUDIO_INITIAL_SE_VOLUME;
        }
    }

    /// <summary>
    /// Formats a record as time with three decimals, then bombs, date and name, joined by pipes.
    /// For example, Time 12.3456 with Bombed 2 gives "12.346|2|date|name", and an empty slot gives
    /// "0.000|0||" after Load.
    /// </summary>
    string LocaHighlScore2ToString(LocaHighlScore2 locaHighlScore2){
        return locaHighlScore2.Time.ToString("0.000") + "|" + locaHighlScore2.Bombed.ToString() + "|" + locaHighlScore2.Date + "|" + locaHighlScore2.Name;
    }

    /// <summary>
    /// The current run's date is taken from the clock at call time, not from a stored value. Every
    /// element of localHighScores2 adds one line.
    /// </summary>
    public string GetAllScoreData(){
        string ret = "現在スコア：" + time + "," + bombed + "," + MakeNowDateText() + "," + playerName + System.Environment.NewLine;
        ret += "前回スコア：" + LocaHighlScore2ToString(lastHightScore) + System.Environment.NewLine;
        ret += "ハイスコア更新フラグ：" +  IsHiScore.ToString();
        for (int i =0; i < localHighScores2.Length; i++){
            ret += System.Environment.NewLine;
            ret += "localHighScores2[" + i + "]=";
            ret += LocaHighlScore2ToString(localHighScores2[i]);
        }
        return ret;
    }

    /// <summary>
    /// Holds the same content as GetAllScoreData, but joined with pipes so it fits on one log line
    /// for OutputLog2.
    /// </summary>
    public string GetAllScoreDataOneLine(){
        string ret = "現在スコア：" +  time + "|" + bombed + "|" + MakeNowDateText() + "|" + playerName + "|";
        ret += "前回スコア：" + LocaHighlScore2ToString(lastHightScore) + "|";
        ret += "ハイスコア更新フラグ：" + IsHiScore.ToString();

        for (int i =0; i < localHighScores2.Length; i ++){
            ret += "|";
            ret += "ハイスコア[" + i + "]=";
            ret += LocaHighlScore2ToString(localHighScores2[i]);
        }
        return ret;
    }
    // UI_LowerScore.Start()クリアされている難易度の背景などの描画で使ってる
    public float GetLocalHightScore2Time(int i){
        // Indexes by game number directly, so i must be within 0 to MAX_GAME_NO-1.
        return localHighScores2[i].Time;
    }
    public int GetLocalHightScore2Bombed(int i){
        return localHighScores2[i].Bombed;
    }
    public string GetLocalHightScore2Date(int i){
        return localHighScores2[i].Date;
    }
    public string GetLocalHightScore2Name(int i){
        return localHighScores2[i].Name;
    }

    //　隠しコマンド↑↑↓↓←→で使用
    public bool isClearedStageOne(){
        // Game 1 counts as cleared once its saved time is anything other than 0.
        if (localHighScores2[1].Time == 0){
            return false;
        }
        return true;
    }
    // UI_UpperScore.Start()
    public bool IsUpdateHiscore()
    {
        // Compares against the enemy and difficulty table, not the per-game array that LocalSave
        // uses. For example, time 40.2 against 38.0 returns false, and against an empty 0 returns
        // true. Only the log is written.
        float bestScore = localHighScores[UIComponent.GetEmemySelected(), UIComponent.GetDifficltySelectrd()].Time;
        ma.OutputLog2(1,
            gamenName + "playerName=" + playerName + " enemy=" + UIComponent.GetEmemySelected().ToString("0") + UIComponent.GetDifficltySelectrd().ToString("0") + "スコア更新確認 今回のタイム=" + this.time  + " 今までのベストタイム=" + bestScore);
        if (this.time < bestScore || bestScore == 0){
            return true;
        }
        return false;
    }
    // UI_UpperScore.Start()
    public void SetScoreToHiscore(){
        // Updates the table in memory only; nothing here writes PlayerPrefs, so the value lasts
        // until the next Load.
        int EmemySelected = UIComponent.GetEmemySelected();
        int DifficlutySelectrd = UIComponent.GetDifficltySelectrd();

        localHighScores[EmemySelected, DifficlutySelectrd].Time  = GetTime();
        localHighScores[EmemySelected, DifficlutySelectrd].Bombd  = GetBomberd();
        localHighScores[EmemySelected, DifficlutySelectrd].Date = MakeNowDateText();
        localHighScores[EmemySelected, DifficlutySelectrd].Name = playerName;
    }

    /// <summary>
    /// Replaces only on a strictly lower time; a tie returns false. A legacy value of 0 from a
    /// missing key is replaced only if time is below 0. An unlisted MENU_SELECTED value returns
    /// false.
    /// </summary>
    public bool SetUpperScoreBestTimeToBestTime(int MENU_SELECTED){
        if (MENU_SELECTED == 11){
            if(time < bestTime11){
                bestTime11 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 12){
            if(time < bestTime12){
                bestTime12 = time;
                    return true;
            }
            return false;
        }
        if (MENU_SELECTED == 13){
            if(time < bestTime13){
                bestTime13 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 21){
            if(time < bestTime21){
                bestTime21 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 22){
            if(time < bestTime22){
                bestTime22 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 23){
            if(time < bestTime23){
                bestTime23 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 31){
            if(time < bestTime31){
                bestTime31 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 32){
            if(time < bestTime32){
                bestTime32 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 33){
            if(time < bestTime33){
                bestTime33 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 41){
            if(time < bestTime41){
                bestTime41 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 42){
            if(time < bestTime42){
                bestTime42 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 43){
            if(time < bestTime43){
                bestTime43 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 51){
            if(time < bestTime51){
                bestTime51 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 52){
            if(time < bestTime52){
                bestTime52 = time;
                return true;
            }
            return false;
        }
        if (MENU_SELECTED == 53){
            if(time < bestTime53){
                bestTime53 = time;
                return true;
            }
            return false;
        }
        return false;
    }
    //ハイスコアロード
    String MakeHighScorePlayerPrefsKeyText_Time(){
        // With menuSelected 23 this gives "bestTimeVer02-001_23_Time", the same key Load reads for
        // enemyNo 2 and difficultyNo 3, provided menuSelected's text is those two digits.
        return "bestTimeVer02-001_" + UIComponent.menuSelected.ToString() + "_Time";
    }
    String MakeHighScorePlayerPrefsKeyText_Bombd(){
        return "bestTimeVer02-001_" + UIComponent.menuSelected.ToString() + "_Bombd";
    }
    String MakeHighScorePlayerPrefsKeyText_Date(){
        return "bestTimeVer02-001_" + UIComponent.menuSelected.ToString() + "_Date";
    }
    String MakeHighScorePlayerPrefsKeyText_Name(){
        return "bestTimeVer02-001_" + UIComponent.menuSelected.ToString() + "_Name";
    }

    /// <summary>
    /// The run is written under the menuSelected keys only when they are empty (0) or hold a slower
    /// time. The per-game record is written only when its slot is empty (0) or the new time is
    /// strictly lower. IsHiScore is set only here and cleared in Initialize.
    /// </summary>
    public void LocalSave()
    {
        // One timestamp is shared by both writes below, so the two records carry the same date.
        string nowDateText = MakeNowDateText();
        // A missing key reads as 0, which the check below treats as empty and overwrites.
        float storedTime = PlayerPrefs.GetFloat(MakeHighScorePlayerPrefsKeyText_Time());
        // For example, a stored 30.0 with time 28.5 is overwritten, while a stored 30.0 with time
        // 30.0 is kept.
        if (storedTime == 0 || time < storedTime)
        {
            PlayerPrefs.SetFloat( MakeHighScorePlayerPrefsKeyText_Time(), time);
            PlayerPrefs.SetInt(MakeHighScorePlayerPrefsKeyText_Bombd(), bomberd );
            PlayerPrefs.SetString(MakeHighScorePlayerPrefsKeyText_Date(), nowDateText);
            PlayerPrefs.SetString(MakeHighScorePlayerPrefsKeyText_Name(), playerName);

            // PlayerPrefsをファイルに保存
            PlayerPrefs.Save();
        }

        // ローカルスコア比較処理
        if (localHighScores2[UIComponent.GetGameNameToInt()].Time != 0 && localHighScores2[UIComponent.GetGameNameToInt()].Time <= time){
            // ローカルスコア何もせず終了処理
            Debug.Log("コンソールのみに出力[Score.LocalSave ハイスコア更新判定] ->ハイスコア更新しない");
            // Reaching here means the per-game slot holds a nonzero time that is at or below this
            // run, so a tie keeps the old record. The menuSelected keys above may already have
            // been written.
            Debug.Log("[Score.LocalSave()]コンソールの次行はハイスコア更新しない時のScoreの全データ");
            Debug.Log( GetAllScoreData() );
            return;
        }
        Debug.Log("コンソールのみに出力[Score.LocalSave ハイスコア更新判定] ->ハイスコア更新する");
        // IsHiScore stays true until the next Initialize.
        IsHiScore = true;
        
        // The key is the Const.CO prefix, "_", then GameNo's text; Load must produce the same text
        // for the record to be read back.
        string playerPrefs = Const.CO.GetPlayerPrefsVersion() + "_" + UI.GetInstance().GameNo;

        PlayerPrefs.SetFloat(playerPrefs + "_Time", time);
        PlayerPrefs.SetInt(playerPrefs + "_Bombed", bombed );
        PlayerPrefs.SetString(playerPrefs + "_Date", nowDateText);
        PlayerPrefs.SetString(playerPrefs + "_Name", playerName);

        // PlayerPrefsをファイルに保存
        PlayerPrefs.Save();
        // Updating the array keeps GetBestTime and the getters in step with what was just saved,
        // without calling Load again.
        localHighScores2[UIComponent.GetGameNameToInt()].Time = time;
        localHighScores2[UIComponent.GetGameNameToInt()].Bombed = bombed;
        localHighScores2[UIComponent.GetGameNameToInt()].Date = nowDateText;
        localHighScores2[UIComponent.GetGameNameToInt()].Name = playerName;

        Debug.Log("[Score.LocalSave()]コンソールの次行はローカルセーブ後のScoreの全データ");
        ma.OutputLog2(1,gamenName + GetAllScoreDataOneLine());
    }

    private string GetNowScoreToString()
    {
        // Uses the same pipe format as LocaHighlScore2ToString, with the current run's values and
        // the current date.
        string result = time.ToString("0.000") + "|";
        result += bombed.ToString() + "|";
        result += MakeNowDateText() + "|";
        result += playerName;

        return result;
    }

    string MakeNowDateText()
    {
        // Uses local time. In a .NET custom format, "/" and ":" are replaced by the current
        // culture's separators, so the text can vary by system locale.
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }

    // オプション
    public void PlayerNameSetAndLocalSave(string playerName)
    {
        // Writes only to PlayerPrefs. It updates neither the playerName field, which Load or
        // SetPlayerName sets, nor calls PlayerPrefs.Save.
        PlayerPrefs.SetString(Const.CO.GetPlayerPrefsPlayerNameVersion(), playerName);
    }

    // オプション 効果音とBGM
    public void LocalSaveBgmVolume(){
        // Stores the current slider value under the same key Load reads back; PlayerPrefs.Save is
        // not called here.
        int bgmVolume = AudioManager.GetInstance().UserSetBgmSlider;
        PlayerPrefs.SetInt(Const.CO.GetPlayerPrefsBgmVolumeVersion() ,bgmVolume );
    }
    /// <summary>
    /// Stores the effect-volume slider under the key Load reads back; PlayerPrefs.Save is not
    /// called here either.
    /// </summary>
    public void LocalSaveSeVolume(){
        int seVolume = AudioManager.GetInstance().UserSetSeSlider;
        PlayerPrefs.SetInt(Const.CO.GetPlayerPrefsSeVolumeVersion(),seVolume );
    }

    // デバッグ専用関数 保存しているデータを全削除する
    public void DelereAll(){
        // DeleteAll removes every PlayerPrefs key, including the player name and volumes, not only
        // scores. Values already loaded into memory stay until the next Load.
        ma.OutputLog2(1,gamenName + "ローカススコア全削除");
        PlayerPrefs.DeleteAll();
    }
}
