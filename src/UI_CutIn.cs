/*
 * Finds the cut-in object by name and drives it. Both methods restart the object by turning it off
 * and on, then reset it or start its slide.
 */
using UnityEngine;

public class UI_CutIn : MonoBehaviour
{
    private GameObject NakattaKotoNiSuru;
    private UI_CutInNakattaKotoNiSuru NakattaKotoNiSuruComponent;

    //オブジェクトの取得関係
    public void FindObject()
    {
        NakattaKotoNiSuru = GameObject.Find("UI_CutInNakattaKotoNiSuru");
        NakattaKotoNiSuruComponent = NakattaKotoNiSuru.GetComponent<UI_CutInNakattaKotoNiSuru>();

        NakattaKotoNiSuruComponent.FindObject();
    }

    //オブジェクトの初期化
    public void InitNakattaKotoNiSuru()
    {

        NakattaKotoNiSuru.SetActive(false);
        NakattaKotoNiSuru.SetActive(true);
        NakattaKotoNiSuruComponent.Init();
    }

    //メニューへ戻る　カットイン開始
    public void CutInNakattaKotoNiSuru(int flame)
    {
        // Turning the object off first stops any slide coroutine still running from an earlier
        // cut-in.
        NakattaKotoNiSuru.SetActive(false);
        NakattaKotoNiSuru.SetActive(true);
        NakattaKotoNiSuruComponent.CutIn(flame);
    }
}
