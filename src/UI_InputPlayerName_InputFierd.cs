/*
 * Passes the typed player name to Score and keeps the field focused. Start gets the InputField and
 * activates it. InputLogger, which needs FindObject to have run first, stores the text and then
 * refocuses the field.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_InputPlayerName_InputFierd : MonoBehaviour
{
    GameObject UI;

    GameObject Score;
    Score ScoreComponent;
    InputField inputField;

    // Start is called before the first frame update
    void Start()
    {
        inputField = GetComponent<InputField>();

        InitInputField();
    }

    //オブジェクトの取得関係
    public void FindObject()
    {
        UI = GameObject.Find("UI");

        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();
    }

    //エンターが押されたら文字列を格納する
    public void InputLogger()
    {
        // The text is passed on exactly as typed, including an empty string.
        string rankingName = inputField.text;

        //スコアクラスに格納する
        ScoreComponent.SetPlayerName(rankingName);

        //入力欄を初期化する
        InitInputField();
    }

    //入力欄を初期化してアクティブにする
    private void InitInputField()
    {
        //インプットをアクティブ化する
        inputField.ActivateInputField();      
    }
}
