/*
 * Switches between the menu canvases and starts each round. Awake stores the instance and sets
 * GameNo to "0000". FindObject then finds every canvas, score and server object by name, calls
 * their own FindObject, starts the title info coroutine and prepares the first GameManager round.
 * Each Active method hides everything through SetActiveFalseAllUi, which also hides the cursor,
 * and then shows one canvas or a pair. SetMenuSelected stores a two-digit choice, and GameStart
 * resets the tagged scene objects and restarts the GameManager coroutine with that choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    //Singleton前提とする
    private static UI _UI;

    [SerializeField]
    private GameObject[] button;

    //マネージャに出力するためのやつ
    private GameObject manager;
    private Manager ma;

    //当プログラムで利用するたくさんのキャンバス
    private GameObject UI_Title;
    private UI_Title UI_TitleComponent;

    private GameObject UI_ExitGame;
    private UI_ExitGame UI_ExitGameComponent;

    private GameObject UI_Menu;
    private UI_Menu UI_MenuComponent;

    private GameObject UI_Warning;
    private UI_Warning UI_WarningComponent;

    private GameObject UI_GameOver;
    private UI_GameOver UI_GameOverComponent;

    private GameObject UI_InputPlayerName;
    private UI_InputPlayerName UI_InputPlayerNameComponent;

    private GameObject UI_Option;
    private UI_Option UI_OptionComponent;

    private GameObject UI_ScoreBoard;
    private UI_ScoreBoard UI_ScoreBoardComponent;

    //予備キャンバス
    private GameObject UI_Empty;

    //スコアボード
    private GameObject UI_UpperScore;    
    private UI_UpperScore UI_UpperScoreComponent;

    //ゲームマネージャはゲーム全体の処理をまとめて出力するよ
    private GameObject gameManager;
    private GameManager gameManagerComponent;

    private GameObject Score;
    private Score ScoreComponent;

    //サーバーに接続で来る場合は許可フラグを立てるよ
    private GameObject ServerConnect;
    private ServerConnect ServerConnectServerConnect;
    private ServerScore ServerConnectServerScore;

    //メニューで選択したタブを保存するための変数
    public int menuSelected;
    /// <summary>
    /// Kept as a string and parsed by GetGameNameToInt, which ServerScore posts as enemy_id.
    /// </summary>
    public string GameNo { get; set; }

    //メニューで選択したタブを保存する
    public int enemySelected;

    //デバック用に参照渡さずデータバリューにする
    const int a_easy = 11;
    const int a_nomal = 12;
    const int a_terrible = 13;
    const int b_easy = 21;
    const int b_nomal = 22;
    const int b_terrible = 23;
    const int c_easy = 31;
    const int c_nomal = 32;
    const int c_terrible = 33;

    //遊撃
    const int moveLeft = 4; //左移動
    const int moveRight = 6; //右移動
    const int moveUp = 8;   // 上移動
    const int moveDown = 2; //下移動
    const int retry = 1;
    const int menu = 2;
    const int scoreBoard = 3;

    [SerializeField]
    private GameObject UI_MenuButtonCanvases;

    //GameNoを数値で返す
    public int GetGameNameToInt()
    {
        // A null GameNo only logs an error here, and int.Parse then throws; Awake sets "0000",
        // which parses to 0.
        if (GameNo == null)
        {
            Debug.LogError("[UI.GetGameNameToInt()] GameNoがNullですよ");
        }
        return int.Parse(GameNo);
    }

    //Singleton パターンに抵触するため、外部へのコンパーネントの共有経路として用いる
    private void Awake()
    {
        // The last instance to wake wins, and GetInstance returns null until some UI has run
        // Awake.
        _UI = this;
        GameNo = "0000";
    }

    //外部へのコンポーネントの共有経路として用いる
    public static UI GetInstance()
    {
        return _UI;
    }

    //クラス起動時
    public void FindObject()
    {
        //マネージャに出力するためのやつ
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        //スコア系
        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();
        //スコアインスタンスのオブジェクト取得
        ScoreComponent.FindObject();

        //サーバー系接続系
        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerConnect = ServerConnect.GetComponent<ServerConnect>();
        ServerConnectServerScore = ServerConnect.GetComponent<ServerScore>();
        // ServerScore sits on the same ServerConnect object and needs its own lookups done before
        // any score is sent.
        ServerConnectServerScore.FindObject();

        //オブジェクトを取得したらオブジェクトに割り当ててあるコンポーネントを取得する
        UI_Title = GameObject.Find("UI_Title");
        UI_TitleComponent = UI_Title.GetComponent<UI_Title>();
        // The title's lookups finish before SetInfo starts; the coroutine runs on this UI object,
        // so it stops if UI is deactivated.
        UI_TitleComponent.FindObject();

        //Titleに表示する情報を取得
        StartCoroutine(UI_TitleComponent.SetInfo());
        
        UI_ExitGame = GameObject.Find("UI_ExitGame");
        UI_ExitGameComponent = UI_ExitGame.GetComponent<UI_ExitGame>();
        UI_ExitGameComponent.FindObject();

        UI_Menu = GameObject.Find("UI_Menu");
        UI_MenuComponent = UI_Menu.GetComponent<UI_Menu>();
        UI_MenuComponent.FindObject();

        UI_Warning = GameObject.Find("UI_Warning");
        UI_WarningComponent = UI_Warning.GetComponent<UI_Warning>();
        UI_WarningComponent.FindObject();

        UI_GameOver = GameObject.Find("UI_GameOver");
        UI_GameOverComponent = UI_GameOver.GetComponent<UI_GameOver>();
        UI_GameOverComponent.FindObject();

        UI_UpperScore = GameObject.Find("UI_UpperScore");
        UI_UpperScoreComponent = UI_UpperScore.GetComponent<UI_UpperScore>();
        UI_UpperScoreComponent.FindObject();
        
        UI_InputPlayerName = GameObject.Find("UI_InputPlayerName");
        UI_InputPlayerNameComponent = UI_InputPlayerName.GetComponent<UI_InputPlayerName>();
        UI_InputPlayerNameComponent.FindObject();

        UI_Option = GameObject.Find("UI_Option");
        UI_OptionComponent = UI_Option.GetComponent<UI_Option>();
        UI_OptionComponent.FindObject();

        UI_ScoreBoard = GameObject.Find("UI_ScoreBoard");
        UI_ScoreBoardComponent = UI_ScoreBoard.GetComponent<UI_ScoreBoard>();
        UI_ScoreBoardComponent.FindObject();

        // The cut-in canvas is set up without keeping a reference to it here.
        GameObject.Find("UI_CutIn").GetComponent<UI_CutIn>().FindObject();

        UI_Empty = GameObject.Find("UI_Empty");

        gameManager = GameObject.Find("GameManager");
        gameManagerComponent = gameManager.GetComponent<GameManager>();
        gameManagerComponent.FindObject();

        //初期は雑魚処理
        menuSelected = a_easy;       

        // Created but not started, so GameStart always has an iterator to hand to StopCoroutine;
        // it is first run from GameStart.
        gameStartCorutine = gameManagerComponent.GameStart(menuSelected);
    }    
    private string gamenName = "[UI]";

    //キーボード移動
    private void Update()
    {
        // Only the first matching key in this order is handled in a frame; any other key pressed
        // in the same frame is dropped, because GetKeyDown is true only on the frame of the press.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SendInputActiveCanvas(moveLeft);
            return;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SendInputActiveCanvas(moveRight);
            return;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            SendInputActiveCanvas(moveDown);
            return;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            SendInputActiveCanvas(moveUp);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SendInputActiveCanvas(Const.CO.INPUT_ENTER);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SendInputActiveCanvas(Const.CO.INPUT_ESC);
            return;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SendInputActiveCanvas(Const.CO.INPUT_RETRY);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SendInputActiveCanvas(Const.CO.INPUT_QUIT_GAME);
            return;
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            SendInputActiveCanvas(Const.CO.INPUT_RETURN_MENU);
            return;
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            SendInputActiveCanvas(Const.CO.INPUT_CLEAR);
        }
    }

    //押したキーやボタンの値を呼び出し元キャンバスのコンポーネントが用意するメソッドごと投げます
    private void SendInputActiveCanvas(int CONST_INPUT)
    {
        ///入力欄の場合
        if (UI_InputPlayerName.activeSelf == true)
        {
            //選択対象が入力欄だったらなにもしないよ
            return;
        }

        //EXITGAMEの場合
        if (UI_ExitGame.activeSelf == true)
        {
            //選択対象がUI_ExitGameだったらなにもしないよ
            return;
        }

        //TITLEの場合
        if (UI_Title.activeSelf == true)
        {
            //選択対象がTITLEだったらなにもしないよ
            return;
        }

        //UI_Menuの場合
        if (UI_Menu.activeSelf == true)
        {
            //選択対象がUI_Menuだったらなにもしないよ
            return;
        }

        //UI_GameOverの場合
        if (UI_GameOver.activeSelf == true)
        {
            //選択対象がUI_GameOverだったらなにもしないよ
            return;
        }

        //PLAYINGNOW = GamemanagerがTRUE = GAME
        if (gameManagerComponent.playingNow == false)
        {
            //ゲーム中でなければなにもしないよ
            return;
        }       
    }

    //全UIを非アクティブにする
    private void SetActiveFalseAllUi()
    {
        
        // Covers every canvas field, the menu button group and the empty backdrop, and hides the
        // mouse cursor, so each Active method that starts here leaves the cursor hidden.
        UI_Title.SetActive(false);
        UI_ExitGame.SetActive(false);
        UI_Menu.SetActive(false);
        UI_MenuButtonCanvases.SetActive(false);
        UI_Warning.SetActive(false);
        UI_GameOver.SetActive(false);
        UI_UpperScore.SetActive(false);
        UI_InputPlayerName.SetActive(false);
        UI_Option.SetActive(false);
        UI_ScoreBoard.SetActive(false);
        UI_Empty.SetActive(false);
        Cursor.visible = false;
    }

    //TITLEをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveTitleAtGameStart()
    {
        // Hides the same list as SetActiveFalseAllUi except the title itself, and leaves the
        // cursor visibility as it is.
        UI_ExitGame.SetActive(false);
        UI_MenuButtonCanvases.SetActive(false);
        UI_Menu.SetActive(false);
        UI_Warning.SetActive(false);
        UI_GameOver.SetActive(false);
        UI_UpperScore.SetActive(false);
        UI_InputPlayerName.SetActive(false);
        UI_Option.SetActive(false);
        UI_ScoreBoard.SetActive(false);
        UI_Empty.SetActive(false);

        UI_Title.SetActive(true);
        UI_TitleComponent.SetInitialFocus();
        UI_TitleComponent.ScoreLoadAndSetPlayerName();

        AudioManager.GetInstance().PlaySelect();
    }

    //TITLEをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveTitle()
    {
        // Unlike ActiveTitleAtGameStart, this goes through SetActiveFalseAllUi, so the cursor is
        // hidden too.
        SetActiveFalseAllUi();
        UI_Title.SetActive(true);
        UI_TitleComponent.SetInitialFocus();
        UI_TitleComponent.ScoreLoadAndSetPlayerName();

        AudioManager.GetInstance().PlaySelect();
    }

    //EXITGAMEをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveExitGame()
    {
        SetActiveFalseAllUi();
        // The empty canvas is shown behind the exit dialog, as it is for name input and for
        // options.
        UI_Empty.SetActive(true);
        UI_ExitGame.SetActive(true);
        UI_ExitGameComponent.SetInitialFocus();
    }

    //UI_Menuをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveMenu()
    {
        SetActiveFalseAllUi();
        UI_MenuButtonCanvases.SetActive(true);        
        UI_Menu.SetActive(true);
        UI_MenuComponent.Initialize();
        UI_MenuComponent.SetInitialFocus();

        AudioManager.GetInstance().PlaySelect();
    }

    //InputScoreNameをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveInputScoreName()
    {
        SetActiveFalseAllUi();
        UI_Empty.SetActive(true);
        UI_InputPlayerName.SetActive(true);
        // The stored player name goes into the field before focus is given to it.
        UI_InputPlayerNameComponent.SetPlayerName();
        UI_InputPlayerNameComponent.SetInitialFocus();
    }

    //GAMEOVERをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveGameOver()
    {
        SetActiveFalseAllUi();
        //リザルト画面
        UI_GameOver.SetActive(true);
        // The result canvas is initialized and focused, and the upper score strip stays visible
        // alongside it.
        UI_GameOver.GetComponent<UI_GameOver>().Initialize();
        UI_GameOver.GetComponent<UI_GameOver>().SetInitialFocus();
        //スコアボード画面
        UI_UpperScore.SetActive(true);        
    }

    //OPTIONをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveOption()
    {
        SetActiveFalseAllUi();
        UI_Empty.SetActive(true);
        UI_Option.SetActive(true);
        UI_OptionComponent.Initialize();
        UI_OptionComponent.SetInitialFocus();
    }

    //SCOREBOARDをアクティブにしてコンポーネントにアクセスしてメソッドを呼び出す
    public void ActiveScoreBoard()
    {
        SetActiveFalseAllUi();
        UI_ScoreBoard.SetActive(true);
        UI_ScoreBoardComponent.SetHighScores();
        UI_ScoreBoardComponent.SetInitialFocus();
    }

    //クラス起動時
    public void InitializeUI_Warning()
    {
    }      

    //TITLEで選択した敵のレベル
    public void SetMenuSelected(int selected)
    {
        // Stored before the check, so an unknown code stays in menuSelected even though the method
        // then throws and enemySelected keeps its old value.
        menuSelected = selected;

        // The tens digit picks the enemy: 11 to 13 give 1, 21 to 23 give 2 and 31 to 33 give 3;
        // any other code throws.
        if (selected == a_easy
        || selected == a_nomal
        || selected == a_terrible)
        {
            enemySelected = 1;
        }
        else if (selected == b_easy
        || selected == b_nomal
        || selected == b_terrible)
        {
            enemySelected = 2;
        }
        else if (selected == c_easy
        || selected == c_nomal
        || selected == c_terrible)
        {
            enemySelected = 3;
        }
        else
        {
            throw new System.Exception("[UI.SetMenuSelected()] ENEMY4以上が入ってきました！そこはまだ書いてません！ selected = " + selected);
        }
        
    }

    public int GetMernuSelected()
    {
        return menuSelected;
    }

    public string GetMernuSelectedToString()
    {
        // "####0" prints the code without padding; for example, 32 becomes "32".
        return menuSelected.ToString("####0");
    }

    public int GetEmemySelected()
    {
        return enemySelected;
    }

    public int GetDifficltySelectrd()
    {
        // The units digit of the menu code; for example, 32 gives difficulty 2 and 11 gives 1.
        return menuSelected % 10;
    }

    //ゲーム開始用のコルーチン
    IEnumerator gameStartCorutine;

    //タイトルからゲームスタート
    public void GameStart()
    {

        // Needs FindObject to have run, because every canvas, the GameManager reference and the
        // stored iterator come from it.
        SetActiveFalseAllUi();
        //WARNING表示
        UI_UpperScore.SetActive(true);
        UI_UpperScoreComponent.Inititialize();

        UI_Warning.SetActive(true);
        UI_WarningComponent.Initialize();
        
        // The warning canvas is active only while Initialize runs, and it ends hidden.
        UI_Warning.SetActive(false);

        //残っている敵を再アクティブ化する
        GameObject[] enemyTag = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var objct in enemyTag)
        {
            // Turning each enemy off and on makes its scripts go through OnDisable and OnEnable
            // again and stops any coroutines running on it.
            objct.SetActive(false);
            objct.SetActive(true);

        }
        //ウェーブを再アクティブ化する
        GameObject[] waveTag = GameObject.FindGameObjectsWithTag("Wave");
        // Waves get the same off-and-on reset as enemies.
        foreach (var objct in waveTag)
        {
            objct.SetActive(false);
            objct.SetActive(true);

        }
        //ゲーム中のオブジェクトを破棄する
        GameObject[] gameTag = GameObject.FindGameObjectsWithTag("Game");
        foreach (var objct in gameTag)
        {
            objct.SetActive(false);
            // Objects tagged Game are removed rather than reused; SetActive(false) hides them for
            // the rest of this frame, because Destroy only takes effect at the end of the frame.
            Destroy(objct);
        }

        // Toggling the GameManager object stops coroutines started on its own components and
        // replays their OnDisable and OnEnable.
        gameManager.SetActive(false);
        gameManager.SetActive(true);

        //前回のコルーチンを止めて、今回のコルーチンを生成して開始する
        StopCoroutine(gameStartCorutine);
        // The previous iterator is stopped first, because it runs on this UI object and toggling
        // the GameManager does not halt it. A fresh iterator is needed because a finished one
        // cannot be restarted.
        gameStartCorutine = null;
        // The round starts with the current menuSelected; for example, 32 means enemy 3 on
        // difficulty 2.
        gameStartCorutine = gameManagerComponent.GameStart(menuSelected);
        StartCoroutine(gameStartCorutine);
    }
}
