/*
 * Shows the results screen after a run. FindObject caches the manager, UI, score, server-score and
 * button controller components and every text object. Initialize fills in the times and hit count
 * and toggles the record and network banners, and Update maps keys to the button controller. Call
 * FindObject before Initialize and SetInitialFocus, because all three use references that only
 * FindObject sets. Score values come from the Score component and send status comes from the
 * ServerScore component; this class only reads them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームオーバー画面スクリプト
/// </summary>
public class UI_GameOver : MonoBehaviour{

    /// <summary>
    /// マネージャーオブジェクト
    /// </summary>
    GameObject manager;


    /// <summary>
    /// マネージャーコンポーネント
    /// </summary>
    Manager ma;


    /// <summary>
    /// UIオブジェクト
    /// </summary>
    GameObject UI;


    /// <summary>
    /// UIコンポーネント
    /// </summary>
    UI UIComponent;


    /// <summary>
    /// スコアオブジェクト
    /// </summary>
    GameObject Score;


    /// <summary>
    /// スコアコンポーネント
    /// </summary>
    Score ScoreComponent;


    /// <summary>
    /// ゲームオーバー画面ボタンコントローラーオブジェクト
    /// </summary>
    GameObject UI_GameOverButtonController;


    /// <summary>
    /// ゲームオーバー画面ボタンコントローラーコンポーネント
    /// </summary>
    UI_GameOverButtonController UI_GameOverButtonControllerComponent;


    /// <summary>
    /// ゲーム新記録達成表示オブジェクト
    /// </summary>
    GameObject UI_GameOverNewRecord;


    /// <summary>
    /// スコア送信成功表示オブジェクト
    /// </summary>
    GameObject UI_GameOverScoreSend;


    /// <summary>
    /// ゲームレベル表示オブジェクト
    /// </summary>
    GameObject UI_GameOverLevel;


    /// <summary>
    /// ゲーム名オブジェクト
    /// </summary>
    GameObject UI_GameOverName;


    /// <summary>
    /// ベースタイムタイムオブジェクト
    /// </summary>
    GameObject UI_GameOverBaseTimeTime;


    /// <summary>
    /// 被弾数オブジェクト
    /// </summary>
    GameObject UI_GameOverBombedNumber;


    /// <summary>
    /// ペナルティタイムタイムオブジェクト
    /// </summary>
    GameObject UI_GameOverPenaltyTimeTime;


    /// <summary>
    /// タイムオブジェクト
    /// </summary>
    GameObject UI_GameOverTimeTime;


    /// <summary>
    /// ベストタイムオブジェクト
    /// </summary>
    GameObject UI_GameOverBestTimeTime;


    /// <summary>
    /// サーバーコネクトオブジェクト
    /// </summary>
    GameObject ServerConnect;


    /// <summary>
    /// サーバーコネクトサーバースコアコンポーネント
    /// </summary>
    ServerScore ServerConnectServerScore;


    /// <summary>
    /// ネットワークエラー切断オブジェクト
    /// </summary>
    GameObject UI_GameOverNetworkError;


    /// <summary>
    /// Updateメソッド
    /// </summary>
    void Update(){


        // コントローラーのBキーでキャンセル
        if(Input.GetButtonDown("UI Cancel")){
            // Each branch returns, so at most one action runs per frame, with priority controller
            // cancel, then R, Escape, and S.
            UI_GameOverButtonControllerComponent.Button2Click();
            return;
        }


        // Rキーでリトライ！
        if(Input.GetKeyDown(KeyCode.R)){
            // R restarts through the controller's retry handler, the same path as clicking the
            // retry button.
            UI_GameOverButtonControllerComponent.Button1Click();
            return;
        }


        // Escキーでキャンセル
        if(Input.GetKeyDown(KeyCode.Escape)){
            UI_GameOverButtonControllerComponent.Button2Click();
            return;
        }

        // Sキーでランキング
        if(Input.GetKeyDown(KeyCode.S)){
            // S opens the score board page via Button3Click.
            UI_GameOverButtonControllerComponent.Button3Click();
            return;
        }
    }




    /// <summary>
    /// オブジェクト取得メソッド
    /// </summary>
    public void FindObject(){

        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();

        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerScore = ServerConnect.GetComponent<ServerScore>();

        UI_GameOverButtonController = GameObject.Find("UI_GameOverButtonController");

        UI_GameOverButtonControllerComponent = UI_GameOverButtonController.GetComponent<UI_GameOverButtonController>();
        // The controller is initialised here, so its own references exist before Update can
        // forward any key press to it.
        UI_GameOverButtonControllerComponent.FindObject();


        UI_GameOverNewRecord = GameObject.Find("UI_GameOverNewRecord");
        UI_GameOverScoreSend = GameObject.Find("UI_GameOverScoreSend");
        UI_GameOverNetworkError = GameObject.Find("UI_GameOverNetworkError");


        UI_GameOverLevel = GameObject.Find("UI_GameOverLevel");  


        UI_GameOverName = GameObject.Find("UI_GameOverName");


        UI_GameOverBaseTimeTime = GameObject.Find("UI_GameOverBaseTimeTime");
        UI_GameOverBombedNumber = GameObject.Find("UI_GameOverBombedNumber");
        UI_GameOverPenaltyTimeTime = GameObject.Find("UI_GameOverPenaltyTimeTime");

        UI_GameOverTimeTime = GameObject.Find("UI_GameOverTimeTime");
        // All these lookups use GameObject.Find, which only returns active objects, so the result
        // screen must be active when FindObject runs.
        UI_GameOverBestTimeTime = GameObject.Find("UI_GameOverBestTimeTime");
    }




    /// <summary>
    /// 画面を初期化するメソッド
    /// </summary>
    public void Initialize(){



        // サーバスコアサーバーの処理状況で各要素の表示非表示を設定
        SetAnnounce();




        // ゲーム名の表示
        ma.OutputLog2(1, gamenName+"ServerScoreの結果 IsHiScore="+ServerConnectServerScore.IsHiScore+" IsConectServer="+ServerConnectServerScore.IsConectServer + " IsSendSuccess=" + ServerConnectServerScore.IsSendSuccess);

        // The game number shown comes from the UI component, not from the Score component.
        UI_GameOverName.GetComponent<Text>().text = "DESTROYD  ENEMY"+UIComponent.GetGameNameToInt();




        // ベースタイムの表示

        var time                 = ScoreComponent.GetTime();// 目標数を正常に倒すまでに掛かった時間

        var bomberd              = ScoreComponent.GetBomberd();// その間弾を被弾した回数

        float penaltyTime        = ScoreComponent.GetPenaltyTime();// ペナルティタイム

        // Base time is the run time with the penalty removed: a time of 12.500 with a 2.000
        // penalty gives 10.500.
        float baseTime           = time - penaltyTime;// time (-) penaltyTime

        float upperScoreBestTime = ScoreComponent.GetUpperScoreBestTime();

        // The best time field shows this value, not upperScoreBestTime; upperScoreBestTime only
        // appears in the log below.
        float lastHightScoreTime = ScoreComponent.GetLastHightScoreTime();

        // コンソールにログ
        ma.OutputLog2(1, gamenName + "Game" + UIComponent.GameNo + " ベースタイム=" + baseTime + " 被弾数=" + bomberd + " ペナルティタイム=" + penaltyTime + " タイム=" + time.ToString("0.000") + " ベストタイム=" + upperScoreBestTime.ToString("0.000")+" playerName="+ScoreComponent.GetPlayerName());

        // "##0.000" always keeps at least one integer digit and three decimals, so 0.5 shows as
        // 0.500.
        UI_GameOverBaseTimeTime.GetComponent<Text>().text = baseTime.ToString("##0.000") + "秒";
        UI_GameOverBombedNumber.GetComponent<Text>().text = bomberd.ToString() + "回";

        // Zero is written out by hand because the "###.000" format has no required integer digit
        // and would render zero as .000.
        if(penaltyTime == 0){
            UI_GameOverPenaltyTimeTime.GetComponent<Text>().text = "+ 0.000秒";
        }else{
            UI_GameOverPenaltyTimeTime.GetComponent<Text>().text = "+ " + penaltyTime.ToString("###.000") + "秒";
        }

        UI_GameOverTimeTime.GetComponent<Text>().text = time.ToString("##0.000")+"秒";

        // A zero last high score time is taken to mean there is no record yet, so dashes are shown
        // instead of a number.
        if(lastHightScoreTime == 0){
            UI_GameOverBestTimeTime.GetComponent<Text>().text = "ーーー"+ " 秒";
        }else{
            UI_GameOverBestTimeTime.GetComponent<Text>().text = lastHightScoreTime.ToString("##0.000")+"秒";
        }
    }



    /// <summary>
    /// 各Objectを表示非表示にするメソッド
    /// </summary>
    private void SetAnnounce(){

        // ハイスコアオブジェクトの表示非表示
        if(ScoreComponent.IsHiScore){
            // The record flag tested here comes from the Score component, while the log in
            // Initialize prints the ServerScore flag of the same name.
            UI_GameOverNewRecord.SetActive(true);

            // サーバスコア送信成功のオブジェクト表示非表示
            if(ServerConnectServerScore.IsConectServer){

                // Only a connected server with a successful send shows the sent banner; a failed
                // send and no connection both show the network error instead.
                if(ServerConnectServerScore.IsSendSuccess){
                    UI_GameOverScoreSend.SetActive(true);
                    UI_GameOverNetworkError.SetActive(false);

                }else{
                    UI_GameOverScoreSend.SetActive(false);
                    UI_GameOverNetworkError.SetActive(true);
                }

            }else{

                UI_GameOverScoreSend.SetActive(false);
                UI_GameOverNetworkError.SetActive(true);
            }

        }else{
            // Without a new record all three banners are hidden, whatever the server state.
            UI_GameOverNewRecord.SetActive(false);
            UI_GameOverScoreSend.SetActive(false);
            UI_GameOverNetworkError.SetActive(false);
        }
        
    }




    /// <summary>
    /// 初期フォーカスを設定
    /// </summary>
    public void SetInitialFocus(){
        // Delegates to the controller, which selects the retry button.
        UI_GameOverButtonControllerComponent.SetInitialFocus();
    }




    /// <summary>
    /// 出力ログの名称定義
    /// </summary>
    string gamenName = "[スコア表示画面]";
}
