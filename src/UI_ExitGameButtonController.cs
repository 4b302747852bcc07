/*
 * Handles the exit-game screen's two buttons. OnClick, inherited from UI_BaseButtonController,
 * maps a clicked object name to Button1Click, which logs and quits, or to Button2Click, which logs
 * and returns to the title. FindObject must run first, because both handlers log through the
 * Manager component it caches and SetInitialFocus needs the cancel button it finds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// ゲーム終了画面ボタンのコントローラスクリプト
/// </summary>
public class UI_ExitGameButtonController : UI_BaseButtonController{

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
    /// タイトルボタン
    /// </summary>
    GameObject UI_Title;


    /// <summary>
    /// ゲーム終了キャンセルボタン
    /// </summary>
    GameObject UI_ExitGameCancel;


    /// <summary>
    /// オブジェクトを探すメソッド
    /// </summary>
    public void FindObject(){
        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        UI_Title = GameObject.Find("UI_Title");
        UI_ExitGameCancel = GameObject.Find("UI_ExitGameCancel");
    }




    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){
        EventSystem.current.SetSelectedGameObject(UI_ExitGameCancel);
        // The selection is set in the event system, and the button's OnSelect is also called
        // directly with no event data, so the button enters its selected state.
        UI_ExitGameCancel.GetComponent<Button>().OnSelect(null);
    }




    /// <summary>
    /// ボタンをクリックしたときの処理
    /// </summary>
    /// <param name="objectName">クリックされたオブジェクトの名前</param>
    protected override void OnClick(string objectName){

        // The UI component is looked up again on every click, so Button2Click uses the one found
        // at click time.
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        if(buttonObjectNameExitGame.Equals(objectName)){
            Button1Click();
            return;
        }

        if(buttonObjectNameExitGameCancel.Equals(objectName)){
            Button2Click();
            return;
        }

        // Any object name other than the two defined below ends here with an exception.
        throw new System.Exception("[UI_ExitGameButtonController.OnClick()]"+"Not implemented!!");
    }




    /// <summary>
    /// ゲーム終了ボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectNameExitGame = "UI_ExitGameButton";




    /// <summary>
    /// ゲーム終了ボタンが押されたら呼ばれるメソッド
    /// </summary>
    public void Button1Click(){
        ma.OutputLog2(1, gamenName + "ゲーム終了ボタン押下");
        // Application.Quit has no effect when running inside the Unity Editor; the log line above
        // is written either way.
        Application.Quit();
    }




    /// <summary>
    /// ゲーム終了キャンセルボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectNameExitGameCancel = "UI_ExitGameCancel";




    /// <summary>
    /// ゲーム終了キャンセルボタンが押されたら呼ばれるメソッド
    /// </summary>
    public void Button2Click(){
        ma.OutputLog2(1, gamenName + "キャンセルボタン押下");
        UIComponent.ActiveTitle();
    }




    /// <summary>
    /// 出力ログの名称定義
    /// </summary>
    string gamenName = "[ゲーム終了画面]";
}
