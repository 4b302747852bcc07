/*
 * Routes cancel input on the exit-game screen to the button controller, whose Button2Click handles
 * cancelling. FindObject must run before any Update that sees input, because it fills the
 * controller reference and also runs the controller's own FindObject.
 */
using UnityEngine;

/// <summary>
/// ゲーム終了画面スクリプト
/// </summary>
public class UI_ExitGame : MonoBehaviour{

    /// <summary>
    /// マネージャーオブジェクト
    /// </summary>
    GameObject manager;


    /// <summary>
    /// ゲーム終了ボタンコントローラーオブジェクト
    /// </summary>
    GameObject UI_ExitGameButtonController;


    /// <summary>
    /// ゲーム終了ボタンコントローラーコンポーネント
    /// </summary>
    UI_ExitGameButtonController UI_ExitGameButtonControllerComponent;




    /// <summary>
    /// Updateメソッド
    /// </summary>
    void Update(){


        // コントローラーのBキーでキャンセル
        if(Input.GetButtonDown("UI Cancel")){
            // There is no return here, so if the controller button and Escape both fire in the
            // same frame, the cancel runs twice.
            UI_ExitGameButtonControllerComponent.Button2Click();
        }


        // Escキーでキャンセル
        if(Input.GetKeyDown(KeyCode.Escape)){
            UI_ExitGameButtonControllerComponent.Button2Click();
        }
    }




    /// <summary>
    /// オブジェクト取得メソッド
    /// </summary>
    public void FindObject(){
        manager = GameObject.Find("Manager");
        UI_ExitGameButtonController = GameObject.Find("UI_ExitGameButtonController");

        UI_ExitGameButtonControllerComponent = UI_ExitGameButtonController.GetComponent<UI_ExitGameButtonController>();
        UI_ExitGameButtonControllerComponent.FindObject();
    }




    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){
        UI_ExitGameButtonControllerComponent.SetInitialFocus();
    }
}
