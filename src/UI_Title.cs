/*
 * Runs the title screen. It replaces the version label at start, maps keyboard shortcuts and the
 * cancel input to the title button controller, and fetches the notice text from the server.
 * FindObject must run first, since Update, SetInfo and SetInitialFocus use the components it
 * caches by object name. SetInfo is a coroutine: it waits for ServerGetInfo's request, then shows
 * either the server text or a fixed offline notice and tells ServerConnect the server cannot be
 * reached.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Titleを司る
/// </summary>
public class UI_Title : MonoBehaviour
{
    private GameObject manager;
    private string gamenName = "[タイトル]";

    private GameObject UI_TitleButtonController;
    private UI_TitleButtonController UI_TitleButtonControllerComponent;

    private GameObject Resource;
    private ResourceServerURL URL;

    private GameObject Score;
    private Score ScoreComponent;

    private GameObject UI_TitleOshiraseOshiraseText;
    private Text UI_TitleOshiraseOshiraseTextText;

    private GameObject ServerConnect;
    private global::ServerConnect ServerConnectServerConnect;

    private ServerGetInfo ServerGetInfoComponent;

    /// <summary>
    ///  画面上の表示用
    /// </summary>
    [SerializeField]
    private GameObject UI_TitleOshiraseVersion;

    /// <summary>
    /// The shown text is "Version" followed directly by Const.CO.GetDisplayVersion, with no space
    /// between them.
    /// </summary>
    private void Start()
    {
        // ゲーム起動画面に表示しているダミーと差し替える
        this.UI_TitleOshiraseVersion.GetComponent<Text>().text = "Version" + Const.CO.GetDisplayVersion();
    }

    /// <summary>
    /// 「コントローラのどれかのキー」を取得出来ない
    /// ので、暫定対応
    /// </summary>
    void OnGUI()
    {
        // Update()だと、どのタイミングで押しているか検知出来ないので、
        // OnGUI()でアクセスして、キー入力を検知
        // Unity上の問題らしい
        if (Input.anyKeyDown)
        {
            // Enum.GetValues yields every KeyCode, so each key-down event scans the whole enum.
            // The loop stops at the first key reported down and changes no state.
            foreach (object i in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown((KeyCode)i))
                {
                    return;
                }
            }
        }

    }

    private void Update()
    {

        // Cancel input and Escape both go to Button4Click. Escape and the letter keys form one
        // else-if chain, so only the first match in the order Escape, G, S, N, W, T, D, O acts in
        // a frame.
        if (Input.GetButtonDown("UI Cancel"))
        {
            UI_TitleButtonControllerComponent.Button4Click();
        }

        // キー入力による戻るボタン
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UI_TitleButtonControllerComponent.Button4Click();
        }
        else if (Input.GetKeyDown(KeyCode.G))
        { // もしも「G」キーが押されたら
            UI_TitleButtonControllerComponent.Button1Click();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        { // もしも「S」キーが押されたら
            UI_TitleButtonControllerComponent.Button2Click();
        }
        else if (Input.GetKeyDown(KeyCode.N))
        { // もしも「N」キーが押されたら
            UI_TitleButtonControllerComponent.Button3Click();
        }
        else if (Input.GetKeyDown(KeyCode.W))
        { // もしも「W」キーが押されたら
            UI_TitleButtonControllerComponent.Button5Click();
        }
        else if (Input.GetKeyDown(KeyCode.T))
        { // もしも「T」キーが押されたら
            UI_TitleButtonControllerComponent.Button6Click();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        { // もしも「D」キーが押されたら
            UI_TitleButtonControllerComponent.Button7Click();
        }
        else if (Input.GetKeyDown(KeyCode.O))
        {
            UI_TitleButtonControllerComponent.Button8Click();
        }
    }

    /// <summary>
    /// ゲームオブジェクトを見つけていく
    /// </summary>
    public void FindObject()
    {
        this.manager = GameObject.Find("Manager");

        this.UI_TitleButtonController = GameObject.Find("UI_TitleButtonController");
        UI_TitleButtonControllerComponent = this.UI_TitleButtonController.GetComponent<UI_TitleButtonController>();
        // The controller's own references are resolved here, before this screen's handlers start
        // delegating to it.
        UI_TitleButtonControllerComponent.FindObject();

        this.Resource = GameObject.Find("Resource");
        this.URL = Resource.GetComponent<ResourceServerURL>();

        this.Score = GameObject.Find("Score");
        ScoreComponent = this.Score.GetComponent<Score>();

        this.UI_TitleOshiraseOshiraseText = GameObject.Find("UI_TitleOshiraseOshiraseText");
        UI_TitleOshiraseOshiraseTextText = UI_TitleOshiraseOshiraseText.GetComponent<Text>();

        this.ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerConnect = this.ServerConnect.GetComponent<ServerConnect>();

        // ServerGetInfo is reached through its static instance rather than by a name lookup.
        ServerGetInfoComponent = ServerGetInfo.GetInstance().GetComponent<ServerGetInfo>();
    }


    public void ScoreLoadAndSetPlayerName()
    {
        // Only reloads the stored scores through Score; nothing else is set here.
        ScoreComponent.Load();
    }

    public IEnumerator SetInfo()
    {
        // The request URL is the server base, the server URL version and the select path, joined
        // directly in that order.
        string url =  URL.URL_sv + Const.CO.GetServerUrlVersion() + URL.SQL_Select_lbt_info;
        // Yielding the nested coroutine waits until AccessSelect finishes, so isSuccessConnect and
        // returnText are read only after the request. SetInfo itself has to be started with
        // StartCoroutine.
        yield return StartCoroutine(ServerGetInfoComponent.AccessSelect(url));

        if (ServerGetInfoComponent.isSuccessConnect)
        {
            this.UI_TitleOshiraseOshiraseTextText.text = ServerGetInfoComponent.returnText;
        }
        else
        {
            this.UI_TitleOshiraseOshiraseTextText.text =
                "　サーバーに接続できませんでした。" + "\r\n" +
                "　スコアはサーバーに送信されません。" + "\r\n" +
                "　ゲームは普通にプレイできます。";

            // After showing the fallback text, ServerConnect is marked as unable to reach the
            // server.
            ServerConnectServerConnect.SetCanNotConnectServer();
        }
    }

    /// <summary>
    /// 初期フォーカス設定
    /// </summary>
    public void SetInitialFocus()
    {
        UI_TitleButtonControllerComponent.SetInitialFocus();
    }

    /// <summary>
    /// titleButton7
    /// ゲーム修了
    /// </summary>
    public void QiteGame()
    {
        // Application.Quit is ignored in the Unity Editor and only ends a built player.
        Application.Quit();
    }
}
