/*
 * Compile-time constants shared across the game, plus static methods that build version strings.
 * All of those methods derive from GAME_VERSION_MAJOR, GAME_VERSION_MINOR and GAME_VERSION_DATE,
 * so editing those values changes several strings together: the displayed version, the log file
 * tag, the server strings and the PlayerPrefs keys. Most other members are integer codes for
 * inputs, directions, enemies, bullets, game states and game over choices, and in many of them
 * particular digits carry meaning. The rest are string keys for best time records and boss name
 * texts. Nothing here holds state: every field is const and every method only concatenates
 * constants.
 */
using UnityEngine;

namespace Const
{
    /// <summary>
    /// Static, so members are reached as CO.NAME without an instance. Because the fields are const,
    /// C# copies their values into each place that uses them, so code in another assembly has to be
    /// rebuilt to see a changed value.
    /// </summary>
    public static class CO
    {
        //--------------------------
        //ゲームの入力から乱数の種を固定する
        public const int RANDOM_SEED = -1;
        //--------------------------
        //--------------------------
        //ゲームのリリースビルド
        public const bool IsRelease = true;
        //--------------------------
        //ゲームのログレベルユーザー用 Unity起動用
        public const int LOG_LEVEL_FOR_USER = 1;
        //ゲームのログレベルテスター用 WindowsOS起動用
        public const int LOG_LEVEL_FOR_TESTER = 2;
        //ゲームのログレベルデベロッパー用 WindowsOSログ強化起動用
        public const int LOG_LEVEL_FOR_DEVELOPER = 3;
        //--------------------------
        //DO バージョン番号
        //画面上に表示　0.10.20191230
        public const string GAME_VERSION = "Ver02-001";
        /// <summary>
        /// The minor number is padded to three digits, so major 0, minor 10 and date 20191230 give
        /// "0.010.20191230".
        /// </summary>
        public static string GetDisplayVersion()
        {
            return GAME_VERSION_MAJOR.ToString() + "." + GAME_VERSION_MINOR.ToString("000") + "." + GAME_VERSION_DATE;
        }
        /// <summary>
        /// With the current values this key is "LBT_Score_000_010". Both major and minor are part
        /// of the key, so raising either one makes the game read and write under a new key, and
        /// scores stored under the old key are no longer reached through this method.
        /// </summary>
        public static string GetPlayerPrefsVersion()
        {
            return "LBT_Score_" + GAME_VERSION_MAJOR.ToString("000") + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        /// <summary>
        /// Same pattern as the score key, giving "LBT_PlayerName_000_010", so the saved name is
        /// also tied to the major and minor version.
        /// </summary>
        public static string GetPlayerPrefsPlayerNameVersion()
        {
            return "LBT_PlayerName_" + GAME_VERSION_MAJOR.ToString("000") + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        /// <summary>
        /// Gives "LBT_BgmVolume_000_010"; BGM and SE volume are kept under separate keys, and both
        /// change with the version.
        /// </summary>
        public static string GetPlayerPrefsBgmVolumeVersion()
        {
            return "LBT_BgmVolume_" + GAME_VERSION_MAJOR.ToString("000") + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        /// <summary>
        /// Gives "LBT_SeVolume_000_010".
        /// </summary>
        public static string GetPlayerPrefsSeVolumeVersion()
        {
            return "LBT_SeVolume_" + GAME_VERSION_MAJOR.ToString("000") + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        /// <summary>
        /// Uses underscores instead of dots and keeps the date, e.g. "0_010_20191230", with the
        /// major number unpadded.
        /// </summary>
        public static string GetLogFileVersion()
        {
            return GAME_VERSION_MAJOR.ToString() + "_" + GAME_VERSION_MINOR.ToString("000") + "_" + GAME_VERSION_DATE;
        }
        /// <summary>
        /// Gives "0_010" with the major unpadded; GetServerInfoVersion pads the major to "000_010",
        /// so the two strings differ even for the same version.
        /// </summary>
        public static string GetServerScoreVersion()
        {
            return GAME_VERSION_MAJOR.ToString() + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        public static string GetServerInfoVersion()
        {
            return GAME_VERSION_MAJOR.ToString("000") + "_" + GAME_VERSION_MINOR.ToString("000");
        }
        /// <summary>
        /// Format "0" prints the major without padding, so the result is "0_010/", the only version
        /// string here that ends with a slash.
        /// </summary>
        public static string GetServerUrlVersion()
        {
            return GAME_VERSION_MAJOR.ToString("0") + "_" + GAME_VERSION_MINOR.ToString("000") + "/";
        }
        //画面上に表示　0.10.20191230
        public const int GAME_VERSION_MAJOR = 0;
        /// <summary>
        /// Changing MINOR or MAJOR changes every versioned key built above, including the
        /// PlayerPrefs keys, and values saved earlier stay under the old keys.
        /// </summary>
        public const int GAME_VERSION_MINOR = 10;
        /// <summary>
        /// The date is used only by the display string and the log file string, so changing it
        /// alone leaves the PlayerPrefs keys and server strings as they are.
        /// </summary>
        public const string GAME_VERSION_DATE = "20191230";
        //--------------------------
        //--------------------------
        //初期音量
        public const int AUDIO_INITIAL_BGM_VOLUME = 10;
        /// <summary>
        /// Initial BGM and SE levels of 10 are half of the slider maximum of 20.
        /// </summary>
        public const int AUDIO_INITIAL_SE_VOLUME = 10;
        public const int AUDIO_MAX_VOLUME_SLIDER = 20;
        //MAX音量
        public const float AUDIO_SE_SHOT_MAX = 0.2f;
        /// <summary>
        /// Per-sound ceilings given as fractions; the shot SE is capped at 0.2, while each other
        /// listed sound keeps 1.0.
        /// </summary>
        public const float AUDIO_SE_EXPLOSION_MAX = 1.0f;
        public const float AUDIO_BGM_SELECT_MAX = 1.0f;
        public const float AUDIO_BGM_BGM1_MAX = 1.0f;
        public const float AUDIO_BGM_BGM2_MAX = 1.0f;
        public const float AUDIO_BGM_BGM3_MAX = 1.0f;
        //--------------------------
        //--------------------------
        //ゲーム個数　0スタートである事を忘れない。
        public const int MAX_GAME_NO = 17;
        //--------------------------
        //--------------------------
        //ゲームのオブジェクト生成
        public const int PLAYER_HIT_STOP = 5;
        public const int PLAYER_NAKATTA_KOTO_NI_SURU = 120;
        //ゲーム方向
        public const int MOVE_LEFT = 4;
        /// <summary>
        /// Direction codes follow numeric keypad positions: 8 up, 2 down, 4 left, 6 right.
        /// </summary>
        public const int MOVE_RIGHT = 6;
        public const int MOVE_UP = 8;
        public const int MOVE_DOWN = 2;
        //--------------------------
        //--------------------------
        //ゲーム入力
        public const int INPUT_MOVE_LEFT = 4;
        /// <summary>
        /// The input direction codes reuse the MOVE_* numbers, so an input code for a direction
        /// equals the matching move code.
        /// </summary>
        public const int INPUT_MOVE_RIGHT = 6;
        public const int INPUT_MOVE_UP = 8;
        public const int INPUT_MOVE_DOWN = 2;
        /// <summary>
        /// Non-direction inputs start at 10, so none of them can equal the direction codes 2, 4, 6
        /// or 8. Buttons take 11 to 18, and the other actions take 20 to 26.
        /// </summary>
        public const int INPUT_ENTER = 10;
        public const int INPUT_BUTTON1 = 11;
        public const int INPUT_BUTTON2 = 12;
        public const int INPUT_BUTTON3 = 13;
        public const int INPUT_BUTTON4 = 14;
        public const int INPUT_BUTTON5 = 15;
        public const int INPUT_BUTTON6 = 16;
        public const int INPUT_BUTTON7 = 17;
        public const int INPUT_BUTTON8 = 18;
        public const int INPUT_RETRY = 20;
        public const int INPUT_RETURN_MENU = 21;
        public const int INPUT_QUICK_RETRY = 22;
        public const int INPUT_ESC = 23;
        //自機死亡後
        public const int INPUT_ABORT = 24;
        //ボスを倒した
        public const int INPUT_CLEAR = 25;
        public const int INPUT_QUIT_GAME = 26;
        //--------------------------
        //--------------------------
        //ゲームで使う識別子
        public const int ENEMY1 = 1;
        /// <summary>
        /// Base enemy numbers 1 to 5; each detailed id below is this number times ten plus a
        /// variant digit.
        /// </summary>
        public const int ENEMY2 = 2;
        public const int ENEMY3 = 3;
        public const int ENEMY4 = 4;
        public const int ENEMY5 = 5;
        /// <summary>
        /// Tens digit is the enemy and units digit the variant: 1 EASY, 2 NORMAL, 3 TERRIBLE, 4
        /// SCORE_BOARD. For example, ENEMY3_TERRIBLE is 3 × 10 + 3 = 33.
        /// </summary>
        public const int ENEMY1_EASY = 11;
        public const int ENEMY1_NORMAL = 12;
        public const int ENEMY1_TERRIBLE = 13;
        public const int ENEMY1_SCORE_BOARD = 14;
        public const int ENEMY2_EASY = 21;
        public const int ENEMY2_NORMAL = 22;
        public const int ENEMY2_TERRIBLE = 23;
        public const int ENEMY2_SCORE_BOARD = 24;
        public const int ENEMY3_EASY = 31;
        public const int ENEMY3_NORMAL = 32;
        public const int ENEMY3_TERRIBLE = 33;
        public const int ENEMY3_SCORE_BOARD = 34;
        public const int ENEMY4_EASY = 41;
        public const int ENEMY4_NORMAL = 42;
        public const int ENEMY4_TERRIBLE = 43;
        public const int ENEMY4_SCORE_BOARD = 44;
        public const int ENEMY5_EASY = 51;
        public const int ENEMY5_NORMAL = 52;
        public const int ENEMY5_TERRIBLE = 53;
        public const int ENEMY5_SCORE_BOARD = 54;

        //--------------------------
        //--------------------------
        //ゲーム実装
        public const int GAME001_1 = 11;
        /// <summary>
        /// Same tens and units scheme as the enemy ids, with equal values (GAME001_1 is 11, like
        /// ENEMY1_EASY); GAME002 has only two entries.
        /// </summary>
        public const int GAME001_2 = 12;
        public const int GAME001_3 = 13;
        public const int GAME002_1 = 21;
        public const int GAME002_2 = 22;
        public const int GAME003_1 = 31;
        public const int GAME003_2 = 32;
        public const int GAME003_3 = 33;
        /// <summary>
        /// 90 lies outside the 11–33 range of the GAME ids, so it never matches one of them.
        /// </summary>
        public const int MENU_CHANGE_PLAYER_NAME = 90;
        //--------------------------
        //--------------------------
        //ゲームで使う弾識別子
        public const int BULLET_EN_MURASAKI_100 = 11100;
        public const int BULLET_EN_MURASAKI_050 = 11050;
        public const int BULLET_EN_MURASAKI_020 = 11020;
        public const int BULLET_EN_MURASAKI_010 = 11010;
        public const int BULLET_EN_MURASAKI_005 = 11005;
        public const int BULLET_EN_MIDORI_100 = 12100;
        public const int BULLET_EN_MIDORI_050 = 12050;
        public const int BULLET_EN_MIDORI_020 = 12020;
        public const int BULLET_EN_MIDORI_010 = 12010;
        public const int BULLET_EN_MIDORI_005 = 12005;
        public const int BULLET_EN_KIIRO_100 = 13100;
        public const int BULLET_EN_KIIRO_050 = 13050;
        public const int BULLET_EN_KIIRO_020 = 13020;
        public const int BULLET_EN_KIIRO_010 = 13010;
        public const int BULLET_EN_KIIRO_005 = 13005;
        public const int BULLET_EN_AKA_100 = 14100;
        public const int BULLET_EN_AKA_050 = 14050;
        public const int BULLET_EN_AKA_020 = 14020;
        public const int BULLET_EN_AKA_010 = 14010;
        public const int BULLET_EN_AKA_005 = 14005;
        /// <summary>
        /// HARI block repeats the EN layout with first digit 2.
        /// </summary>
        public const int BULLET_HARI_MURASAKI_100 = 21100;
        public const int BULLET_HARI_MURASAKI_050 = 21050;
        public const int BULLET_HARI_MURASAKI_020 = 21020;
        public const int BULLET_HARI_MURASAKI_010 = 21010;
        public const int BULLET_HARI_MURASAKI_005 = 21005;
        public const int BULLET_HARI_MIDORI_100 = 22100;
        public const int BULLET_HARI_MIDORI_050 = 22050;
        public const int BULLET_HARI_MIDORI_020 = 22020;
        public const int BULLET_HARI_MIDORI_010 = 22010;
        public const int BULLET_HARI_MIDORI_005 = 22005;
        public const int BULLET_HARI_KIIRO_100 = 23100;
        public const int BULLET_HARI_KIIRO_050 = 23050;
        public const int BULLET_HARI_KIIRO_020 = 23020;
        public const int BULLET_HARI_KIIRO_010 = 23010;
        public const int BULLET_HARI_KIIRO_005 = 23005;
        public const int BULLET_HARI_AKA_100 = 24100;
        public const int BULLET_HARI_AKA_050 = 24050;
        public const int BULLET_HARI_AKA_020 = 24020;
        public const int BULLET_HARI_AKA_010 = 24010;
        public const int BULLET_HARI_AKA_005 = 24005;

        /// <summary>
        /// Shape codes: the tens digit is 1 for EN, 2 for RING, 3 for HARI; the units digit is 0
        /// for the plain code, 1 for _S, 2 for _VS. For example, BULLET_RING_VS is 22.
        /// </summary>
        public const int BULLET_EN = 10;
        public const int BULLET_EN_S = 11;
        public const int BULLET_EN_VS = 12;
        public const int BULLET_RING = 20;
        public const int BULLET_RING_S = 21;
        public const int BULLET_RING_VS = 22;
        public const int BULLET_HARI = 30;
        public const int BULLET_HARI_S = 31;
        public const int BULLET_HARI_VS = 32;
        /// <summary>
        /// These color codes 1 to 5 follow a different order from the color digit in the five-digit
        /// ids: here MURASAKI is 2 and KIIRO 5, there MURASAKI is 1 and KIIRO 3.
        /// </summary>
        public const int BULLET_SHIRO = 1;
        public const int BULLET_MURASAKI = 2;
        public const int BULLET_MIDORI = 3;
        public const int BULLET_AKA = 4;
        public const int BULLET_KIIRO = 5;
        /// <summary>
        /// Size codes 10, 11 and 12 hold the same numbers as BULLET_EN, BULLET_EN_S and
        /// BULLET_EN_VS, so a size value and a shape value can compare equal.
        /// </summary>
        public const int BULLET_BIG = 10;
        public const int BULLET_SMALL = 11;
        public const int BULLET_VERY_SMALL = 12;

        /// <summary>
        /// Each is 700 plus the matching shape code: 700 + 10 = 710 for EN, 720 for RING, 730 for
        /// HARI.
        /// </summary>
        public const int BULLET7_EN = 710;
        public const int BULLET7_RING = 720;
        public const int BULLET7_HARI = 730;
        //Player用
        public const int PLAYER_BULLET_SMALL = 110;
        /// <summary>
        /// Player bullet codes step by ten from 110 to 130 and match no enemy bullet code in this
        /// class.
        /// </summary>
        public const int PLAYER_BULLET_NORMAL = 120;
        public const int PLAYER_BULLET_BIG = 130;
        //--------------------------
        //--------------------------
        //ここから
        //--------------------------
        //ボスの名前
        //Easy
        public const string ENEMY11_NAME_WORNING = "HANIHOU";
        /// <summary>
        /// Each boss id has three strings: WORNING, GAMEOVER_NAME and GAMEOVER_LEVEL. For ids 11 to
        /// 23, the level is a running number from #01 to #06.
        /// </summary>
        public const string ENEMY11_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY11_NAME_GAMEOVER_LEVEL = "#01";
        //Normal
        public const string ENEMY12_NAME_WORNING = "NULLON";
        public const string ENEMY12_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY12_NAME_GAMEOVER_LEVEL = "#02";
        //Terrible
        public const string ENEMY13_NAME_WORNING = "KAYOTA";
        public const string ENEMY13_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY13_NAME_GAMEOVER_LEVEL = "#03";
        //--------------------------
        //Easy
        public const string ENEMY21_NAME_WORNING = "HANITO";
        public const string ENEMY21_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY21_NAME_GAMEOVER_LEVEL = "#04";
        //Normal
        public const string ENEMY22_NAME_WORNING = "RAMUH";
        public const string ENEMY22_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY22_NAME_GAMEOVER_LEVEL = "#05";
        //Terrible
        public const string ENEMY23_NAME_WORNING = "NORK";
        public const string ENEMY23_NAME_GAMEOVER_NAME = "PRACTICE";
        public const string ENEMY23_NAME_GAMEOVER_LEVEL = "#06";
        //--------------------------
        //Easy
        public const string ENEMY31_NAME_WORNING = "ETEUS";
        /// <summary>
        /// For ids 31 to 33, GAMEOVER_NAME is "ENEMY1" in all three, and the level is a word
        /// (NORMAL, TERRIBLE, GENOCIDER) instead of a #nn number.
        /// </summary>
        public const string ENEMY31_NAME_GAMEOVER_NAME = "ENEMY1";
        public const string ENEMY31_NAME_GAMEOVER_LEVEL = "NORMAL";
        //Normal
        public const string ENEMY32_NAME_WORNING = "EHIMON";
        public const string ENEMY32_NAME_GAMEOVER_NAME = "ENEMY1";
        public const string ENEMY32_NAME_GAMEOVER_LEVEL = "TERRIBLE";
        //Terrible
        public const string ENEMY33_NAME_WORNING = "SESSUN";
        public const string ENEMY33_NAME_GAMEOVER_NAME = "ENEMY1";
        public const string ENEMY33_NAME_GAMEOVER_LEVEL = "GENOCIDER";
        //--------------------------
        //Easy
        public const string ENEMY41_NAME_WORNING = "######";
        public const string ENEMY41_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY41_NAME_GAMEOVER_LEVEL = "######";
        //Normal
        public const string ENEMY42_NAME_WORNING = "######";
        public const string ENEMY42_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY42_NAME_GAMEOVER_LEVEL = "######";
        //Terrible
        public const string ENEMY43_NAME_WORNING = "######";
        public const string ENEMY43_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY43_NAME_GAMEOVER_LEVEL = "######";
        //--------------------------
        //Easy
        public const string ENEMY51_NAME_WORNING = "######";
        public const string ENEMY51_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY51_NAME_GAMEOVER_LEVEL = "######";
        //Normal
        public const string ENEMY52_NAME_WORNING = "######";
        public const string ENEMY52_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY52_NAME_GAMEOVER_LEVEL = "######";
        //Terrible
        public const string ENEMY53_NAME_WORNING = "######";
        public const string ENEMY53_NAME_GAMEOVER_NAME = "######";
        public const string ENEMY53_NAME_GAMEOVER_LEVEL = "######";
        //--------------------------
        //--------------------------
        //ゲームの状態
        public const int GAME_STATE_UI_MENU = 10;
        /// <summary>
        /// UI screens use 10–30 and in-game states use 100–130, so the hundreds digit separates the
        /// two groups. Within the game group, 110, 120 and 130 are the overlay screens shown over
        /// play.
        /// </summary>
        public const int GAME_STATE_UI_SCORE_NAME = 20;
        public const int GAME_STATE_UI_MANUAL = 30;

        public const int GAME_STATE_GAME_PLAYING = 100;
        public const int GAME_STATE_GAME_UI_WARNING = 110;
        public const int GAME_STATE_GAME_UI_GAME_OVER = 120;
        public const int GAME_STATE_GAME_UI_ESC_MENU = 130;
        //--------------------------
        //--------------------------
        //ゲームオーバー状態
        public const int GAME_OVER_RETRY = 1;
        /// <summary>
        /// Game over choices are small codes from 1 to 3, kept apart from the game state codes
        /// above.
        /// </summary>
        public const int GAME_OVER_BACK_TO_MENU = 2;
        public const int GAME_OVER_SCORE_BOARD = 3;
        //--------------------------
        //--------------------------
        //スコアランキング情報
        //端末に保存
        public const string PLAYER_PREFS_LOCALSCOLE_PLEFIX = "bestTime";
        //難易度
        public const int SCORE_MAX_NUMBER_OF_ENEMY = 3;
        /// <summary>
        /// Three enemies by three difficulties gives 3 × 3 = 9 score slots.
        /// </summary>
        public const int SCORE_MAX_NUMBER_OF_DIFFICULTY = 3;
        //ボス11の情報
        public const string SCORE_BEST_TIME_ENEMY1_EASY = "bestTimeVer001_11";
        /// <summary>
        /// Best time keys are "bestTime", then "Ver001_", then the enemy id (11 is ENEMY1_EASY),
        /// with "_date" and "_Name" variants. "Ver001" is fixed text, so unlike the key from
        /// GetPlayerPrefsVersion these keys stay the same when the version constants change. Id 11
        /// is the only one with a "_bombd" key.
        /// </summary>
        public const string SCORE_BEST_TIME_ENEMY1_EASY_BOMBD = "bestTimeVer001_11_bombd";
        public const string SCORE_BEST_TIME_ENEMY1_EASY_DATE = "bestTimeVer001_11_date";
        public const string SCORE_BEST_TIME_ENEMY1_EASY_NAME = "bestTimeVer001_11_Name";
        //ボス12の情報
        public const string SCORE_BEST_TIME_ENEMY1_NORMAL = "bestTimeVer001_12";
        /// <summary>
        /// Id 12 has the value, _date and _Name keys but no _bombd key, and so does every id after
        /// it.
        /// </summary>
        public const string SCORE_BEST_TIME_ENEMY1_NORMAL_DATE = "bestTimeVer001_12_date";
        public const string SCORE_BEST_TIME_ENEMY1_NORMAL_NAME = "bestTimeVer001_12_Name";
        //ボス13の情報
        public const string SCORE_BEST_TIME_ENEMY1_TERRIBLE = "bestTimeVer001_13";
        public const string SCORE_BEST_TIME_ENEMY1_TERRIBLE_DATE = "bestTimeVer001_13_date";
        public const string SCORE_BEST_TIME_ENEMY1_TERRIBLE_NAME = "bestTimeVer001_13_Name";
        //ボス21の情報
        public const string SCORE_BEST_TIME_ENEMY2_EASY = "bestTimeVer001_21";
        public const string SCORE_BEST_TIME_ENEMY2_EASY_DATE = "bestTimeVer001_21_date";
        public const string SCORE_BEST_TIME_ENEMY2_EASY_NAME = "bestTimeVer001_21_Name";
        //ボス22の情報
        public const string SCORE_BEST_TIME_ENEMY2_NORMAL = "bestTimeVer001_22";
        public const string SCORE_BEST_TIME_ENEMY2_NORMAL_DATE = "bestTimeVer001_22_date";
        public const string SCORE_BEST_TIME_ENEMY2_NORMAL_NAME = "bestTimeVer001_22_Name";
        //ボス23の情報
        public const string SCORE_BEST_TIME_ENEMY2_TERRIBLE = "bestTimeVer001_23";
        public const string SCORE_BEST_TIME_ENEMY2_TERRIBLE_DATE = "bestTimeVer001_23_date";
        public const string SCORE_BEST_TIME_ENEMY2_TERRIBLE_NAME = "bestTimeVer001_23_Name";
        //ボス31の情報
        public const string SCORE_BEST_TIME_ENEMY3_EASY = "bestTimeVer001_31";
        /// <summary>
        /// Each id repeats the "bestTimeVer001_" + id pattern, so a new id only needs its two
        /// digits appended.
        /// </summary>
        public const string SCORE_BEST_TIME_ENEMY3_EASY_DATE = "bestTimeVer001_31_date";
        public const string SCORE_BEST_TIME_ENEMY3_EASY_NAME = "bestTimeVer001_31_Name";
        //ボス32の情報
        public const string SCORE_BEST_TIME_ENEMY3_NORMAL = "bestTimeVer001_32";
        public const string SCORE_BEST_TIME_ENEMY3_NORMAL_DATE = "bestTimeVer001_32_date";
        public const string SCORE_BEST_TIME_ENEMY3_NORMAL_NAME = "bestTimeVer001_32_Name";
        //ボス33の情報
        public const string SCORE_BEST_TIME_ENEMY3_TERRIBLE = "bestTimeVer001_33";
        public const string SCORE_BEST_TIME_ENEMY3_TERRIBLE_DATE = "bestTimeVer001_33_date";
        public const string SCORE_BEST_TIME_ENEMY3_TERRIBLE_NAME = "bestTimeVer001_33_Name";
        //ボス41の情報
        public const string SCORE_BEST_TIME_ENEMY4_EASY = "bestTimeVer001_41";
        public const string SCORE_BEST_TIME_ENEMY4_EASY_DATE = "bestTimeVer001_41_date";
        public const string SCORE_BEST_TIME_ENEMY4_EASY_NAME = "bestTimeVer001_41_Name";
        //ボス42の情報
        public const string SCORE_BEST_TIME_ENEMY4_NORMAL = "bestTimeVer001_42";
        public const string SCORE_BEST_TIME_ENEMY4_NORMAL_DATE = "bestTimeVer001_42_date";
        public const string SCORE_BEST_TIME_ENEMY4_NORMAL_NAME = "bestTimeVer001_42_Name";
        //ボス43の情報
        public const string SCORE_BEST_TIME_ENEMY4_TERRIBLE = "bestTimeVer001_43";
        public const string SCORE_BEST_TIME_ENEMY4_TERRIBLE_DATE = "bestTimeVer001_43_date";
        public const string SCORE_BEST_TIME_ENEMY4_TERRIBLE_NAME = "bestTimeVer001_43_Name";
        //ボス51の情報
        public const string SCORE_BEST_TIME_ENEMY5_EASY = "bestTimeVer001_51";
        public const string SCORE_BEST_TIME_ENEMY5_EASY_DATE = "bestTimeVer001_51_date";
        public const string SCORE_BEST_TIME_ENEMY5_EASY_NAME = "bestTimeVer001_51_Name";
        //ボス52の情報
        public const string SCORE_BEST_TIME_ENEMY5_NORMAL = "bestTimeVer001_52";
        public const string SCORE_BEST_TIME_ENEMY5_NORMAL_DATE = "bestTimeVer001_52_date";
        public const string SCORE_BEST_TIME_ENEMY5_NORMAL_NAME = "bestTimeVer001_52_Name";
        //ボス53の情報
        public const string SCORE_BEST_TIME_ENEMY5_TERRIBLE = "bestTimeVer001_53";
        /// <summary>
        /// Last set, for id 53; ids 11 to 53 give fifteen sets, each with a value key, a _date key
        /// and a _Name key.
        /// </summary>
        public const string SCORE_BEST_TIME_ENEMY5_TERRIBLE_DATE = "bestTimeVer001_53_date";
        public const string SCORE_BEST_TIME_ENEMY5_TERRIBLE_NAME = "bestTimeVer001_53_Name";
        //--この4つを管理する
        /*
        {1,yyy,zzz,www},
        {2,yyy,zzz,www},
        {3,yyy,zzz,www}
        */
        public const string SCORE_PLAYER_NAME = "playerName";
        //--------------------------
    }
}
