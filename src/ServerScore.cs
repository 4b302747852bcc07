/*
 * Posts the player's score to the server when it is a high score and the ServerConnect flag allows
 * it. FindObject must run first: it finds Manager, UI, Resource and Score by name, takes
 * ServerConnect from this same GameObject and caches the post URL. Access records how far it got
 * in IsHiScore, then IsConectServer, then IsSendSuccess, so a caller can tell a skipped send from
 * a failed one. Post sends the form with a 3-second limit, and an error or a timeout clears the
 * shared flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;


//知る限りwwwはむやみに複数立つと挙動がおかしくなるのでSingleton前提とする
public class ServerScore : MonoBehaviour
{
    public bool IsHiScore { get; private set; }     //サーバ連携対象かどうか
    public bool IsConectServer { get; private set; }//サーバーに連絡が取れたかどうか
    public bool IsSendSuccess { get; private set; } //サーバーに送信成功したかどうか

    //マネージャに出力するためのやつ
    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private UI UIComponent;

    //URL管理はResourceServerURL経由で取る
    private GameObject Resource;
    private ResourceServerURL ResourceServerURL;

    private GameObject Score;
    private Score scoreComponrnt;

    //サーバー接続フラグがOFFならここの処理を行わない
    private ServerConnect ServerConnectServerConnect;

    private string message;

    private string serverAddress;

    public Text ResultText_;
    public Text InputText_;

    //オブジェクトの取得関係
    public void FindObject()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        Resource = GameObject.Find("Resource");
        ResourceServerURL = Resource.GetComponent<ResourceServerURL>();

        Score = GameObject.Find("Score");
        scoreComponrnt = Score.GetComponent<Score>();

        ServerConnectServerConnect = GetComponent<ServerConnect>();

        // The address is read only once, here, so a later change on ResourceServerURL does not
        // reach Access.
        serverAddress = ResourceServerURL.URL_ServerScorePost;
    }

    //ハイスコアならスコアをサーバーへ送信する
    public IEnumerator Access()
    {
        
        // All three flags are reset first, so results from an earlier call do not leak into this
        // one.
        IsHiScore = false;
        IsConectServer = false;
        IsSendSuccess = false;

        //実行ログ出力
        ma.OutputLog2((int)Manager.Log.all, gamenName + "サーバースコア登録処理開始");

        //HiScoreでない場合は何もしない
        if (!scoreComponrnt.IsHiScore)
        {            
            yield break;
        }
        IsHiScore = true;

         //サーバー接続できてない場合は何もしない
        if (!ServerConnectServerConnect.IsConectServer())
        {            
            ma.OutputLog2((int)Manager.Log.all, gamenName + "サーバー接続できないのでスコアを送信せず終了します");
            yield break;
        }
        IsConectServer = true;

        //連想配列作成
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("client_version", Const.CO.GetServerScoreVersion());
        // GameNo is parsed as an integer; for example, "0000" becomes 0 and is sent as "0".
        int enemy_id = UIComponent.GetGameNameToInt();
        dic.Add("enemy_id", enemy_id.ToString());
        int difficulty_id = 0;
        // difficulty_id is fixed at 0, and the "####0" format prints it as "0" rather than as an
        // empty string.
        dic.Add("difficulty_id", difficulty_id.ToString("####0"));
        string player_name = scoreComponrnt.GetPlayerName();
        dic.Add("player_name", player_name);
        // Three decimals are always written; for example, a time of 12.5 becomes "12.500".
        string score_time = scoreComponrnt.GetTime().ToString("######0.000");
        dic.Add("score_time", score_time);
        string score_bomberd = scoreComponrnt.GetBomberd().ToString("####0");
        dic.Add("score_bomberd", score_bomberd);
        // Uses the device's local clock, written as year-month-day and a 24-hour
        // hour:minute:second.
        string play_date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        dic.Add("play_date", play_date);

        //送信はコルーチンで行う
        yield return StartCoroutine(Post(serverAddress, dic));

        //終了おまじない
        yield return 0;
    }

    private IEnumerator Post(string url, Dictionary<string, string> post)
    {
        
        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        
        WWW www = new WWW(url, form);

        yield return StartCoroutine(CheckTimeOut(www, 3));

        // When the 3 seconds pass with no error and no reply, neither branch runs and
        // IsSendSuccess stays false.
        if (www.error != null)
        {            
            ServerConnectServerConnect.SetCanNotConnectServer();
            ma.OutputLog2((int)Manager.Log.all, gamenName + "スコアのサーバー送信に失敗しました。以降サーバー連携しません");
        }
        else if (www.isDone)
        {
            Debug.Log("コンソールのみに表示[ServerScore.Post()] HttpPost 成功 www.text = " + www.text);
            // Set only here, so it is true only for a request that completed without an error.
            IsSendSuccess = true;
            ma.OutputLog2((int)Manager.Log.all, gamenName + "スコアのサーバー送信成功");
        }  
    }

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
                Debug.Log("このログはコンソールのみに表示！！ ServerScore.CheckTimeOut()] HttpPost タイムアウト Time.time = " + Time.time + " requestTime =  requestTime " + requestTime + " timeout = " + timeout);
                
                ma.OutputLog2((int)Manager.Log.all, gamenName + "スコアのサーバー送信時にタイムアウトしました");
                
                //サーバー接続不可にする
                ServerConnectServerConnect.SetCanNotConnectServer();
                

                //Time.time = 経過時間 requestTime = 開始時間 timeout = タイムアウト

                break;
            }
        }
        yield return null;
    }

    private string gamenName = "[サーバースコア]";
}
