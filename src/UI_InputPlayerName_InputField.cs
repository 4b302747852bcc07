using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤー名入力欄のスクリプト
/// </summary>
public class UI_InputPlayerName_InputField : MonoBehaviour {


    /// <summary>
    /// 入力フィールド
    /// </summary>
    private InputField inputField;


    /// <summary>
    /// UIオブジェクト
    /// </summary>
    GameObject UI;


    /// <summary>
    /// UIコンポーネント
    /// </summary>
    UI UIComponent;


    /// <summary>
    /// スコアオブジェクト
    /// </summary>
    GameObject Score;

    /// <summary>
    /// スコアコンポーネント
    /// </summary>
    Score ScoreComponent;




    /// <summary>
    /// Start関数
    /// </summary>
    void Start() {
        // The InputField is fetched in Start, so InputLogger called before Start would hit a null
        // field.
        inputField = GetComponent<InputField>();
        InitInputField();
    }




    /// <summary>
    /// オブジェクト取得メソッド
    /// </summary>
    public void FindObject(){
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();
    }




    /// <summary>
    /// 入力欄を記録するメソッド
    /// </summary>
    public void InputLogger() {


        string input = inputField.text;

        // Only sets the name in Score; saving happens on the Enter path in UI_InputPlayerName.
        ScoreComponent.SetPlayerName(input);
        
        // The field is activated again after each entry, so input keeps its focus.
        InitInputField();
    }


    
    /// <summary>
    /// 入力欄を初期化するメソッド
    /// </summary>
    private void InitInputField() {
        inputField.ActivateInputField();
    }
}
