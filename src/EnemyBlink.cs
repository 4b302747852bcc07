/*
 * Drives the alpha of this object's SpriteRenderer in one of two blink modes: a smooth ramp up and
 * down, or a sudden on/off switch. The public Start methods choose the mode, and Update advances
 * it once per frame. Each Start method first clears both mode flags, so at most one mode is active
 * at a time. The sprite starts fully transparent. Alpha is computed on a 0 to 255 scale and
 * divided by 255 when written, and every write also resets the colour to white.
 */
using UnityEngine;

/// <summary>
/// 敵の点滅クラス。
/// </summary>
public class EnemyBlink : MonoBehaviour
{

    SpriteRenderer spriteRenderer; //spriteRenderer
    Color nowColor; //現在の色
    float nextAlpha; //次のアルファの値

    float changeInAlphaValuePerFrame; //滑らか点滅における1Frameあたりの透明度の変化量

    bool smoothBlinkMinMaxMaxMin; //滑らか点滅 状態変数
    /// <summary>
    /// Not reset by StartSmoothBlinkMinMaxMaxMin, so a restarted smooth blink continues in
    /// whichever direction it was last going.
    /// </summary>
    bool smoothBlinkMinMaxMaxMinIsUp; //滑らか点滅でアルファが上昇中か
    bool suddenBlink; //急激な点滅 状態変数
    int suddenBlinkFlameCounter; //急激な点滅の切り替え周期計算用カウンタ
    /// <summary>
    /// The colour switches only when the counter exceeds this value, so a value of 5 toggles the
    /// sprite every 6 frames.
    /// </summary>
    int suddenBlinkToSwitchFlame; //急激な点滅の色が切り替わる周期

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        //点滅 状態変数リセット
        smoothBlinkMinMaxMaxMin = false;
        smoothBlinkMinMaxMaxMinIsUp = true;
        suddenBlink = false;
        suddenBlinkFlameCounter = 0;
        //急激な点滅の切り替え周期計算用カウンタリセット
        suddenBlinkFlameCounter = 0;
    }

    /// <summary>
    /// 毎フレーム処理
    /// </summary>
    void Update()
    {
        if (smoothBlinkMinMaxMaxMin)
        {
            SmoothBlinkMinMaxMaxMin();
        }
        else if (suddenBlink)
        {
            SuddenBlink();
        }
    }

    /// <summary>
    /// アルファ値セット 0.0f(透明)～255.0f(不透明)
    /// </summary>
    public void SetAlpha(float alpha)
    {
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, alpha/255.0f);
    }

    /// <summary>
    /// すべての点滅を停止する
    /// </summary>
    void AllBlinkStop()
    {
        smoothBlinkMinMaxMaxMin = false;
        suddenBlink = false;
    }

    /// <summary>
    /// 滑らか点滅を開始する 滑らか点滅MinMax→Max→Minと指定フレームで表示する
    /// </summary>
    public void StartSmoothBlinkMinMaxMaxMin(int flame)
    {
        AllBlinkStop();
        smoothBlinkMinMaxMaxMin = true;

        // Example: flame = 30 gives 8.5 per frame, so alpha takes about 30 frames to climb from 0
        // to 255 and about 30 more to fall back.
        changeInAlphaValuePerFrame = 255.0f / flame; //1Frameあたりの透明度の変化量定義
    }

    /// <summary>
    /// 滑らか点滅MinMax→Max→Min 指定フレームで表示する
    /// ・指定フレーム数で滑らかに透明度を変化して、点滅する。
    /// ・透明度は、透明→不透明→透明を繰り返す。
    /// </summary>
    void SmoothBlinkMinMaxMaxMin()
    {
        // The current alpha is read back from the renderer each frame, so a SetAlpha call from
        // outside moves the point where the ramp continues.
        nowColor = spriteRenderer.color;

        if (smoothBlinkMinMaxMaxMinIsUp)
        {
            nextAlpha = (nowColor.a * 255) + changeInAlphaValuePerFrame;
            // An overshoot is clamped to 255 and the direction flips, so the next frame starts
            // moving down; the falling branch mirrors this at 0.
            if (nextAlpha > 255.0f)
            {
                nextAlpha = 255.0f;
                smoothBlinkMinMaxMaxMinIsUp = false;
            }
            SetAlpha(nextAlpha);
        }
        else
        {
            nextAlpha = (nowColor.a * 255) - changeInAlphaValuePerFrame;
            if (nextAlpha < 0.0f)
            {
                nextAlpha = 0.0f;
                smoothBlinkMinMaxMaxMinIsUp = true;
            }
            SetAlpha(nextAlpha);
        }
    }

    /// <summary>
    /// 急激な点滅を開始する。指定したフレーム間隔でパッと切り替わる
    /// </summary>
    public void StartSuddenBlink(int flame)
    {
        AllBlinkStop();
        suddenBlink = true;
        suddenBlinkToSwitchFlame = flame;
        suddenBlinkFlameCounter = 0;
    }

    /// <summary>
    /// 急激な点滅 指定したフレーム間隔でパッと切り替わる
    /// </summary>
    void SuddenBlink()
    {
        suddenBlinkFlameCounter = suddenBlinkFlameCounter + 1;

        if (suddenBlinkFlameCounter > suddenBlinkToSwitchFlame)
        {
            // The counter restarts on each switch. The toggle tests for exactly zero alpha, so any
            // partial alpha, for example one left by the smooth blink, counts as visible and is
            // set to transparent.
            suddenBlinkFlameCounter = 0;

            //現在の状態と逆の透明度にセットする
            if (spriteRenderer.color.a == 0.0f)
            {
                SetAlpha(255.0f);
            }
            else
            {
                SetAlpha(0.0f);
            }
        }
    }

}
