/*
 * Slides a UI text from right to left over a given number of frames. Init parks it at x 1000 and y
 * -400, and CutIn starts the sliding coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_CutInNakattaKotoNiSuru : MonoBehaviour
{
    private GameObject NakattaKotoNiSuru;
    //ゲームオブジェクトなのに必要ないかと思って、RECTTRANSFPRMに変えたら直った
    private RectTransform NakattaKotoNiSuruRectTransform;

    //カットインの位置
    private Vector3 cutInPosition;

    private const float RECT_TRANSFORM_POS_MAX_X = 1000f;// RectTransformのPosが取る値：最大値
    private const float RECT_TRANSFORM_POS_MIN_X = -750f;// RectTransformのPosが取る値：最小値
    private const float RECT_TRANSFORM_POS_Y = -400f;// RectTransformのPosが取る値：固定値

    //オブジェクトの取得関係
    public void FindObject()
    {
        NakattaKotoNiSuru = GameObject.Find("UI_CutInNakattaKotoNiSuruText");

        NakattaKotoNiSuruRectTransform = NakattaKotoNiSuru.GetComponent<RectTransform>();

        //オブジェクトの位置の各種初期化処理
        Init();
    }

    //オブジェクトの初期化
    public void Init()
    {

        //rectTransformで動かすよ
        Vector3 position = new Vector3(RECT_TRANSFORM_POS_MAX_X, RECT_TRANSFORM_POS_Y, 0f);
        NakattaKotoNiSuruRectTransform.anchoredPosition = position;
    }

    //メニューへ戻る　カットイン開始
    public void CutIn(int flame)
    {
        StartCoroutine(CutInCoroutine(flame));  
    }

    //指定フレームかけて右から左へ移動する
    private IEnumerator CutInCoroutine(int flame)
    {
        cutInPosition = NakattaKotoNiSuruRectTransform.anchoredPosition;
        // The step per frame is the full 1750-unit span divided by flame; for example, flame 35
        // gives 50 units.
        float idouTanni = (RECT_TRANSFORM_POS_MAX_X - RECT_TRANSFORM_POS_MIN_X) / flame;
        // i runs from 0 to flame inclusive, so x goes from exactly 1000 to exactly -750 over flame
        // + 1 positions, while y is kept from the current anchored position.
        for (int i = 0; i <= flame; i++)
        {
            //オブジェクトの絶対位置
            cutInPosition.x = RECT_TRANSFORM_POS_MAX_X - (idouTanni * i);

            //RectTransform使ってるからuGuiが参照するよ
            NakattaKotoNiSuruRectTransform.anchoredPosition = cutInPosition;
            yield return new WaitForFrame(1);
            
            
        }
    }
}
