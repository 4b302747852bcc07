/*
 * Runs one shooting-game session at a time. GameStart is a coroutine that spawns the player and
 * the selected game prefab and plays the warning. It then waits until the game's enemy HP reaches
 * zero, slows time, plays the enemy explosion, destroys everything by tag and shows the game-over
 * screen. FindObject must run before Update or GameStart, because it fills the Manager, UI, score
 * and server references they use. Update watches the quit and retry buttons while IsPlayNow is
 * true and calls AbortGame, which clears the flags and destroys every tagged object. A running
 * GameStart checks IsPlayNow after its waits and ends itself once an abort has cleared it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームの管理を行います
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Prefix put in front of this class's log messages.
    /// </summary>
    private string gamenName = "[ゲームマネージャー]";

    /// <summary>
    /// Passed to UI_CutIn.CutInNakattaKotoNiSuru when a game is quit from Update.
    /// </summary>
    private const int CUT_IN_NAKATTA_KOTO_NI_SURU_SCROLL_FLAME = 60;

    /// <summary>
    /// Game prefabs indexed by the number the UI reports. GameStart instantiates game[gameNo], so
    /// the array needs an entry for every number the UI can return.
    /// </summary>
    [SerializeField]
    private GameObject[] game;

    /// <summary>
    /// プレイ中のゲームオブジェクト
    /// </summary>
    private IGame nowGameComponent;

    /// <summary> manager </summary>
    private GameObject manager;

    /// <summary> ManagerComponent </summary>
    private Manager ma;

    /// <summary>プレイヤー</summary>
    public GameObject playerPrefab;

    /// <summary>UI</summary>
    private UI UIComponent;

    /// <summary>UI_WarningScene</summary>
    private GameObject UI_Warning;

    /// <summary>UI_Warning</summary>
    private UI_Warning UI_WarningComponent;

    /// <summary>UI_CutIn</summary>
    private UI_CutIn UI_CutInComponent;

    /// <summary>UI_UpperScoreScene</summary>
    private GameObject UI_UpperScore;

    /// <summary>UI_UpperScore</summary>
    private UI_UpperScore UI_UpperScoreComponent;

    /// <summary>タイトルのメニュー</summary>
    private int menuSelected;

    /// <summary>Score</summary>
    [SerializeField]
    private GameObject Score;

    /// <summary>Score</summary>
    private Score ScoreComponent;

    /// <summary>ServerConnect</summary>
    private GameObject ServerConnect;

    /// <summary>ServerConnect.ServerScore</summary>
    private ServerScore ServerConnectServerScore;

    /// <summary>プレイヤー</summary>
    public GameObject player;

    /// <summary>Playerコンポーネント</summary>
    private Player playerComponent;

    /// <summary>敵</summary>
    private GameObject[] enemys;

    /// <summary>敵は一体</summary>
    private GameObject enemy;

    /// <summary>Spaceshipコンポーネント</summary>
    private Spaceship enemySpaceship;

    /// <summary>
    /// Enemy component of the single enemy found after the warning. Its EnemyExplosionEnd coroutine
    /// is awaited once the enemy HP reaches zero.
    /// </summary>
    private Enemy enemyComponent;

    /// <summary>プレイ中かフラグ</summary>
    public bool IsPlayNow { get; private set; }

    /// <summary>
    /// Raised and cleared alongside IsPlayNow, and also through SetPlayng and SetNotPlaying;
    /// nothing in this class reads it.
    /// </summary>
    public bool playingNow;

    /// <summary>
    /// Index from UI.GetGameNameToInt, used both to pick the game prefab and to choose the BGM.
    /// </summary>
    private int gameNo;

    /// <summary>インスタンス</summary>
    private static GameManager _GameManager;

    /// <summary>GameManager.GetInstance()によって中断する実行指示がされた時</summary>
    private bool isAbortNow;

    /// <summary>プレイ中のゲームのWave</summary>
    private GameObject nowWave;

    /// <summary>プレイ中のゲームのゲーム</summary>
    private GameObject nowGame;

    private void Awake()
    {
        // Whichever GameManager ran Awake last is the one GetInstance returns.
        _GameManager = this;
    }

    /// <returns> インスタンス</returns>
    public static GameManager GetInstance()
    {
        return _GameManager;
    }

    /// <summary>
    /// Returns 0 until a game object exists. Unity's overloaded null check also treats a destroyed
    /// nowGame as null, so the value is 0 again after a game is cleaned up.
    /// </summary>
    public int GetEnemyHp()
    {
        if (nowGame == null)
        {
            return 0;
        }
        return nowGameComponent.GetEnemyHp();
    }

    /// <summary>
    /// Unlike GetEnemyHp this has no null check, so it needs nowGameComponent to have been set by
    /// GameStart.
    /// </summary>
    public int GetInitialEnemyHp()
    {
        return nowGameComponent.GetInitialEnemyHp();
    }

    void Start()
    {
    }

    /// <summary>
    /// Resolves scene objects by name and caches their components. Each name must exist in the
    /// scene, otherwise GameObject.Find returns null and the GetComponent call that follows throws
    /// a NullReferenceException.
    /// </summary>
    public void FindObject()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();


        UIComponent = UI.GetInstance().GetComponent<UI>();

        UI_Warning = GameObject.Find("UI_Warning");
        UI_WarningComponent = UI_Warning.GetComponent<UI_Warning>();

        UI_UpperScore = GameObject.Find("UI_UpperScore");
        UI_UpperScoreComponent = UI_UpperScore.GetComponent<UI_UpperScore>();

        UI_CutInComponent = GameObject.Find("UI_CutIn").GetComponent<UI_CutIn>();

        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();

        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerScore = ServerConnect.GetComponent<ServerScore>();

        
    }

    void Update()
    {
        // Quit and retry are handled only during play, so the buttons do nothing on menus or the
        // score screen.
        if (IsPlayNow)
        {
            //ゲーム中断
            if (Input.GetButtonDown("Quit Game (keyboard)") || Input.GetButton("Quit Game (joystick)"))
            {
                ma.OutputLog2(1, gamenName + "ゲーム中断 Game[" + gameNo + "] " + "playerName=" + ScoreComponent.GetPlayerName());
                // AbortGame clears IsPlayNow first, which also makes the running GameStart
                // coroutine exit at its next check instead of reaching the game-over screen.
                AbortGame();
                AudioManager.GetInstance().StopAll();
                UIComponent.ActiveMenu();
                UI_CutInComponent.CutInNakattaKotoNiSuru(CUT_IN_NAKATTA_KOTO_NI_SURU_SCROLL_FLAME);
            }

            //ゲームリトライ
            if (Input.GetButtonDown("Retry Game(keyboard)") || Input.GetButton("Retry Game (joystick)"))
            {
                ma.OutputLog2(1, gamenName + "ゲームリトライ Game[" + gameNo + "] " + "playerName=" + ScoreComponent.GetPlayerName());
                // Retry aborts the same way but calls the UI's GameStart instead of reopening the
                // menu; audio is not stopped on this path.
                AbortGame();
                UIComponent.GameStart();
            }
        }
    }

    /// <summary>
    /// EnemyHpがゼロになるまでゲームを進行させます
    /// </summary>
    public IEnumerator GameStart(int MENU_SELECTED)
    {

        //中断時の場合、isAbortNow==true現象
        //その対策
        while (isAbortNow)
        {
            yield return new WaitForEndOfFrame();
        }

        gameNo = UI.GetInstance().GetGameNameToInt();

        // Both flags are raised before any yield, so an abort during the startup waits is seen by
        // the IsPlayNow checks below.
        playingNow = true;
        IsPlayNow = true;

        // Restores normal time in case an earlier session or hit stop left it changed.
        Time.timeScale = 1f;

        //プレイヤー作成
        player = Instantiate(playerPrefab, playerPrefab.transform.position, playerPrefab.transform.rotation);
        playerComponent = player.GetComponent<Player>();
        //自機は出現してから少し動けないようにしている
        //この間に自機という設定ミスの発生回避
        playerComponent.IsCanShoot = false;



        //作成ゲーム
        nowGame = Instantiate(game[gameNo], transform.position, Quaternion.identity);
        ma.OutputLog2(1, gamenName + "ゲーム開始 Game[" + gameNo + "] " + "playerName=" + ScoreComponent.GetPlayerName());
        nowGame.transform.parent = this.transform;
        // The game prefab must carry an IGame component; every HP query and the GameStart call go
        // through it.
        nowGameComponent = nowGame.GetComponent<IGame>();


        // ScoreComponent.Initialize runs here and again after the warning, just before
        // nowGameComponent.GameStart.
        ScoreComponent.Initialize();


        //BGM指示
        AudioManager.GetInstance().StopSelect();
        // Game numbers 1 to 7 get BGM 1, and 8 to 21 get BGM 3. Any other number, 0 included,
        // plays no BGM and only logs an error. For example, gameNo 12 falls in the second range
        // and calls PlayBgm3.
        if (gameNo == 1 || gameNo == 2 || gameNo == 3 || gameNo == 4 || gameNo == 5 || gameNo == 6 || gameNo == 7)
        {
            AudioManager.GetInstance().PlayBgm1();
        }
        else if (
            gameNo == 8  || gameNo == 9  || gameNo == 10 || gameNo == 11 || gameNo == 12 || gameNo == 13
         || gameNo == 14 || gameNo == 15 || gameNo == 16 || gameNo == 17 || gameNo == 18 || gameNo == 19 || gameNo == 20 || gameNo == 21)
        {
            AudioManager.GetInstance().PlayBgm3();
        }
        else
        {
            Debug.LogError(gamenName + "BGMの指定がないよ");
        }


        // The player spawns unable to shoot, and shooting is enabled only after this wait.
        yield return new WaitForFrame(10);
        // A quit during the wait or the warning ends this start, as in the loop below.
        if (!IsPlayNow)
        {
            yield break;
        }
        playerComponent.IsCanShoot = true;

        // The warning object is shown and given the enemy name. The coroutine waits for
        // FlashWarning(3) to finish before hiding it again.
        UI_Warning.SetActive(true);
        UI_WarningComponent.SetEnemyName();

        yield return StartCoroutine(UI_WarningComponent.FlashWarning(3));      //warningの点滅

        UI_Warning.SetActive(false);
        if (!IsPlayNow)
        {
            yield break;
        }

        //敵取得        
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");


        // Only one enemy is supported: more than one object tagged Enemy throws, and enemys[0]
        // below needs at least one. This local array shadows the enemys field.
        if(enemys.Length > 1)
        {
            throw new System.Exception(
                "[" + this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + "] " +
                "enemyの数が大きいっす。まだ1こしか実装してないです" + " enemys.Length=" + enemys.Length);
        }

        enemy = enemys[0];
        enemySpaceship = enemy.GetComponent<Spaceship>();
        enemyComponent = enemy.GetComponent<Enemy>();


        ScoreComponent.Initialize();
        nowGameComponent.GameStart();

        Debug.Log("GameManager2回目 enemyHP=" + nowGameComponent.GetEnemyHp().ToString("0"));

        // Polls once per frame until the game's enemy HP is 0 or below, which is the clear
        // condition. Leaving through the IsPlayNow check instead means an abort, and the rest of
        // the clear sequence is skipped.
        while (nowGameComponent.GetEnemyHp() > 0)
        {

            //1フレーム待ってみる
            //これが無いとここのwhile文筒抜けて同時にゲーム進行処理が始まることがある。
            //待っている間に敵のHPはゲーム開始していない為０のままで同時にゲーム進行処理が通過できてしまう。
            yield return new WaitForEndOfFrame();

            //何らかの理由で中断になった場合はwhileでのゲーム進行待ち状態を解除する
            if (!IsPlayNow)
            {
                Debug.Log(gamenName + "ヌルポエラー調査");
                yield break;
            }
        }

        // From here on the game counts as cleared. The timer stops before the score is saved
        // locally and sent to the server.
        ScoreComponent.StopTimer();



        ma.OutputLog2(1, gamenName + "ゲームクリア Game" + UI.GetInstance().GameNo + " playerName=" + ScoreComponent.GetPlayerName());

        // Always true here, so every block guarded by it below runs.
        bool isGameOver = true;
        SetNotPlaying();
        IsPlayNow = false;

        ScoreComponent.LocalSave();

        // The server upload runs as its own coroutine and is not awaited.
        StartCoroutine(ServerConnectServerScore.Access());



        playerComponent.IsCanShoot = false;
        // Clear invincibility makes Player.OnTriggerStay2D return at once, so bullets still on
        // screen during the slow-down cannot add time.
        playerComponent.SetClearMutekiNow();


        if (isGameOver)
        {
            // The clear sequence runs at half speed. WaitForSeconds uses scaled time, and
            // timeScale is still 0.5 while it runs, so its 1.5 seconds last about 3 real seconds.
            Time.timeScale = 0.5f;
        }

        //画面下の攻撃破片をスロー状態に移行
        GameObject[] Waves = GameObject.FindGameObjectsWithTag("Wave");
        // Switching each object off and on again makes Unity re-run its OnDisable and OnEnable
        // while timeScale is 0.5.
        foreach (GameObject wave in Waves)
        {
            wave.SetActive(false);
            wave.SetActive(true);
        }

        GameObject[] Game = GameObject.FindGameObjectsWithTag("Game");
        foreach (GameObject game in Game)
        {
            game.SetActive(false);
            game.SetActive(true);
        }



        // Iterates the enemys array captured before the HP loop, not a fresh search.
        foreach (GameObject enemy in enemys)
        {
            enemy.SetActive(false);
            enemy.SetActive(true);
        }



        if (isGameOver)
        {
            // Waits for the enemy's explosion coroutine to finish before the pause and the
            // cleanup.
            yield return StartCoroutine(enemyComponent.EnemyExplosionEnd());
        }

        if (isGameOver)
        {
            yield return new WaitForSeconds(1.5f);//時間調整
        }


        if (isGameOver)
        {
            // Normal speed is restored before the cleanup and the game-over screen.
            Time.timeScale = 1;
        }



        //enemybulletを一掃
        GameObject[] enemybullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        // Leftover enemy bullets, players, explosions and player bullets are destroyed here;
        // Destroy takes effect at the end of the frame.
        foreach (GameObject enemybullet in enemybullets)
        {
            Destroy(enemybullet);
        }

        //Playerを一掃
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject pla in players)
        {
            Destroy(pla);
        }

        //explosionを一掃
        GameObject[] explosion = GameObject.FindGameObjectsWithTag("Explosion");
        foreach (GameObject exp in explosion)
        {
            Destroy(exp);
        }

        //PlayerBulletを一掃
        GameObject[] playerBullet = GameObject.FindGameObjectsWithTag("PlayerBullet");
        foreach (GameObject bull in playerBullet)
        {
            Destroy(bull);
        }


        UI_Warning.SetActive(false);



        //enemyを一掃
        enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // Enemies, waves and games are deactivated before Destroy so they vanish at once. The
        // enemy search is repeated to catch any enemy spawned since the first search.
        foreach (GameObject enemy in enemys)
        {
            enemy.SetActive(false);
            Destroy(enemy);
        }

        //wave(背景のやつ)を一掃
        Waves = GameObject.FindGameObjectsWithTag("Wave");
        foreach (GameObject wave in Waves)
        {
            wave.SetActive(false);
            Destroy(wave);
        }

        //gameを一掃
        Game = GameObject.FindGameObjectsWithTag("Game");
        foreach (GameObject game in Game)
        {
            game.SetActive(false);
            Destroy(game);
        }

        if (isGameOver)
        {
            ma.OutputLog2(1, gamenName + "スコア表示画面アクティブ指示");
            // Reached only after a clear; an abort leaves through one of the yield break lines and
            // never shows this screen.
            UIComponent.ActiveGameOver();
        }
    }

    /// <summary>
    /// Sets only playingNow; IsPlayNow, which Update and GameStart check, is left as it is.
    /// </summary>
    public void SetPlayng()
    {
        playingNow = true;
    }

    public void SetNotPlaying()
    {
        playingNow = false;
    }

    /// <summary>
    /// 強制的に作っているゲームを中断します
    /// </summary>
    private void AbortGame()
    {
        // Clears both play flags first, so Update stops reacting to the quit and retry buttons and
        // a running GameStart ends at its next check. Time.timeScale is not changed here.
        ma.OutputLog2(1, gamenName + "ゲーム中断処理開始");
        playingNow = false;
        IsPlayNow = false;
        ScoreComponent.StopTimer();
        SetNotPlaying();

        /*
         * 画面から何もいなくする。
         */


        //enemyを一掃
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // Each object is deactivated before Destroy so it disappears in this frame, since Destroy
        // itself is deferred to the end of the frame.
        foreach (GameObject enemy in enemys)
        {
            enemy.SetActive(false);
            Destroy(enemy);
        }

        //enemyBulletを一掃
        GameObject[] enemybullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject enemybullet in enemybullets)
        {
            enemybullet.SetActive(false);
            Destroy(enemybullet);
        }

        //wave(背景のやつ)を一掃
        GameObject[] Waves = GameObject.FindGameObjectsWithTag("Wave");
        foreach (GameObject wave in Waves)
        {
            wave.SetActive(false);
            Destroy(wave);
        }

        //gameを一掃
        GameObject[] Game = GameObject.FindGameObjectsWithTag("Game");
        foreach (GameObject game in Game)
        {
            game.SetActive(false);
            Destroy(game);
        }

        //Playerを一掃
        GameObject[] player = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject pla in player)
        {
            pla.SetActive(false);
            Destroy(pla);
        }

        //explosionを一掃
        GameObject[] explosion = GameObject.FindGameObjectsWithTag("Explosion");
        foreach (GameObject exp in explosion)
        {
            exp.SetActive(false);
            Destroy(exp);
        }

        //PlayerBulletを一掃
        GameObject[] playerBullet = GameObject.FindGameObjectsWithTag("PlayerBullet");
        foreach (GameObject bull in playerBullet)
        {
            bull.SetActive(false);
            Destroy(bull);
        }

        // Hides the warning in case the abort came during FlashWarning.
        UI_Warning.SetActive(false);

    }
}
