/*
 * Fetches the notice text from the server through a chain of coroutines. AccessSelect builds one
 * form field, and SelectInfo posts it and waits in CheckTimeOut. SelectInfo then writes the result
 * into returnText and isSuccessConnect and turns the ServerConnect flag on or off. Start must run
 * before AccessSelect, because it caches the Manager and ServerConnect references that the failure
 * paths use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//知る限りwwwはむやみに複数立つと挙動がおかしくなるのでSingleton前提とする
public class ServerGetInfo : MonoBehaviour
{
    //Unity側初期値が無いから初期設定してやる
    public bool isConnectThisGame;//接続チェック用
    public bool isSuccessConnect; //接続成功フラグ
    public string returnText;     //帰って来た文字列を保管する

    //マネージャに出力するためのやつ
    private GameObject manager;
    private Manager ma;

    //サーバー接続フラグがOFFならここの処理を行わない
    private ServerConnect ServerConnectCompornent;

    private static ServerGetInfo _ServerGetInfo;

    //ServerGetInfo自身への参照をAwake時に行う
    private void Awake()
    {
        _ServerGetInfo = this;
    }

    //外部へのコンポーネントの共有経路として用いる
    public static ServerGetInfo GetInstance()
    {
        return _ServerGetInfo;
    }

    //オブジェクトの取得関係
    private void Start()
    {
        // Resets the public fields here, so values saved in the Inspector do not carry into a run.
        isConnectThisGame = false;
        isSuccessConnect = false;
        returnText = "";
        ma = Manager.GetInstance().GetComponent<Manager>();
        // Relies on ServerConnect.Awake having stored its instance; Awake runs before any Start
        // for objects that are active at load.
        ServerConnectCompornent = ServerConnect.GetInstance().GetComponent<ServerConnect>();
    }

    //お知らせを取得する
    public IEnumerator AccessSelect(string url)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();           //パート1 辞書を作成する
        //パート2 ゲームバージョンが一致する場合だけ取得する
        dic.Add("whereKu", " WHERE game_version = '" + Const.CO.GetServerInfoVersion() + "'");        

        //パート3 辞書を指定して接続処理を行う
        yield return StartCoroutine(SelectInfo(url, dic));                            //     

        //パート4 終了
        yield return 0;
    }

    //辞書の条件でサーバーから情報を取得し、returnTextに格納する
    private IEnumerator SelectInfo(string url, Dictionary<string, string> whereKu)
    {
        // Cleared first, so a request that fails or times out leaves an empty returnText and a
        // false success flag rather than the previous result.
        returnText = "";
        isSuccessConnect = false;
        //パート1 辞書が引数に入って来るのでここで、Fieldにパラメータとして格納する        
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> param in whereKu)                      //辞書のパラメータを順に取得する
        {                                                                            //どのパラメータを作る      
            form.AddField(param.Key, param.Value);                                    //form.AddField(Key属性, Value属性) 属性 == name属性
        }

        //パート2 www取得してパート3に送る
        WWW www = new WWW(url, form);                                                //アクセス結果をローカル変数に格納する
        //タイムアウトの時間指定してるのはココ、⇩
        yield return StartCoroutine(CheckTimeOut(www, 2));                          //パート3 2秒以上アクセスに反応が無かったらエラーとする

        //パート4 アクセスエラーチェック        
        //www.errorとは、サーバーがコネクションの確立を拒否し、404エラーなどを返した場合を指す。
        if (www.error != null)                                                       //アクセスエラーが無かったか確認
        {            
            // An error response clears the shared flag, so components that check ServerConnect
            // skip their requests after this.
            ServerConnectCompornent.SetCanNotConnectServer();
            isSuccessConnect = false;            
            ma.OutputLog2((int)Manager.Log.all, gamenName + "通信エラー www.error=" + www.error);
        }
        else if (www.isDone)
        {
            //通信に成功したのでサーバー接続可能フラグを立てる
            ServerConnect.GetInstance().SetCanConnectServer();

            // Reached only when the request finished without an error; the raw body is kept for
            // the caller to read.
            returnText = www.text;                                                   //返って来た情報をString型で格納し、次のクラスで参照できるようにする
            isSuccessConnect = true;

            Debug.Log("コンソールのみ" + gamenName + "www.text=" + www.text);

            ma.OutputLog2((int)Manager.Log.all, gamenName + "お知らせ取得完了");
        }
    }

    //アクセスのタイムアウト処理
    private IEnumerator CheckTimeOut(WWW www, float timeout)
    {
        //開始時点の時刻を保持する
        float requestTime = Time.time;
        //接続が完了できるまで待つ
        while (!www.isDone)
        {
            //アクセス開始時間と現在時刻を比較する
            if (Time.time - requestTime < timeout)
            {
                //timeout制限時間以内であれば次のフレームまで待つ
                yield return null;
            }
            else
            {

                //サーバー接続不可にする
                ServerConnectCompornent.SetCanNotConnectServer();

                // The failure is marked here because SelectInfo's branches are both skipped while
                // the request is still pending.
                isSuccessConnect = false;

                //Time.time = 経過時間 requestTime = 開始時間 timeout = タイムアウト
                
                ma.OutputLog2((int)Manager.Log.all, gamenName + "通信タイムアウト " + timeout.ToString("0.0") + "秒 待った");
                
                // Example: the request starts at Time.time 10.0 with a timeout of 2; frames keep
                // waiting until Time.time reaches 12.0, then the loop ends with the request still
                // pending.
                break;
            }
        }
        // One more frame passes before control returns to SelectInfo.
        yield return null;
    }

    private string gamenName = "[お知らせ取得]";
}
