/*
 * Writes the help text once, at Start, into the Text on the serialized help object: the version
 * from Const.CO first, then one key per line.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_InGameHelp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.UI_InGameHelpText.GetComponent<Text>().text = "Ver" + Const.CO.GetDisplayVersion()
            + "\r\n"
            + "(ESC)ゲーム中断\r\n" +
              "(R)   リトライ\r\n" +
              "(Z),パッドボタン⓪  攻撃\r\n" +
              "(X),パッドボタン①  減速移動";
    }

    [SerializeField]
    GameObject UI_InGameHelpText;
}
