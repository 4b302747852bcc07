/*
 * Fills the local score board from Score and handles its keyboard shortcuts. FindObject must run
 * first: it finds UI, Score and the button controller by name, runs the controller's own
 * FindObject, and builds per-panel arrays of Time, Bombd, Date and Name texts indexed from 1.
 * SetHighScores writes one row per game into the serialized Games objects, where a stored time of
 * 0 marks a game with no record. Update sends cancel and Escape to the back button and S to the
 * web board, and the Ctrl+Alt+C chord wipes all scores and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スコアボードを司るスクリプト
/// </summary>
public class UI_ScoreBoard : MonoBehaviour
{
    /// <summary>
    /// ローカルスコアを保持している配列を取得
    /// </summary>
    [SerializeField] private GameObject[] Games;

    private GameObject manager;

    private GameObject UI;
    private global::UI UIComponent;

    private GameObject UI_ScoreBoardButtonController;
    private UI_ScoreBoardButtonController UI_ScoreBoardButtonControllerComponent;

    private GameObject Score;
    private global::Score ScoreComponent;

    private GameObject[] UI_ScoreBoardPanelEnemy;

    private GameObject[,,] HighScoreObjects;
    private Text[,,] HighScoreTexts;
    /// <summary>
    /// Sets the size of the third array dimension, one slot for each element index 0 to 3 listed
    /// here.
    /// </summary>
    private const int MaxHightScoreTextElementNo = 4; // 0が"Time"、1が"Bombd"、2が"Date"、3が"Name"

    private Transform nullCheckTransform;

    private string gamenName = "[スコアボード]";

    /// <summary>
    /// Escape, S and Ctrl+Alt+C form one else-if chain, so Escape wins when several are pressed
    /// together. The cancel input is checked separately from that chain.
    /// </summary>
    private void Update()
    {
        if (Input.GetButtonDown("UI Cancel"))
        {
            UI_ScoreBoardButtonControllerComponent.Button6Click();
        }

        // キー入力による戻るボタン
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UI_ScoreBoardButtonControllerComponent.Button6Click();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        { // もしも「S」キーが押されたら
            UI_ScoreBoardButtonControllerComponent.Button7Click();
        }
        else if (Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt))
        {
            // GetKey is used for all three keys, so the wipe, reload and redraw repeat on every
            // frame while the chord is held. After reloading, the best time for the menu entry UI
            // reports as selected is set again.
            ScoreComponent.DelereAll(); // スコア全削除
            ScoreComponent.Load(); // ロード
            SetHighScores(); // スコア表示
            ScoreComponent.SetBestTime(UIComponent.GetMernuSelected()); 
        }
    }

    // ローカルスコアの格納や、性格コンポーネントの取得
    public void FindObject()
    {
        manager = GameObject.Find("Manager");

        this.UI = GameObject.Find("UI");
        UIComponent = this.UI.GetComponent<global::UI>();

        this.UI_ScoreBoardButtonController = GameObject.Find("UI_ScoreBoardButtonController");
        UI_ScoreBoardButtonControllerComponent = this.UI_ScoreBoardButtonController.GetComponent<UI_ScoreBoardButtonController>();
        // The controller's references are resolved here, so its Button6Click and Button7Click work
        // once this method has run.
        UI_ScoreBoardButtonControllerComponent.FindObject();

        this.Score = GameObject.Find("Score");
        ScoreComponent = this.Score.GetComponent<global::Score>();

        // Index 0 is left unused so that panel numbers 1 to 3 match the names built from i, such
        // as "UI_ScoreBoardPanelEnemy2".
        UI_ScoreBoardPanelEnemy = new GameObject[4];
        for (int i = 1; i <= 3; i++)
        {
            string nameUI_ScoreBoardPanelEnemy = "UI_ScoreBoardPanelEnemy" + i.ToString("0");
            UI_ScoreBoardPanelEnemy[i] = GameObject.Find(nameUI_ScoreBoardPanelEnemy);
        }

        // Both arrays are indexed [panel, row, element], with panel and row running 1 to 3 and
        // element 0 to 3. Index 0 of the first two dimensions stays null.
        HighScoreObjects = new GameObject[4, 4, MaxHightScoreTextElementNo];
        HighScoreTexts = new Text[4, 4, MaxHightScoreTextElementNo];
        for (int i = 1; i <= 3; i++)
        {
            // A missing panel, or a missing child such as "2/Date", leaves the matching slots null
            // instead of throwing.
            if (UI_ScoreBoardPanelEnemy[i] != null)
            {
                for (int j = 1; j <= 3; j++)
                {
                    nullCheckTransform = UI_ScoreBoardPanelEnemy[i].transform.Find(j.ToString("0") + "/Time");
                    if (nullCheckTransform != null)
                    {
                        HighScoreObjects[i, j, 0] = nullCheckTransform.gameObject;
                        HighScoreTexts[i, j, 0] = HighScoreObjects[i, j, 0].GetComponent<Text>();
                    }

                    nullCheckTransform = UI_ScoreBoardPanelEnemy[i].transform.Find(j.ToString("0") + "/Bombd");
                    if (nullCheckTransform != null)
                    {
                        HighScoreObjects[i, j, 1] = nullCheckTransform.gameObject;
                        HighScoreTexts[i, j, 1] = HighScoreObjects[i, j, 1].GetComponent<Text>();
                    }

                    nullCheckTransform = UI_ScoreBoardPanelEnemy[i].transform.Find(j.ToString("0") + "/Date");
                    if (nullCheckTransform != null)
                    {
                        HighScoreObjects[i, j, 2] = nullCheckTransform.gameObject;
                        HighScoreTexts[i, j, 2] = HighScoreObjects[i, j, 2].GetComponent<Text>();
                    }

                    nullCheckTransform = UI_ScoreBoardPanelEnemy[i].transform.Find(j.ToString("0") + "/Name");
                    if (nullCheckTransform != null)
                    {
                        HighScoreObjects[i, j, 3] = nullCheckTransform.gameObject;
                        HighScoreTexts[i, j, 3] = HighScoreObjects[i, j, 3].GetComponent<Text>();
                    }
                }
            }
        }
    }

    public void SetInitialFocus()
    {
        UI_ScoreBoardButtonControllerComponent.SetInitialFocus();
    }

    /// <summary>
    /// 敵（イージー～エキスパートまで併せて16種類）＆マップ別のハイスコア（ローカル）表示
    /// </summary>
    public void SetHighScores()
    {
        // Games entry 0 is skipped, so Games needs at least MAX_GAME_NO entries and entry i shows
        // game i (i = 3 is labelled "ENEMY3"). Each entry needs EnemyName, Time, Bombed, Date and
        // PlayerName children; otherwise Find returns null and the line throws.
        for (int i = 1; i < Const.CO.MAX_GAME_NO; i++)
        {
            Games[i].transform.Find("EnemyName").gameObject.GetComponent<Text>().text = "ENEMY" + i.ToString();

            float localHightScoreTime = ScoreComponent.GetLocalHightScore2Time(i);
            string localHightScoreTimeText;
            // A time of 0 means the game has no record. In that case the time, bomb count and date
            // show "-" and the name is blanked, whatever else Score returns. Otherwise a time of
            // 12.3456 shows "12.346".
            if (localHightScoreTime == 0)
            {
                localHightScoreTimeText = "-";
            }
            else
            {
                localHightScoreTimeText = localHightScoreTime.ToString("0.000");
            }
            Games[i].transform.Find("Time").gameObject.GetComponent<Text>().text = localHightScoreTimeText; 

            int localHightScoreBombed = ScoreComponent.GetLocalHightScore2Bombed(i);
            string localHightScoreBombedText;
            if (localHightScoreTime == 0)
            {
                localHightScoreBombedText = "-";
            }
            else
            {
                localHightScoreBombedText = localHightScoreBombed.ToString();
            }
            Games[i].transform.Find("Bombed").gameObject.GetComponent<Text>().text = localHightScoreBombedText;

            string localHightScoreDate = ScoreComponent.GetLocalHightScore2Date(i);
            if (localHightScoreTime == 0)
            {
                localHightScoreDate = "-";
            }
            Games[i].transform.Find("Date").gameObject.GetComponent<Text>().text = localHightScoreDate; // 最終更新日時表示

            string localHightScoreName = ScoreComponent.GetLocalHightScore2Name(i); // ローカルスコアのプレーヤー表示
            if (localHightScoreTime == 0)
            {
                localHightScoreName = "";
            }
            Games[i].transform.Find("PlayerName").gameObject.GetComponent<Text>().text = localHightScoreName;
        }
    }
}
