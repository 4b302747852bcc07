/*
 * Base for button handlers: the public OnClick, hooked to a button's event, passes this
 * GameObject's name to the handler stored in button, whose override decides what happens.
 */
using UnityEngine;

//継承して使うからpublicに変更
public class UI_BaseButtonController : MonoBehaviour
{
    public UI_BaseButtonController button;

    //ボタン内のOnClick()にSendMessageするためのメソッド
    public void OnClick()
    {
        if(button == null)
        {
            throw new System.Exception("[UI_BaseButtonController.OnClick()]Button instance is null!!");
        }
        button.OnClick(gameObject.name);
    }

    //ボタンクリック時の処理を実行する
    protected virtual void OnClick(string objectName)
    {
        //継承しない限りここを実行したらだめー
        Debug.Log("[UI_BaseButtonController.OneClick()] ここには来れないはずですぅ");
    }
}
