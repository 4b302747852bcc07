/*
 * Shows the pre-battle warning banner: six Text objects that are faded in, pulsed, and faded out
 * by alpha, plus a network-error panel. FindObject caches the objects, and Initialize must follow
 * it to make the banner transparent and to show the error panel only when ServerConnect reports no
 * connection. Callers yield on FlashWarning to wait for the whole animation. WaitForFrame is the
 * custom yield used to advance the animation one frame at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Warning : MonoBehaviour
{
    [SerializeField] GameObject UI_WarningNetworkError;
    GameObject UI;
    UI UIComponent;
    GameObject UI_WarningUeObi;
    GameObject UI_WarningWarning;
	GameObject UI_WarningALittleBattleShip;
	GameObject UI_WarningEnamyName;
    Text UI_WarningEnamyNameText;
	GameObject UI_WarningIsApprochingFast;
    GameObject UI_WarningShitaObi;
    public void FindObject()
    {
        this.UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();

        this.UI_WarningUeObi = GameObject.Find("UI_WarningUeObi");
        this.UI_WarningWarning = GameObject.Find("UI_WarningWarning");
        this.UI_WarningALittleBattleShip = GameObject.Find("UI_WarningALittleBattleShip");
        // The lookup string is spelled "UI_WarningEanamyName"; the scene object must carry exactly
        // that name.
        this.UI_WarningEnamyName = GameObject.Find("UI_WarningEanamyName");
        this.UI_WarningIsApprochingFast = GameObject.Find("UI_WarningIsApprochingFast");
        this.UI_WarningShitaObi = GameObject.Find("UI_WarningShitaObi");

        this.UI_WarningEnamyNameText = UI_WarningEnamyName.GetComponent<Text>();
    }

    public void SetEnemyName()
    {
        // The name comes from Manager, keyed by the integer the UI component returns for the
        // current game.
        this.UI_WarningEnamyNameText.text = Manager.GetInstance().GetEnemyName(UIComponent.GetGameNameToInt());
    }

    public void Initialize()
    {
        // Alpha is stored on a 0–255 scale and divided by 255 for Color, so 0 makes every banner
        // text fully transparent.
        float alpha = 0;
        UI_WarningUeObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
        UI_WarningWarning.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
        UI_WarningALittleBattleShip.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
        UI_WarningEnamyName.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
        UI_WarningIsApprochingFast.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
        UI_WarningShitaObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);

        if(ServerConnect.GetInstance().IsConectServer())
        {
            UI_WarningNetworkError.SetActive(false);
        }
        else
        {
            UI_WarningNetworkError.SetActive(true);
        }
    }

    /// <summary>
    /// Wrapping with StartCoroutine lets a caller yield on this method and resume only after the
    /// full animation ends.
    /// </summary>
    public IEnumerator FlashWarning(int kaisuu)
    {
        yield return StartCoroutine(FlashWarningCoroutine(kaisuu));
    }
    IEnumerator FlashWarningCoroutine(int kaisuu)
    {
        // The fade-in adds 6 per frame: it writes 0, 6 … 252 over 43 frames and exits with alpha
        // at 258.
        float alpha = 0;
        while(alpha < 255)
        {
            UI_WarningUeObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningWarning.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningALittleBattleShip.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
            UI_WarningEnamyName.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningIsApprochingFast.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
            UI_WarningShitaObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            alpha += 6;

            yield return new WaitForFrame(1);
        }
        // The banner pulses kaisuu − 1 times, so a kaisuu of 1 or less gives only the fade-in and
        // fade-out.
        for(int i = 1; i < kaisuu; i++)
        {
            // Each pulse starts at 258 and steps down by 4, writing down to 102 and exiting at 98.
            // It then climbs back by 4, writing 98 … 254 and exiting at 258 again.
            while(alpha > 100)
            {
                UI_WarningUeObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningWarning.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningALittleBattleShip.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
                UI_WarningEnamyName.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningIsApprochingFast.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
                UI_WarningShitaObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                alpha -= 4;
                yield return new WaitForFrame(1);
            }
            while(alpha < 255)
            {
                UI_WarningUeObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningWarning.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningALittleBattleShip.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
                UI_WarningEnamyName.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                UI_WarningIsApprochingFast.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
                UI_WarningShitaObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
                alpha += 4;
                yield return new WaitForFrame(1);
            }
        }
        // The fade-out subtracts 6 per frame starting from 258; the last alpha written is 6/255,
        // because the loop exits when alpha reaches 0.
        while(alpha > 0)
        {
            UI_WarningUeObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningWarning.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningALittleBattleShip.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
            UI_WarningEnamyName.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            UI_WarningIsApprochingFast.GetComponent<Text>().color = new Color(1, 1, 1, alpha / 255);
            UI_WarningShitaObi.GetComponent<Text>().color = new Color(1, 0, 0, alpha / 255);
            alpha -= 6;

            yield return new WaitForFrame(1);
        }
    }
}

/// <summary>
/// A yield instruction that suspends a coroutine until a given number of frames have passed since
/// it was constructed.
/// </summary>
public class WaitForFrame : CustomYieldInstruction
{
    int endFrame;

    public WaitForFrame(int waitFrame)
    {
        // Fixes the target frame at construction; WaitForFrame(1) created on frame 100 resumes
        // once Time.frameCount reaches 101.
        endFrame = waitFrame + Time.frameCount;
    }

    public override bool keepWaiting { get { return endFrame > Time.frameCount; } }
}
