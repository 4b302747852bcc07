/*
 * Handles clicks on the menu screen. OnClick, inherited from UI_BaseButtonController, receives the
 * clicked object's name and remembers that object for later focus. It then returns to the title,
 * opens the score board page, or reads a game number from the name's last four characters and
 * starts that game through the UI component. FindObject must run before ButtonCancelClick or the
 * score board handler, which use the components it caches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;





/// <summary>
/// メニュー画面ボタンのコントローラスクリプト
/// </summary>
public class UI_MenuButtonController : UI_BaseButtonController{

    /// <summary>
    /// 最初にフォーカスするボタン
    /// </summary>
    [SerializeField]
    private GameObject initialSelectButton;


    /// <summary>
    /// 最後にフォーカスしていたボタン
    /// </summary>
    [SerializeField]
    private GameObject lastSelectButton;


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
    /// リソースサーバURLオブジェクト
    /// </summary>
    GameObject ResourceServerURL;


    /// <summary>
    /// リソースサーバURLコンポーネント
    /// </summary>
    ResourceServerURL URL;


    /// <summary>
    /// オブジェクトを探すメソッド
    /// </summary>
    public void FindObject(){

        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        ResourceServerURL = GameObject.Find("Resource");
        URL = ResourceServerURL.GetComponent<ResourceServerURL>();
    }




    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){

        // 最後にフォーカスしていたボタンがnullならイニシャルフォーカス
        if(lastSelectButton == null){
            
            // With no remembered button, the serialized initial button is selected; OnSelect with
            // no event data then puts it into its selected state.
            EventSystem.current.SetSelectedGameObject(initialSelectButton);
            initialSelectButton.GetComponent<Button>().OnSelect(null);
        }else{
            EventSystem.current.SetSelectedGameObject(lastSelectButton);
            lastSelectButton.GetComponent<Button>().OnSelect(null);
        }
    }




    /// <summary>
    /// ボタンをクリックしたときの処理
    /// </summary>
    /// <param name="objectName">クリックされたオブジェクトの名前</param>
    protected override void OnClick(string objectName){


        // Manager and UI are looked up again on every click, though the URL component used by the
        // score board handler still comes only from FindObject.
        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();


        // 最後にフォーカスしていたボタンを入れ替え
        lastSelectButton = GameObject.Find(objectName);


        ma.OutputLog2(1, gamenName + "ボタン"+ objectName +"押下");


        // The fixed names are checked before the numeric parse, because their last four characters
        // are not digits and would reach the exception below.
        if(buttonObjectNameCancel.Equals(objectName)){
            ButtonCancelClick();
            return;
        }



        if(buttonObjectNameWeb.Equals(objectName)){
            Button14Click();
            return;
        }







        // A name ending in 0003 gives the string "0003", which parses as 3; a name shorter than
        // four characters makes Substring throw instead.
        string objectNameSubstring = SubStringRight(objectName, 4);



        int intObjectNameSubstring;
        if(int.TryParse(objectNameSubstring, out intObjectNameSubstring)){

            // GameNo is given the four-character string itself, leading zeros included, not the
            // parsed integer.
            UIComponent.GameNo = objectNameSubstring;

            UIComponent.GameStart();

        }else{
            throw new System.Exception("[UI_MenuButtonController.OnClick()]"+"何かおかしいです！ objectName="+objectName);   
        }
    }




    /// <summary>
    /// 変数 buttonName を一番右の数文字出力する
    /// </summary>
    /// <param name="buttonName"> 出力したい文字 </param>
    private string SubStringRight(string buttonName, int digit){
        // Takes the last digit characters: for "ABCDEF" and 4 it starts at index 2 and returns
        // "CDEF".
        return buttonName.Substring(buttonName.Length - digit, digit);
    }




    /// <summary>
    /// ウェブボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectNameWeb = "UI_MenuScoreBoard";








    /// <summary>
    /// ウェブボタン1が押されたら開く
    /// </summary>
    private void Button14Click(){
        ma.OutputLog2(1, gamenName + "スコアボード1押下");
        // The score board button opens the URL_ScoreBoardEnemy1Easy address.
        Application.OpenURL(URL.URL_ScoreBoardEnemy1Easy);
    }


    /// <summary>
    /// ウェブボタン2が押されたら開く
    /// </summary>
    private void Button24Click(){
        ma.OutputLog2(1, gamenName + "スコアボード2押下");
        Application.OpenURL(URL.URL_ScoreBoardEnemy2Easy);
    }



    /// <summary>
    /// ウェブボタン3が押されたら開く
    /// </summary>
    private void Button34Click(){
        ma.OutputLog2(1, gamenName + "スコアボード3押下");
        Application.OpenURL(URL.URL_ScoreBoardEnemy3Easy);
    }






    /// <summary>
    /// キャンセルボタンのオブジェクト名の定義
    /// </summary>
    string buttonObjectNameCancel = "UI_MenuCancel";


    /// <summary>
    /// キャンセルボタンが押されたらタイトル画面へ戻る
    /// </summary>
    public void ButtonCancelClick(){
        ma.OutputLog2(1, gamenName + "キャンセル押下");
        // A cancel click, the controller cancel button and Escape in UI_Menu all end here and
        // return to the title screen.
        UIComponent.ActiveTitle();
    }




    /// <summary>
    /// 出力ログの名称定義
    /// </summary>
    string gamenName = "[メニュー]";
}
