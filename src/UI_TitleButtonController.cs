/*
 * Drives the title menu buttons. FindObject must run before any click, because the handlers use
 * the Manager, UI and ResourceServerURL components it caches by scene object name. OnClick
 * receives the clicked object's name, remembers that object for SetInitialFocus, and dispatches to
 * one handler by exact string match. Every handler first logs at level 1 with the screen label,
 * then either opens a UI panel or passes a URL from ResourceServerURL to Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_TitleButtonController : UI_BaseButtonController
{
    /// <summary>
    /// Focus target used when no button has been clicked yet.
    /// </summary>
    [SerializeField] GameObject initialSelectButton;
    /// <summary>
    /// Set by OnClick; GameObject.Find returns null for a missing or inactive object, so focus can
    /// fall back to initialSelectButton.
    /// </summary>
    [SerializeField] GameObject lastSelectButton;

    GameObject manager;
    Manager ma;

	GameObject UI;
    UI UIComponent;
	GameObject UI_Title;

    GameObject Resource;
    ResourceServerURL URL;

    GameObject UI_TitleMenuGameStart;

	string buttonObjectNameGameStart = "UI_TitleMenuGameStart";
	string buttonObjectNameLocalScore = "UI_TitleMenuLocalScore";
	string buttonObjectNameEnterPlayerName = "UI_TitleMenuEnterPlayerName";
	string buttonObjectNameOption = "UI_TitleMenuOption";
	string buttonObjectNameExitGame = "UI_TitleMenuExitGame";
	string buttonObjectNameWebSite = "UI_TitleMenuWebSite";
	string buttonObjectNameTwitter = "UI_TitleMenuTwitter";
	string buttonObjectNameDiscord = "UI_TitleMenuDiscord";
	string buttonObjectNameOnlineManual = "UI_TitleMenuOnlineManual";

    /// <summary>
    /// Screen label prefixed to every log message sent through OutputLog2.
    /// </summary>
    string gamenName = "[タイトル]";

	public void FindObject()
	{
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        this.UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        this.UI_Title = GameObject.Find("UI_Title");

        this.Resource = GameObject.Find("Resource");
        this.URL = Resource.GetComponent<ResourceServerURL>();

        UI_TitleMenuGameStart = GameObject.Find("UI_TitleMenuGameStart");
	}

    /// <summary>
    /// Restores keyboard or pad focus to the last clicked button if one is known, otherwise to the
    /// initial one. Calling the Button's OnSelect directly puts it into its selected state without
    /// waiting for the event system.
    /// </summary>
    public void SetInitialFocus()
    {
        if(lastSelectButton == null)
        {
            EventSystem.current.SetSelectedGameObject(initialSelectButton);
            initialSelectButton.GetComponent<Button>().OnSelect(null);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(lastSelectButton);
            lastSelectButton.GetComponent<Button>().OnSelect(null);
        }
    }

    protected override void OnClick(string objectName)
    {
        // Re-fetches the UI component on every click, so panel switching does not depend on
        // FindObject having run.
        this.UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        lastSelectButton = GameObject.Find(objectName);

        if(buttonObjectNameGameStart.Equals(objectName))
        {
            Button1Click();
        }
        else if(buttonObjectNameLocalScore.Equals(objectName))
        {
            Button2Click();
        }
        else if(buttonObjectNameEnterPlayerName.Equals(objectName))
        {
            Button3Click();
        }
        else if(buttonObjectNameOption.Equals(objectName))
        {
            Button31Click();
        }
        else if(buttonObjectNameExitGame.Equals(objectName))
        {
            Button4Click();
        }
		else if(buttonObjectNameWebSite.Equals(objectName))
        {
            Button5Click();
        }
        else if(buttonObjectNameTwitter.Equals(objectName))
        {
            Button6Click();
        }
        else if(buttonObjectNameDiscord.Equals(objectName))
        {
            Button7Click();
        }
        else if(buttonObjectNameOnlineManual.Equals(objectName))
        {
            Button8Click();
        }
        else
        {
            // Any button name not listed above raises this exception, so a new menu button needs
            // its own branch here.
            throw new System.Exception("[UI_TitleButtonController.OnClick()]Not implemented!!");
        }
    }

	/// <summary>
	/// The handler names do not match the menu order; the field name compared in OnClick shows
	/// which button each one serves.
	/// </summary>
	public void Button1Click()
    {
        ma.OutputLog2(1,gamenName + "ゲーム開始ボタン");
		UIComponent.ActiveMenu();
    }

	public void Button2Click()
    {
        ma.OutputLog2(1,gamenName + "ローカルハイスコアボタン");
        UIComponent.ActiveScoreBoard();
    }

	public void Button3Click()
    {
        ma.OutputLog2(1,gamenName + "プレイヤーネーム変更ボタン");
		UIComponent.ActiveInputScoreName();
    }

    public void Button31Click()
    {
        ma.OutputLog2(1,gamenName + "オプションボタン");
        UIComponent.ActiveOption();
    }

	public void Button4Click()
    {
        ma.OutputLog2(1,gamenName + "ゲーム終了ボタン");
		UIComponent.ActiveExitGame();
    }

	public void Button5Click()
    {
        ma.OutputLog2(1,gamenName + "Webサイト表示ボタン");
        // URL must have been cached by FindObject, or this line throws a NullReferenceException.
        Application.OpenURL(URL.URL_WebSite);
    }

	public void Button6Click()
    {
        ma.OutputLog2(1,gamenName + "Twitter表示ボタン");
        Application.OpenURL(URL.URL_Twitter);
    }

	public void Button7Click()
    {
        ma.OutputLog2(1,gamenName + "Discord表示ボタン");
        Application.OpenURL(URL.URL_Discord);
    }

    public void Button8Click()
    {
        ma.OutputLog2(1,gamenName + "オンラインマニュアルボタン");
        Application.OpenURL(URL.URL_OnlineManual);
    }
}
