/*
 * Drives one level button on the menu. It shows the level number, the stored best time and bomb
 * count, and up to three stars, and it sets the button's colors, clickability and visibility from
 * whether earlier levels have a record. FindObject must run first, because the other methods write
 * through the Text components it caches. Inititialize then fills everything in one pass, and a
 * best time of 0 from Score counts as "never cleared". OnClick hands the level number, padded to
 * four digits, to UI and starts the game. SetActiveAllBalloonPanel has UI_Menu clear every balloon
 * before turning this panel's balloon on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニューボタンを司るスクリプト
/// </summary>
public class UI_MenuButtonPanel : MonoBehaviour {

    [SerializeField]
    private GameObject EventSystem;

    [SerializeField]
    private GameObject UI_MenuButton;

    [SerializeField]
    private GameObject LevelText;
    [SerializeField]
    private GameObject Star1Text;
    [SerializeField]
    private GameObject Star2Text;
    [SerializeField]
    private GameObject Star3Text;
    /// <summary>
    /// These cached Text fields stay null until FindObject fills them from the serialized label
    /// objects above.
    /// </summary>
    private Text LevelTextText;
    private Text Star1TextText;
    private Text Star2TextText;
    private Text Star3TextText;

    [SerializeField]
    private GameObject BalloonPanel;
    [SerializeField]
    private GameObject CrearText;
    [SerializeField]
    private GameObject BomberdLabelText;
    [SerializeField]
    private GameObject BomberdScoreText;
    [SerializeField]
    private GameObject TimeLabelText;
    [SerializeField]
    private GameObject TimeScoreText;
    private Text CrearTextText;
    private Text BomberdScoreTextText;
    private Text TimeScoreTextText;

    private string gameNo;
    private int gameNoInt;

    public void test()
    {
        Debug.Log("aaa");
    }

    /// <summary>
    /// Caches the Text components that Inititialize, SetLocalScore and OnClick write through, so
    /// calling any of those first throws a NullReferenceException.
    /// </summary>
    public void FindObject()
    {
        LevelTextText = LevelText.GetComponent<Text>();
        Star1TextText = Star1Text.GetComponent<Text>();
        Star2TextText = Star2Text.GetComponent<Text>();
        Star3TextText = Star3Text.GetComponent<Text>();

        CrearTextText = CrearText.GetComponent<Text>();
        BomberdScoreTextText = BomberdScoreText.GetComponent<Text>();
        TimeScoreTextText = TimeScoreText.GetComponent<Text>();
    }

    /// <summary>
    /// Writes i as the level label ("0" format, so 7 gives "7"). It then sets the score texts and
    /// star glyphs, then the colors and clickability. NotDisplay runs last and may deactivate the
    /// whole panel after everything else has been set.
    /// </summary>
    public void Inititialize(int i)
    {
        LevelTextText.text = i.ToString("0");
        SetLocalScore(i);
        SetStarColor(i);
        NotDisplay(i);
    }

    /// <summary>
    /// The parameter shadows the gameNoInt field, so the field is never written here. A stored time
    /// of exactly 0 means no clear record: all score texts are blanked, both labels hidden and all
    /// three stars drawn empty. BalloonPanel is left in whatever state it already had.
    /// </summary>
    public void SetLocalScore(int gameNoInt)
    {
        //ローカルスコアの取得
        float time = Score.GetInstance().GetLocalHightScore2Time(gameNoInt);
        int bombed = Score.GetInstance().GetLocalHightScore2Bombed(gameNoInt);

        if (time == 0)
        {
            CrearTextText.text = "";
            BomberdLabelText.SetActive(false);
            BomberdScoreTextText.text = "";
            TimeLabelText.SetActive(false);
            TimeScoreTextText.text = "";

            //☆☆と塗る
            isStarBright(Star1Text, false);
            isStarBright(Star2Text, false);
            isStarBright(Star3Text, false);
        }
        else
        {
            // Only a cleared level turns its balloon panel on here; the uncleared branch never
            // turns it off.
            BalloonPanel.gameObject.SetActive(true);

            CrearTextText.text = "クリア！";

            //ローカルスコア - 風船爆破数
            BomberdLabelText.SetActive(true);
            // The shown count is capped: 42 shows "42回", while 1500 shows "999回".
            if (bombed <= 999)
            {
                BomberdScoreTextText.text = bombed.ToString() + "回";
            }
            else
            {
                BomberdScoreTextText.text = "999回";
            }

            //ローカルスコア - タイム
            TimeLabelText.SetActive(true);
            // The float time is widened to double for this check. A time of 83.4567 shows
            // "83.457秒" with three decimals, and anything at or above the limit shows the fixed
            // maximum text.
            if (time < 9999.9999)
            {
                TimeScoreTextText.text = time.ToString("0.000") + "秒";
            }
            else
            {
                TimeScoreTextText.text = "9999.999秒";
            }

            //☆を塗る
            isStarBright(Star1Text, true);
            if (bombed == 0)
            {
                isStarBright(Star2Text, true);
            }
            else
            {
                isStarBright(Star2Text, false);
            }
            if (time <= 150f)
            {
                isStarBright(Star3Text, true);
            }
            else
            {
                isStarBright(Star3Text, false);
            }
        }

    }

    /// <summary>
    /// ☆を塗るか否かを判断(Text文字で制御しています)
    /// </summary>
    private void isStarBright(GameObject Star, bool Bright)
    {
        // Brightness is expressed only by swapping the glyph; SetStarColor sets the color
        // separately. GetComponent is looked up on every call rather than using the cached Text
        // fields.
        if (Bright)
        {
            Star.GetComponent<Text>().text = "★"; // 塗る
        }
        else
        {
            Star.GetComponent<Text>().text = "☆"; // 塗らない
        }

    }

    /// <summary>
    /// ボタン背景や数字の濃淡を制御
    /// </summary>
    private void SetStarColor(int i)
    {

        // Level i of 1 or less is always playable. Any higher level is playable only when level i
        // - 1 has a nonzero stored time. Example: with level 2 cleared and level 3 not, i = 3 gets
        // full colors and an enabled button, while i = 4 gets reduced alpha and a disabled button.
        Image ButtonBackColor;
        Text ButtonNoColor;

        //お試し(プレイにチャレンジ出来る)のボタン
        if (i <= 1)
        {
            //ボタン背景を濃くする
            ButtonBackColor = UI_MenuButton.GetComponent<Image>();
            // The Image and Text lookups are null-checked and skipped if the component is absent,
            // but the Button lookup at the end of each branch is not.
            if (ButtonBackColor != null)
            {
                ButtonBackColor.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }

            //ボタン文字を黒にする
            ButtonNoColor = LevelText.GetComponent<Text>();
            if (ButtonNoColor != null)
            {
                ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            }

            //☆の文字を黄色にする
            ButtonNoColor = Star1Text.GetComponent<Text>();
            if (ButtonNoColor != null)
            {
                ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
            }
            ButtonNoColor = Star2Text.GetComponent<Text>();
            if (ButtonNoColor != null)
            {
                ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
            }
            ButtonNoColor = Star3Text.GetComponent<Text>();
            if (ButtonNoColor != null)
            {
                ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
            }

            //ボタンを押せるようにする
            UI_MenuButton.GetComponent<Button>().interactable = true;


        }
        else
        {

            //i番目の前のローカルスコアが0
            if (Score.GetInstance().GetLocalHightScore2Time(i - 1) == 0)
            {
                //ボタン背景を薄くする
                ButtonBackColor = UI_MenuButton.GetComponent<Image>();
                if (ButtonBackColor != null)
                {
                    // A locked level uses the same low alpha on the background, the number and all
                    // three stars, and its stars switch from the playable star color to black.
                    ButtonBackColor.color = new Color(1.0f, 1.0f, 1.0f, 0.19607843f);
                }

                //ボタン文字を燻ませる
                ButtonNoColor = LevelText.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 0.19607843f);
                }

                //☆の文字を燻ませる
                ButtonNoColor = Star1Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 0.19607843f);
                }
                ButtonNoColor = Star2Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 0.19607843f);
                }
                ButtonNoColor = Star3Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 0.19607843f);
                }

                //ボタンを押せないようにする
                UI_MenuButton.GetComponent<Button>().interactable = false;

            }
            else
            {
                //ボタン背景を濃くする
                ButtonBackColor = UI_MenuButton.GetComponent<Image>();
                if (ButtonBackColor != null)
                {
                    ButtonBackColor.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }

                //ボタン文字を黒にする
                ButtonNoColor = LevelText.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                }

                //☆の文字を黄色にする
                ButtonNoColor = Star1Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
                }
                ButtonNoColor = Star2Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
                }
                ButtonNoColor = Star3Text.GetComponent<Text>();
                if (ButtonNoColor != null)
                {
                    ButtonNoColor.color = new Color(1.0f, 0.84313726f, 0.0f, 1.0f);
                }

                //ボタンを押せるようにする
                UI_MenuButton.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Hides level i when level i - 2 has no record. Levels 1 and 2 return early and keep their
    /// current active state. Example: with levels 1 to 4 cleared, level 5 is playable, level 6
    /// shows locked, and levels 7 onward are hidden.
    /// </summary>
    private void NotDisplay(int i)
    {
        //i番目の2つ前のローカルスコアが0なら非表示
        if (i <= 2)
        {
            return;
        }
        if (Score.GetInstance().GetLocalHightScore2Time(i - 2) == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 全てのBalloonPanelに格納されているBalloonPanel(吹き出し)を消し、
    /// 自身のBalloonPanel(吹き出し)を付加する
    /// </summary>
    public void SetActiveAllBalloonPanel()
    {
        // UI_Menu is looked up by object name on every call. Clearing all balloons first and
        // enabling this one afterwards leaves this panel's balloon on.
        GameObject.Find("UI_Menu").GetComponent<UI_Menu>().DisableAllBalloonPanel();

        BalloonPanel.SetActive(true);
    }

    /// <summary>
    /// Records this button as the last selection. It then derives the game number from the label
    /// text rather than from an int, so "7" becomes "0007" and "12" becomes "0012". GameNo is
    /// assigned before GameStart runs.
    /// </summary>
    public void OnClick()
    {
        //選択したゲーム難易度・敵のボタンコンポーネントを格納
        UI_Menu.GetInstance().SetLastSelectButton(UI_MenuButton);

        // メニューのスコアは、4桁のシーケンシャル値と、仮定する.
        // ローカルスコア取得時にゲームNo.を4桁に直す
        UI.GetInstance().GameNo = LevelTextText.text.PadLeft(4, '0');
        UI.GetInstance().GameStart();

    }

    /// <summary>
    /// Returns the same serialized button object that OnClick passes to SetLastSelectButton.
    /// </summary>
    public GameObject GetUI_MenuButton()
    {
        return UI_MenuButton;
    }

}
