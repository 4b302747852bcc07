/*
 * Handles the result screen's retry, back-to-menu and score board buttons. They are reached both
 * by clicks that OnClick dispatches by name and by UI_GameOver's key bindings, which call
 * Button1Click, Button2Click and Button3Click directly. FindObject must run first, because every
 * handler logs through the cached Manager component, and SetInitialFocus and Button3Click rely on
 * the retry button and URL component it finds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// ゲームオーバー画面ボタンのコントローラスクリプト
/// </summary>
public class UI_GameOverButtonController : UI_BaseButtonController{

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
    /// リソースサーバURLオブジェクト
    /// </summary>
    GameObject ResourceServerURL;


    /// <summary>
    /// リソースサーバURLコンポーネント
    /// </summary>
    ResourceServerURL URL;


    /// <summary>
    /// ゲームオーバーリトライボタン
    /// </summary>
    GameObject UI_GameOverRetry;


    /// <summary>
    /// オブジェクトを見つけるメソッド
    /// </summary>
    public void FindObject(){
        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();
        UI = GameObject.Find("UI");
        ResourceServerURL = GameObject.Find("Resource");
        URL = ResourceServerURL.GetComponent<ResourceServerURL>();

        UI_GameOverRetry = GameObject.Find("UI_GameOverRetry");
    }


    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){
        EventSystem.current.SetSelectedGameObject(UI_GameOverRetry);
        // Calling OnSelect with no event data puts the retry button into its selected state, in
        // addition to the event system selection.
        UI_GameOverRetry.GetComponent<Button>().OnSelect(null);
    }




    /// <summary>
    /// ボタンをクリックしたときの処理
    /// </summary>
    /// <param name="objectName">クリックされたオブジェクトの名前</param>
    protected override void OnClick(string objectName){


        if(buttonObjectName1.Equals(objectName)){
            Button1Click();
            return;
        }

        if(buttonObjectName2.Equals(objectName)){
            Button2Click();
            return;
        }

        if(buttonObjectName3.Equals(objectName)){
            Button3Click();
            return;
        }

        // Any object name that matches none of the three defined names ends here with an
        // exception.
        throw new System.Exception("[UI_MenuButtonController.OnClick()]"+"Not implemented!!");
    }




    /// <summary>
    /// リトライボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectName1 = "UI_GameOverRetry";




    /// <summary>
    /// リトライボタンが押されたら
    /// </summary>
    public void Button1Click(){
        // Retry starts the game again with whatever game number the UI component already holds,
        // then hides the result screen. The screen is found by name, which works only while it is
        // still active.
        ma.OutputLog2(1, gamenName + "リトライ押下");

        // UIに格納した番号からゲーム開始
        GameObject.Find("UI").GetComponent<UI>().GameStart();


        // スコア画面非表示
        GameObject.Find("UI_GameOver").SetActive(false);
    }




    /// <summary>
    /// メニューへボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectName2 = "UI_GameOverBackToMenu";


    /// <summary>
    /// メニューへボタンが押されたらメニュー画面へ移動する。
    /// </summary>
    public void Button2Click(){
        ma.OutputLog2(1, gamenName + "メニューへ押下");

        // ゲームマネージャのコルーチンを終了する。
        GameObject.Find("GameManager").GetComponent<GameManager>().StopAllCoroutines();

        // The menu is shown only after all coroutines on the GameManager component have been
        // stopped.
        GameObject.Find("UI").GetComponent<UI>().ActiveMenu();
    }




    /// <summary>
    /// スコアボードボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectName3 = "UI_GameOverScoreBoard";


    /// <summary>
    /// スコアボードボタンが押されたら
    /// </summary>
    public void Button3Click(){
        ma.OutputLog2(1, gamenName + "スコアボード押下");
        // The same score board address is opened whichever game was just played.
        Application.OpenURL(URL.URL_ScoreBoardEnemy1Easy);
    }






    /// <summary>
    /// 出力ログの名称定義
    /// </summary>
    string gamenName = "[スコア表示画面]";
}
