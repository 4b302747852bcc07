/*
 * Keeps one on/off flag for server access. Awake stores the latest instance for GetInstance, and
 * the flag starts false. The network code sets the flag after a successful request and clears it
 * on failure, writing a log line when it clears.
 */
using UnityEngine;

public class ServerConnect : MonoBehaviour
{
    //ServerConnectは一つだけ欲しいのでSignleton指定する
    private static ServerConnect _ServerConnect;

    //サーバー接続するかどうか
    private bool isConectServer = false;

    //ServerConnect自身への参照をAwake時に行う
    private void Awake()
    {
        _ServerConnect = this;
    }

    //外部へのコンポーネントの共有経路として用いる
    public static ServerConnect GetInstance()
    {
        return _ServerConnect;
    }
    public bool IsConectServer()
    {
        return isConectServer;
    }
    //サーバーへの接続許可を立てる
    public void SetCanConnectServer()
    {
        isConectServer = true;
    }
    //サーバーへの接続許可を消す
    public void SetCanNotConnectServer()
    {
        isConectServer = false;
        Manager.GetInstance().OutputLog2((int)Manager.Log.all, gamenName + "サーバー接続不可にしました");
    }

    private string gamenName = "[サーバ接続管理]";
}
