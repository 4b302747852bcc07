/*
 * Builds and drives the game selection menu. FindObject instantiates one button canvas per game
 * number into a grid and caches the menu controller, Initialize resets every panel with its
 * number, and SetInitialFocus restores the last selected button or the first one. A static
 * reference set in Awake lets other code reach the menu through GetInstance. Update forwards
 * cancel input to the controller and, while Ctrl, Alt and C are held, wipes and reloads the scores
 * and reinitialises the panels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニュー画面スクリプト
/// </summary>
public class UI_Menu : MonoBehaviour{

    /// <summary>
    /// メニューボタン配列
    /// </summary>
    [SerializeField]
    GameObject[] gameButton;

    /// <summary>
    /// UI_MenuButtonPanelプレハブオブジェクト
    /// </summary>
    [SerializeField]
    GameObject UI_MenuButtonPanelPrefab;

    /// <summary>
    /// UI_MenuButtonPanelプレハブオブジェクト配列
    /// </summary>
    [SerializeField]
    GameObject[] UI_MenuButtonPanel;

    /// <summary>
    /// UI_MenuButtonCanvasプレハブオブジェクト
    /// </summary>
    [SerializeField]
    GameObject UI_MenuButtonCanvasPrefab;

    /// <summary>
    /// UI_MenuButtonCanvasプレハブオブジェクト配列
    /// </summary>
    [SerializeField]
    GameObject[] UI_MenuButtonCanvas;


    /// <summary>
    /// プレイヤー名入力オブジェクト
    /// </summary>
    GameObject UI_InputPlayerName;

    /// <summary>
    /// プレイヤー名入力コンポーネント
    /// </summary>
    UI_InputPlayerName UI_InputPlayerNameComponent;


    /// <summary>
    /// エネミー1レベル1オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy1Easy;


    /// <summary>
    /// エネミー1レベル2オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy1Nomal;


    /// <summary>
    /// エネミー1レベル3オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy1Terrible;


    /// <summary>
    /// エネミー1スコアボードオブジェクト
    /// </summary>
    GameObject UI_MenuEnemy1ScoreBoard;


    /// <summary>
    /// エネミー2レベル1オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy2Easy;


    /// <summary>
    /// エネミー2レベル2オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy2Nomal;


    /// <summary>
    /// エネミー2レベル3オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy2Terrible;


    /// <summary>
    /// エネミー2スコアボードオブジェクト
    /// </summary>
    GameObject UI_MenuEnemy2ScoreBoard;


    /// <summary>
    /// エネミー3レベル1オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy3Easy;


    /// <summary>
    /// エネミー3レベル2オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy3Nomal;


    /// <summary>
    /// エネミー3レベル3オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy3Terrible;


    /// <summary>
    /// エネミー3スコアボードオブジェクト
    /// </summary>
    GameObject UI_MenuEnemy3ScoreBoard;


    /// <summary>
    /// エネミー4レベル2オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy4Nomal;


    /// <summary>
    /// エネミー4スコアボードオブジェクト
    /// </summary>
    GameObject UI_MenuEnemy4ScoreBoard;

    /// <summary>
    /// エネミー5レベル2オブジェクト
    /// </summary>
    GameObject UI_MenuEnemy5Nomal;


    /// <summary>
    /// エネミー5スコアボードオブジェクト
    /// </summary>
    GameObject UI_MenuEnemy5ScoreBoard;


    /// <summary>
    /// メニューボタンコントローラーオブジェクト
    /// </summary>
    GameObject UI_MenuButtonController;


    /// <summary>
    /// メニューボタンコントローラーコンポーネント
    /// </summary>
    UI_MenuButtonController UI_MenuButtonControllerComponent;


    /// <summary>
    /// サーバーコネクトオブジェクト
    /// </summary>
    GameObject ServerConnect;


    /// <summary>
    /// サーバーコネクトコンポーネント
    /// </summary>
    ServerConnect ServerConnectServerConnect;


    /// <summary>
    /// ネットワークエラーオブジェクト
    /// </summary>
    GameObject UI_MenuNetworkError;


    /// <summary>
    /// 最初にフォーカスするボタン
    /// </summary>
    [SerializeField]
    GameObject initialSelectButton;


    /// <summary>
    /// 最後にフォーカスしていたボタン
    /// </summary>
    [SerializeField]
    GameObject lastSelectButton;


    /// <summary>
    /// Parent under which every instantiated button canvas is placed.
    /// </summary>
    [SerializeField]
    GameObject UI_MenuButtonCanvases;


    /// <summary>
    /// 自身のコンポーネント
    /// </summary>
    private static UI_Menu _UI_Menu;




    /// <summary>
    /// Awakeメソッド
    /// </summary>
    private void Awake(){
        // Only one instance is kept; whichever UI_Menu wakes last becomes the one GetInstance
        // returns.
        _UI_Menu = this;
    }




    /// <summary>
    /// インスタンスを取得するメソッド
    /// </summary>
    public static UI_Menu GetInstance(){
        // Returns null until some UI_Menu's Awake has run.
        return _UI_Menu;
    }




    
    /// <summary>
    /// Updateメソッド
    /// </summary>
    void Update(){


        // コントローラーのBキーでキャンセル
        if(Input.GetButtonDown("UI Cancel")){
            UI_MenuButtonControllerComponent.ButtonCancelClick();
        }

        // Escキーでキャンセル
        if(Input.GetKeyDown(KeyCode.Escape)){
            // There is no return between the checks, so a frame in which both fire calls
            // ButtonCancelClick twice.
            UI_MenuButtonControllerComponent.ButtonCancelClick();
        }


        // c、Control、Altを同時押しでスコアをデリート＆ロード
        if(Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt)){
            // GetKey tests keys that are held down, so this reset repeats on every frame while the
            // three keys stay pressed.
            Score.GetInstance().DelereAll();
            Score.GetInstance().Load();
            Initialize();
        }
    }




    /// <summary>
    /// オブジェクト取得メソッド
    /// </summary>
    public void FindObject(){

        // イベントハンドラ取得
        UI_MenuButtonController = GameObject.Find("UI_MenuButtonController");
        UI_MenuButtonControllerComponent = UI_MenuButtonController.GetComponent<UI_MenuButtonController>();
        UI_MenuButtonControllerComponent.FindObject();

        ServerConnect = GameObject.Find("ServerConnect");
        ServerConnectServerConnect = ServerConnect.GetComponent<ServerConnect>();

        UI_MenuNetworkError = GameObject.Find("UI_MenuNetworkError");




        // メニュー画面のオブジェクトのパネルを取得
        Vector3 instantiatePosition = new Vector3(0,0,0);// プレハブを配置する位置


        float canvasPositionX = -100; // キャンバスを配置する位置X
        float canvasPositionY = 180; // キャンバスを配置する位置Y

        // Slot 0 of both arrays is left empty; the first canvas goes in slot 1.
        int listNo = 1;// i初期値（UI_MenuButtonPanel配列の),databaseのkeyもこれ
        for(int x=0; x<3; x++){// x初期値
            for(int y=0; y<7; y++){// y初期値
                
                // Reaching the limit only leaves the inner loop; the outer loop keeps stepping x
                // but creates nothing more, because listNo no longer changes. Buttons fill columns
                // top to bottom, seven per column: listNo 8 starts the second column at x 50, y
                // 180.
                if(listNo >= Const.CO.MAX_GAME_NO){// 17
                    break;// for文を抜ける

                }else{

                    instantiatePosition.x = canvasPositionX;
                    instantiatePosition.y = canvasPositionY;

                    // The same offset is added to this object's position for the canvas, then used
                    // again as the panel's local position.
                    UI_MenuButtonCanvas[listNo] = GameObject.Instantiate(UI_MenuButtonCanvasPrefab, transform.position+instantiatePosition, Quaternion.identity);
                    UI_MenuButtonPanel[listNo] = UI_MenuButtonCanvas[listNo].transform.Find("UI_MenuButtonPanel").gameObject;

                    UI_MenuButtonPanel[listNo].GetComponent<UI_MenuButtonPanel>().FindObject();
                    UI_MenuButtonPanel[listNo].GetComponent<RectTransform>().localPosition = instantiatePosition;

                    // SetParent keeps the world position by default, so the canvas stays where it
                    // was instantiated.
                    UI_MenuButtonCanvas[listNo].transform.SetParent(UI_MenuButtonCanvases.transform);



                    // Each row sits 50 units lower, so the rows run from y 180 down to y -120 for
                    // the seventh.
                    canvasPositionY -= 50;


                    listNo++;
                }

                

            }// yをインクリメントしてループ


            // The next column is 150 units to the right and starts again at the top row, so the
            // columns sit at x -100, 50 and 200.
            canvasPositionX += 150;
            canvasPositionY = 180;


        }// xをインクリメントしてループ


        // The default focus is the button inside panel 1, so at least one canvas must have been
        // created above.
        initialSelectButton = UI_MenuButtonPanel[1].GetComponent<UI_MenuButtonPanel>().GetUI_MenuButton();
    }




    /// <summary>
    /// フォーカスをセットするメソッド
    /// </summary>
    public void SetInitialFocus(){
        // The controller sets its own selection first; the selection below is set afterwards, so
        // it is the one that remains.
        UI_MenuButtonControllerComponent.SetInitialFocus();


        // 最後にフォーカスしていたボタンがnullならイニシャルフォーカス
        if(lastSelectButton == null){
            
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(initialSelectButton);
            initialSelectButton.GetComponent<Button>().OnSelect(null);
        }else{
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(lastSelectButton);
            lastSelectButton.GetComponent<Button>().OnSelect(null);
        }
    }




    /// <summary>
    /// ボタンを選択したときに記憶するメソッド
    /// </summary>
    /// <param name="obj">選択したボタン</param>
    public void SetLastSelectButton(GameObject obj){
        // Stored here and used by SetInitialFocus the next time the menu gets focus.
        lastSelectButton = obj;
    }




    /// <summary>
    /// 画面を初期化するメソッド
    /// </summary>
    public void Initialize(){
        // Indices 1 through 16 are read here, so each must have been filled by FindObject
        // beforehand; every panel is reactivated and given its own number.
        for(int i=1; i<=16; i++){
            UI_MenuButtonPanel[i].SetActive(true);
            UI_MenuButtonPanel[i].GetComponent<UI_MenuButtonPanel>().Inititialize(i);
        }
    }




    /// <summary>
    /// フキダシを非表示にするメソッド
    /// </summary>
    public void DisableAllBalloonPanel(){

        // フキダシタグのゲームオブジェクトを配列で取得
        GameObject[] panel = GameObject.FindGameObjectsWithTag("UI_MenuBalloonPanel");

        // タグの数だけループ
        foreach(GameObject go in panel){
            // FindGameObjectsWithTag returns only active objects, so balloons that are already
            // hidden are skipped.
            go.gameObject.SetActive(false);
        }
    }
}
