/*
 * Handles the local score board's buttons: going back to the title or opening the web score board.
 * FindObject caches Manager, UI and ResourceServerURL by object name and must run before any
 * button handler; UI_ScoreBoard.FindObject calls it. Clicks are routed by the clicked object's
 * name, and an unrecognized name throws.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// スコアボード画面におけるボタンフォーカスを司る
/// </summary>
public class UI_ScoreBoardButtonController : UI_BaseButtonController
{
    private GameObject manager;
    private Manager ma;

    private GameObject UI;
    private global::UI UIComponent;
    private GameObject UI_Title;

    private GameObject Resource;
    private ResourceServerURL URL;

    private GameObject UI_ScoreBoardCancel;

    private string buttonObjectNameGameCancel = "UI_ScoreBoardCancel";
    private string buttonObjectNameWebScoreBoard = "UI_ScoreBoardWebScoreBoard";
    private string gamenName = "[ローカルスコアボード]";

    // ゲームオブジェクトを見つけていく
    public void FindObject()
    {
        this.manager = GameObject.Find("Manager");
        this.ma = manager.GetComponent<Manager>();

        this.UI = GameObject.Find("UI");
        this.UIComponent = this.UI.GetComponent<global::UI>();

        this.UI_Title = GameObject.Find("UI_Title");

        this.Resource = GameObject.Find("Resource");
        this.URL = Resource.GetComponent<ResourceServerURL>();

        // The cancel button is both the initial focus target and one of the two names OnClick
        // accepts.
        UI_ScoreBoardCancel = GameObject.Find("UI_ScoreBoardCancel");
    }

    /// <summary>
    /// 初期フォーカス設定
    /// </summary>
    public void SetInitialFocus()
    {
        EventSystem.current.SetSelectedGameObject(UI_ScoreBoardCancel);
        UI_ScoreBoardCancel.GetComponent<Button>().OnSelect(null);
    }

    protected override void OnClick(string objectName)
    {
        if (buttonObjectNameWebScoreBoard.Equals(objectName))
        { // 全体スコアボード
            Button7Click();
        }
        else if (buttonObjectNameGameCancel.Equals(objectName))
        { // タイトル画面に戻る
            Button6Click();
        }
        else
        {
            // Any other button name routed here raises an exception, unlike the option controller,
            // which ignores unknown names.
            throw new Exception("[UI_TitleButtonController.OnClick()]Not implemented!!");
        }
    }

    /// <summary>
    /// ScoreBoardCancelButton
    /// タイトル画面に戻る
    /// </summary>
    public void Button6Click()
    {
        // Logs the press through the cached Manager before switching to the title, so FindObject
        // must already have run.
        ma.OutputLog2(1, gamenName + "キャンセルボタン押下");

        UIComponent.ActiveTitle();
    }

    /// <summary>
    /// ScoreBoardWebScoreBoardButton
    /// WebスコアボードをOpenする
    /// </summary>
    public void Button7Click()
    {
        ma.OutputLog2(1, gamenName + "Web Score Board押下");

        // Application.OpenURL hands the address to the platform, normally the default browser. It
        // always opens the URL_ScoreBoardEnemy1Easy entry, whatever game is selected.
        Application.OpenURL(URL.URL_ScoreBoardEnemy1Easy);
    }
}
