/*
 * Maps clicks on the option screen's two buttons, matched by object name, either to resetting the
 * volumes or to returning to the title, and sets the initial focus. Button2Click is public because
 * UI_Option also calls it for cancel and Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// オプション画面におけるボタンフォーカスを司る
/// </summary>
public class UI_OptionButtonController : UI_BaseButtonController {

    [SerializeField]
    private GameObject initialSelectButton;

    private string buttonObjectName1 = "UI_OptionDefault";
    private string buttonObjectName2 = "UI_OptionBack";
    private string gamenName = "[オプション画面]";

    public void SetInitialFocus()
    {
        // Besides making the button the EventSystem's selection, this calls OnSelect directly with
        // null event data to put the button into its selected visual state.
        EventSystem.current.SetSelectedGameObject(initialSelectButton);
        initialSelectButton.GetComponent<Button>().OnSelect(null);
    }

    protected override void OnClick(string objectName)
    {
 
        // Names that match neither button are silently ignored.
        if (buttonObjectName1.Equals(objectName))
        { // 初期化
            Button1Click();
        }
        else if (buttonObjectName2.Equals(objectName))
        { // 戻る
            Button2Click();
        }
    }
       
    /// <summary>
    /// oplnButton
    /// 初期化
    /// </summary>
    private void Button1Click()
    {
        Manager.GetInstance().OutputLog2(1, gamenName + "初期化押下");
        UI_Option.GetInstance().SetInitialVolume();
    }

    /// <summary>
    /// optionButton
    /// 戻る
    /// </summary>
    public void Button2Click()
    {
        // Logs the volumes in effect when leaving the screen, then switches to the title.
        Manager.GetInstance().OutputLog2(1, gamenName + "BGM音量=" + AudioManager.GetInstance().UserSetBgmSlider +
            " SE音量=" + AudioManager.GetInstance().UserSetSeSlider);
        Manager.GetInstance().OutputLog2(1, gamenName + "戻る押下");
        UI.GetInstance().ActiveTitle();
    }
  
}
