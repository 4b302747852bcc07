using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボタンパネルにスコアを表示
/// </summary>
public class UI_MenuButonScore : MonoBehaviour{

    /// <summary>
    /// タイトルテキスト
    /// </summary>
    [SerializeField]
    GameObject titleText;


    /// <summary>
    /// イメージオブジェクト
    /// </summary>
    [SerializeField]
    GameObject image;


    /// <summary>
    /// 被弾テキスト
    /// </summary>
    [SerializeField]
    GameObject bombedText;


    /// <summary>
    /// タイムテキスト
    /// </summary>
    [SerializeField]
    GameObject timeText;


    /// <summary>
    /// ゲームナンバー数値
    /// </summary>
    int gameNoInt;

    /// <summary>
    /// The hit count text's own colour, put back when a record has hits.
    /// </summary>
    Color bombedTextColor;

    void Awake(){
        bombedTextColor = bombedText.GetComponent<Text>().color;
    }
    


    /// <summary>
    /// ローカルスコアを表示するメソッド
    /// </summary>
    public void SetLocalScore(){

        image.SetActive(false);


        // The last 4 characters of the object name are taken as the game number, so a name shorter
        // than 4 throws in Substring.
        if(int.TryParse(SubStringRight(this.name, 4), out gameNoInt)){

            var time    = Score.GetInstance().GetLocalHightScore2Time(gameNoInt);// 目標数を正常に倒すまでに掛かった時間
            var bombed  = Score.GetInstance().GetLocalHightScore2Bombed(gameNoInt);// その間弾を被弾した回数


            // もし 0ならスコアを表示しない
            if(time == 0){
                titleText.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
                bombedText.GetComponent<Text>().text = "";
                timeText.GetComponent<Text>().text = "";


            }else{
                titleText.GetComponent<RectTransform>().localPosition = new Vector3(0,5,0);

                bombedText.GetComponent<Text>().text = bombed.ToString()+"回被弾";

                // もし 0なら色を付ける
                if(bombed == 0){
                    bombedText.GetComponent<Text>().color = new Color(0.7019608f,0.08235294f,0.2f,1f);
                }else{
                    bombedText.GetComponent<Text>().color = bombedTextColor;
                }

                timeText.GetComponent<Text>().text = time.ToString("0.000")+"秒";
            }
        
        }else{
            // A name whose last 4 characters are not an integer is treated as a setup error and
            // throws.
            throw new System.Exception("[UI_MenuButonScore.SetLocalScore()] Parceでエラー！！ this.name="+this.name);   
        }
    }




    /// <summary>
    /// 変数 buttonName を一番右の数文字出力する
    /// </summary>
    /// <param name="buttonName"> 出力したい文字 </param>
    private string SubStringRight(string buttonName, int digit){
        // Throws if digit is larger than the name's length.
        return buttonName.Substring(buttonName.Length - digit, digit);
    }
}
