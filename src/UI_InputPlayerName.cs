using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤー名入力画面スクリプト
/// </summary>
public class UI_InputPlayerName : MonoBehaviour{

    /// <summary>
    /// マネージャーオブジェクト
    /// </summary>
    GameObject manager;


    /// <summary>
    /// マネージャーコンポーネント
    /// </summary>
    Manager ma;


    /// <summary>
    /// UIオブジェクト
    /// </summary>
    GameObject UI;


    /// <summary>
    /// UIコンポーネント
    /// </summary>
    UI UIComponent;


    /// <summary>
    /// プレイヤー名入力ビューオブジェクト
    /// </summary>
    GameObject UI_InputPlayerName_InputField;


    /// <summary>
    /// プレイヤー名表示テキストオブジェクト
    /// </summary>
    GameObject UI_InputPlayerName_InputFieldText;


    /// <summary>
    /// スコアオブジェクト
    /// </summary>
    GameObject Score;

    /// <summary>
    /// スコアコンポーネント
    /// </summary>
    Score ScoreComponent;




    /// <summary>
    /// This is polled every frame; Enter stores the whole InputField.text, not the part its Text
    /// child shows.
    /// </summary>
    void Update(){


        // Enterキーでプレイヤー名を記憶してタイトルへ
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
            string playerName = UI_InputPlayerName_InputField.GetComponent<InputField>().text;
            // The name is set and saved locally only on Enter; Escape leaves the stored name as it
            // was.
            ScoreComponent.PlayerNameSetAndLocalSave(playerName);
            ma.OutputLog2(1, gamenName + "プレイヤー名を入力して決定「"+playerName+"」");
            // If both Enter and Escape are pressed in one frame, Enter wins because of the
            // else-if.
            UIComponent.ActiveTitle();

        // Esc が押されたら記憶せずタイトルへ
        }else if(Input.GetKeyDown(KeyCode.Escape)){
            ma.OutputLog2(1, gamenName + "プレイヤー名を入力をキャンセル");
            UIComponent.ActiveTitle();
        }
    }




    /// <summary>
    /// オブジェクト検索メソッド
    /// </summary>
    public void FindObject(){

        manager = GameObject.Find("Manager");   
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();


        Score = GameObject.Find("Score");
        ScoreComponent = Score.GetComponent<Score>();


        UI_InputPlayerName_InputField = GameObject.Find("UI_InputPlayerName_InputField");
        // The child field must find Score here before InputLogger can run, or that call throws.
        UI_InputPlayerName_InputField.GetComponent<UI_InputPlayerName_InputField>().FindObject();

        UI_InputPlayerName_InputFieldText = GameObject.Find("UI_InputPlayerName_InputFieldText");
    }




    /// <summary>
    /// プレイヤー名のセットするメソッド
    /// </summary>
    public void SetPlayerName(){

        // Fills the field with the stored name so that pressing Enter right away keeps it
        // unchanged.
        UI_InputPlayerName_InputField.GetComponent<InputField>().text = ScoreComponent.GetPlayerName();
    }




    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(UI_InputPlayerName_InputField);
        // OnSelect puts the field into edit mode, so typing works without a click.
        UI_InputPlayerName_InputField.GetComponent<InputField>().OnSelect(null);
    }




    /// <summary>
    /// 出力ログの名称定義
    /// </summary>
    string gamenName = "[プレイヤー名入力]";
}
