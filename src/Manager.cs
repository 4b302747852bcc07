/*
 * Serves as the scene-wide service object. Awake caps the frame rate at 60 and publishes the
 * instance through GetInstance. Start wires up the server log, writes the startup log, sets the
 * parallax scroll speeds and opens the title screen. The class also offers shared helpers used by
 * other classes: random numbers, a random point on a circle within bounds, the signed angle
 * between two objects, game and enemy names, and logging. OutputLog2 filters by level, and
 * OutputLog sends each message to the console, a dated local file and the server, as the Property
 * flags allow.
 */
using UnityEngine;
using System;
using Property;

/// <summary>
/// メイン関数を入れます
/// </summary>
public class Manager : MonoBehaviour
{

    /// <summary>UI</summary>
    private GameObject UI;

    /// <summary>ServerConnect</summary>
    private GameObject ServerConnect;

    /// <summary>ServerConnect.ServerLog</summary>
    private ServerLog ServerConnectServerLog;


	/// <summary> 背景 </summary>
	private GameObject backgroundPrefub;
	
	/// <summary> パララックススクロールさせる背景 </summary>
	private GameObject background;
	
	/// <summary> パララックススクロールさせる背景の前 </summary>
	private Renderer backgroundFront;
	
	/// <summary> パララックススクロールさせる背景の真ん中 </summary>
	private Renderer backgroundMiddle;

	/// <summary> パララックススクロールさせる背景の後ろ </summary>
	private Renderer backgroundBack;
	
	/// <summary> ScrollSpeedFrontの値だけオフセット値を変化させる前景 </summary>
	private Vector2 offsetFront;

	/// <summary> ScrollSpeedMiddleの値だけオフセット値を変化させる中景 </summary>
	private Vector2 offsetMiddle;

	/// <summary> ScrollSpeedBackの値だけオフセット値を変化させる後景 </summary>
	private Vector2 offsetBack;

    /// <summary>
    /// Start sets the front, middle and back speeds to 0.1, 0.2 and 0.3.
    /// </summary>
    public float ScrollSpeedFront { get; set; }
	
	public float ScrollSpeedMiddle { get; set; }

	public float ScrollSpeedBack { get; set; }

    /// <summary>インスタンス</summary>
    public static Manager _manager;

    /// <summary>インスタンス取得依頼</summary>
    private void Awake()
    {
        Application.targetFrameRate = 60;
        _manager = this;
    }

    /// <summary>インスタンス取得指示</summary>
    public static Manager GetInstance()
    {
        return _manager;
    }



    /// <summary>
    /// Scratch values reused by RanadomHankei across calls.
    /// </summary>
    private Vector2 pos;
    private float radian;
    private Vector2 hensa;

    private int whileCounter;

    /// <summary>ゲーム名・敵名表示用リソース</summary>
    private ResourceEnemyNames enemyNames = new ResourceEnemyNames();

    /// <summary>ログイン時刻</summary>
    private string nowTime;

    /// <summary>ログの保存ファイル名</summary>
    private string logFileName;
    private string gamenName = "[関数]";

    /// <summary>ログレベル（OutputLog2に渡す。3以下が出力される）</summary>
    public enum Log { all = 1 }

    /// <summary>ゲーム進行ログのレベル</summary>
    public enum LogLevel { Gameplay = 1 }

    void Start()
    {

        // ServerLog.FindObject runs before the first OutputLog2, so the server log path is
        // prepared before it can be used.
        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerLog = ServerConnect.GetComponent<ServerLog>();
        ServerConnectServerLog.FindObject();

        //起動時メッセージ
        OutputLog2(1, "[マネージャ]ゲーム起動");


        ScrollSpeedFront = 0.1f;
		ScrollSpeedMiddle = 0.2f;
		ScrollSpeedBack = 0.3f;

        // The UI must find its objects before the title screen is shown.
        UI = GameObject.Find("UI") ;
        UI.GetComponent<UI>().FindObject();
        UI.GetComponent<UI>().ActiveTitleAtGameStart();
    }

    /// <summary>
    /// ゲーム名取得
    /// </summary>
    public string GetGameName(int i)
    {
        return enemyNames.GetGameName(i);
    }

    /// <summary>
    /// 敵名取得
    /// </summary>
    public string GetEnemyName(int i)
    {
        return enemyNames.GetEnemyName(i);
    }

    /// <summary>
    /// 終了時呼び出し
    /// </summary>
    void OnApplicationQuit()
    {
        //ゲーム終らせる時マウスを見えるようにする
        Cursor.visible = true;
    }

    void Update()
    {

    }

    /// <summary>
    /// Float overload; Unity's float Random.Range can return max itself.
    /// </summary>
    public float RandomRange(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// Int overload, where max is exclusive: RandomRange(0, 3) returns 0, 1 or 2.
    /// </summary>
    public int RandomRange(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }



    /// <summary>
    /// Picks a point at exactly distance hankei from tyuusin in a random direction and accepts it
    /// only if it lies strictly inside the bounds. Up to 1001 directions are tried; if none fits, a
    /// warning is logged and tyuusin itself is returned, so the mover stays put. For example, with
    /// tyuusin (0,0), hankei 1 and all bounds at -0.5 to 0.5, no point on the circle fits, so the
    /// centre is returned.
    /// </summary>
    public Vector2 RanadomHankei(Vector2 tyuusin, float hankei, float minX, float maxX, float minY, float maxY)
    {

        if (maxX < minX)
        {
            throw new Exception("[Managerr.RanadomHankei()] 入力値不正！ minXよりmaxXが小さいです" + "  minX = " + minX.ToString("##0.000") + " maxX = " + maxX.ToString("##0.000"));
        }

        if (maxY < minY)
        {
            throw new Exception("[Managerr.RanadomHankei()] 入力値不正！ minYよりmaxYが小さいです" + "  minY = " + minY.ToString("##0.000") + " maxY = " + maxY.ToString("##0.000"));
        }

        whileCounter = 0;
        do
        {
            radian = (RandomRange(0f, 2f * Mathf.PI)); //正方向ランダムラジアン
            hensa = new Vector2(hankei * Mathf.Cos(radian), hankei * Mathf.Sin(radian));
            pos = tyuusin + hensa;

            // The comparisons are strict, so equal min and max pass the checks above but can never
            // accept a point.
            if (pos.x > minX && pos.x < maxX && pos.y > minY && pos.y < maxY)
            {
                //適正値取得出来た時抜ける
                return pos;
            }

            whileCounter++;
        }
        while (whileCounter <= 1000);

        //適正値取得出来なかった時
        Debug.LogWarning("コンソールのみに出力[ma.RandomRange]にて移動先を出せなかった。今回は取りあえず動かない。" + "  移動元.x = " + tyuusin.x.ToString("##0.000") + " 移動元.y = " + tyuusin.y.ToString("##0.000") + " 距離 = " + hankei.ToString("##0.000") + " 移動制限minX = " + minX.ToString("##0.000") + " 異動制限maxX" + maxX.ToString("##0.000") + " 異動制限 minY" + minY.ToString("##0.000") + " 異動制限maxY = " + maxY.ToString("##0.000"));
        return tyuusin;

    }


    /// <summary>
    /// ゲームオブジェクトからゲームオブジェクトへの角度取得
    /// </summary>
    public float GetGameobjectToGameobjectKakudo(GameObject from, GameObject to)
    {
        // Returns the angle in degrees from world up to the direction toward to. Vector3.Angle is
        // unsigned (0 to 180), so the sign comes from diff.x: a target straight right gives diff
        // (1,0) and -90, and straight left gives +90. A target at the same x counts as right,
        // giving 0 or -180.
        float upAngle = 0.0f;
        Vector3 diff = to.gameObject.transform.position - from.gameObject.transform.position;
        if (diff.x < 0.0f)
        {
            upAngle = Vector3.Angle(diff, new Vector3(0.0f, 1.0f, 0.0f));
        }
        else
        {
            upAngle = Vector3.Angle(diff, new Vector3(0.0f, 1.0f, 0.0f)) * -1.0f;
        }

        return upAngle;
    }

    /// <summary>
    /// ログレベル3以下のログを出力します
    /// </summary>
    public void OutputLog2(int logLevel, string log)
    {
        // Higher levels are dropped silently.
        if (logLevel <= 3)
        {
            OutputLog(log);
        }
    }


    /// <summary>
    /// ログを出力します
    /// </summary>
    public void OutputLog(string log)
    {

        //コンソールに書く
        if (Property.Property.GetInstance().IS_OUTPUT_CONSOLE)
        {
            Debug.Log(log);
        }

        //ローカルのファイルに
        if (Property.Property.GetInstance().IS_OUTPUT_LOCAL_LOG)
        {
            // The file name is rebuilt from today's date on every call, so logs split into one
            // file per day, relative to the working directory. The file is opened in append mode
            // and closed after each line.
            logFileName = System.DateTime.Now.ToString("yyyyMMdd_") + Const.CO.GetLogFileVersion() + ".log";
            nowTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            System.IO.StreamWriter sw = new System.IO.StreamWriter(logFileName, true);
            sw.WriteLine(nowTime + " " + log);
            sw.Flush();
            sw.Close();
        }

        //サーバーに
        if (Property.Property.GetInstance().IS_OUTPUT_SERVER_LOG)
        {
            // The server timestamp uses dashes rather than the slashes used in the local file.
            nowTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            StartCoroutine(ServerConnectServerLog.OutputLog3("", Const.CO.GetLogFileVersion(), log, nowTime));
        }
    }

}
