/*
 * Sends log lines to the server through three entry points that differ in URL and form fields. All
 * three go through DB_InsertLog, which posts the form, waits up to 30 seconds in CheckTimeOut and
 * stores the reply in returnText. FindObject must be called first, because it looks up the
 * Manager, ServerConnect and Resource objects by name. Each entry point returns at once while the
 * ServerConnect flag is off, and any error or timeout clears that flag, so after one failure the
 * entry points send nothing more.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//知る限りwwwはむやみに複数立つと挙動がおかしくなるのでSingleton前提とする
public class ServerLog : MonoBehaviour 
{
    //マネージャに出力するためのやつ
    private GameObject manager;
    private Manager ma;

    //サーバー接続フラグがOFFならここの処理を行わない
    private GameObject ServerConnect;
    private ServerConnect ServerConnectCompornent;

    //URL管理はResourceServerURL経由で取る
    private GameObject Resource;
    private ResourceServerURL URL;

    //ログレポートの結果返ってきた文字列を格納するよ
    public string returnText;

    //オブジェクトの取得関係
    public void FindObject()
    {
        // GameObject.Find only sees active objects with exactly these names; if one is missing,
        // the GetComponent call that follows throws.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectCompornent = ServerConnect.GetComponent<ServerConnect>();

        Resource = GameObject.Find("Resource");
        URL = Resource.GetComponent<ResourceServerURL>();

    }

    //呼び出し元から使うログ出力
    public IEnumerator OutputLog3(string ipAddress, string game_version, string log, string client_datetime)
    {
        if (!ServerConnectCompornent.IsConectServer())        
        {
            yield break;
        }
        
        // The URL is built from the server base, then the version segment from Const.CO, then the
        // log path.
        string url = URL.URL_sv + Const.CO.GetServerUrlVersion() + URL.output_log;

        yield return StartCoroutine(AccessInsert3(url, ipAddress, game_version, log, client_datetime));

        //通信切れチェック
        if (!ServerConnectCompornent.IsConectServer())
        {
            ServerConnectCompornent.SetCanNotConnectServer();
        }
    }

    //php Insert呼＋引数では辞書で指定してDB接続処理を行う
    public IEnumerator AccessInsert3(string url, string ipAddress, string game_version, string log, string client_datetime)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        // The dictionary keys become the form field names, so renaming a key changes what the
        // request carries.
        dic.Add("ipAddress", ipAddress);
        dic.Add("game_version", game_version);
        dic.Add("log", log);
        dic.Add("client_datetime", client_datetime);

        yield return StartCoroutine(DB_InsertLog(url, dic));
        yield return 0;
    }

    private string gamenName = "[サーバーログ]";



    //呼び出し元から使うログ出力
    public IEnumerator OutputLog2(string game_version, string log)
    {
        if (!ServerConnectCompornent.IsConectServer())
        {
            yield break;
        }

        //SQLの場所を格納するよ
        string url = URL.URL_SqlPath + URL.SQL_Insert_ibt_log;

        //コルーチンのAccessInsertを読んで始まるの
        yield return StartCoroutine(AccessInsert2(url, game_version, log));
        // returnText holds the reply body, or an empty string when the request failed or timed
        // out.
        Debug.Log("[ServerLog.OutputLog()] Insert結果文字列 " + returnText);

        if (!ServerConnectCompornent.IsConectServer())
        {
            // If the request failed, DB_InsertLog or CheckTimeOut has already cleared the flag;
            // this line only reports it.
            ma.OutputLog2((int)Manager.Log.all, gamenName + "サーバー連携に失敗しました。以降はサーバーに接続しません");
        }
    }

    //対象SQLからDB Insert呼ぶ
    public IEnumerator AccessInsert2(string url, string game_version, string log)
    {
        //連想配列作成
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("log", log);
        dic.Add("game_version", game_version);

        //コルーチンを読んで始まるの
        yield return StartCoroutine(DB_InsertLog(url, dic));

        yield return 0;
    }

    //呼び出し元から使うログ出力
    public IEnumerator OutputLog(string log)
    {
        if (!ServerConnectCompornent.IsConectServer())
        {
            yield break;
        }

        //SQLの場所を格納するよ
        string url = URL.URL_SqlPath + URL.SQL_Insert_ibt_log;

        //コルーチンのAccessInsertを読んで始まるの
        yield return StartCoroutine(AccessInsert(url, log));

        ServerConnectCompornent.IsConectServer();
    }

    //対象SQLからDB Insert呼ぶ
    public IEnumerator AccessInsert(string url, string log)
    {
        //連想配列作成
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("log", log);

        //コルーチンを読んで始まるの
        yield return StartCoroutine(DB_InsertLog(url, dic));

        yield return 0;
    }

    //辞書をフォームにしてサーバーへログを送信する
    private IEnumerator DB_InsertLog(string url, Dictionary<string, string> logParameters)
    {
        // Cleared before sending, so a failed or timed-out insert does not leave an earlier reply
        // behind.
        returnText = "";

        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> param in logParameters)
        {
            form.AddField(param.Key, param.Value);
        }

        WWW www = new WWW(url, form);

        //30秒以上アクセスに反応が無かったらエラーとする
        yield return StartCoroutine(CheckTimeOut(www, 30));

        // After a timeout with no error, the request is still pending, so neither branch runs and
        // returnText stays empty.
        if (www.error != null)
        {
            ServerConnectCompornent.SetCanNotConnectServer();
            ma.OutputLog2((int)Manager.Log.all, gamenName + "サーバー接続に失敗しました");
            Debug.Log("コンソールのみに出力" + gamenName + "接続NGTEXT www.error = " + www.error);
        }
        else if (www.isDone)
        {
            // A completed request turns the shared flag on again.
            ServerConnectCompornent.SetCanConnectServer();
            Debug.Log("コンソールのみに出力" + gamenName + "サーバーログINSERTに成功しました");
            returnText = www.text;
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
            if (Time.time - requestTime < timeout)
            {
                //timeout制限時間以内であれば次のフレームまで待つ
                yield return null;
            }
            else
            {
                //サーバー接続不可にする
                ServerConnectCompornent.SetCanNotConnectServer();
                ma.OutputLog2((int)Manager.Log.all, gamenName + "サーバー連携がタイムアウトしました。以降はサーバーに接続しません");
                break;
            }
            // Each pass waits one frame and then 0.1 seconds, so the timeout is checked at most
            // about ten times a second; with 30 seconds that is roughly 300 checks before it gives
            // up.
            yield return new WaitForSeconds(0.1f);
        }
        // One more frame passes before DB_InsertLog inspects the request.
        yield return null;
    }
}
