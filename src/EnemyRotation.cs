/*
 * Turns this object about its z axis each frame in one of three exclusive modes: a steady left
 * turn, a steady right turn, or turning toward the player. A separate speed routine can ramp the
 * shared per-frame step rotationPerFrame down to zero or toward a target speed. The turn Start
 * methods set the step to 360 divided by a frame count and call StopAllRotation first, so only one
 * turn mode runs; the speed routines only clear each other. Start must run first, because aiming
 * uses the Manager found by name to get the angle to the player.
 */
using UnityEngine;

/// <summary>
/// 敵の本体が回転するスクリプト
/// </summary>
public class EnemyRotation : MonoBehaviour
{
    string gamenName = "[敵の回転]";

    GameObject manager;
    Manager ma;

    const float rateOfCorrecZero = 0.3f; //1フレームあたりの回転角度*この値より現在の角度が離れていなかったら0度に補正してあげる

    float rotationPerFrame; //1フレームあたりの回転量

    //回転探知
    bool isLeftRotation; //左に回転
    bool isRightRotation; //右に回転

    //スムーズに回転ストップ
    bool isStopRotationSmooth;

    //スムーズに回転が遅くなる
    bool isSlwowDownRotationSmooth;

    //プレイヤーを追いかけて自分の向きを変える
    bool isAutoAimToPlayer;
    GameObject player;

    float slowDownPerFlame; //1フレームあたり変化する角度
    float toRotationPerFrame; // The speed a smooth change ends on.
    float toKakudo; //対象への角度
    float hoseiGoNoKakudoSa; //補正後の角度差
    float subEulerAngle;

    //0度に補正するのに使う
    float permissibleRange;
    float eulerAnglesZ;

    void Start()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
    }

    void Update()
    {
        //左に回転したり、右に回転したり
        if(isLeftRotation)
        {
            LeftRotation();
        }
        else if(isRightRotation)
        {
            RightRotation();
        }
        else if(isAutoAimToPlayer)
        {
            AutoAimToPlayer2();
        }

        //徐々に止まるスムーズ回転
        if (isStopRotationSmooth)
        {
            StopRotationSmooth();
        }
        else if (isSlwowDownRotationSmooth)
        {
            SlowDownRotationSmooth();
        }
    }

    /// <summary>
    /// 回転を止めます
    /// </summary>
    public void StopAllRotation()
    {
        isLeftRotation = false;
        isRightRotation = false;
        isStopRotationSmooth = false;
        isSlwowDownRotationSmooth = false;
        isAutoAimToPlayer = false;
    }

    /// <summary>
    /// 徐々に角速度が変化する処理を止めます
    /// </summary>
    public void StopAllChangingSmoothRotationSpeed()
    {
        isStopRotationSmooth = false;
        isSlwowDownRotationSmooth = false;
    }

    /// <summary>
    /// 回転の速さを変更する。その時点の向きは変わらない。
    /// </summary>
    public void ChangeRotationSpeed(int flame)
    {
        // Example: flame = 120 gives 3 degrees per frame, one full turn in 120 frames. Any running
        // turn uses the new step from the next frame.
        rotationPerFrame = 360.0f / flame;
        Debug.Log(gamenName + "ChangeRotationSpeed = " + rotationPerFrame.ToString("##0.000"));
    }

    /// <summary>
    /// 回転後の体の角度を指定する
    /// </summary>
    public void ChangeEnemyRotation(float kakudo)
    {
        transform.rotation = Quaternion.AngleAxis(kakudo, Vector3.forward);
    }

    /************************
     * 左に回転する
     ************************/
    /// <summary>
    /// 左回転を開始する
    /// </summary>
    public void StartLeftRotation(int flame)
    {
        StopAllRotation();
        isLeftRotation = true;
        rotationPerFrame = 360.0f / flame;
    }

    /// <summary>
    /// 左回転する
    /// </summary>
    void LeftRotation()
    {
        // The left turn adds the step to z and the right turn subtracts it. Both then call
        // CorrectZero to remove drift that builds up near 0 degrees.
        transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, 0.0f, rotationPerFrame);
        CorrectZero();
    }

    /***************************
     * 右に回転する
     ***************************/
    /// <summary>
    /// 右回転を開始する
    /// </summary>
    public void StartRightRotation(int flame)
    {
        StopAllRotation();
        isRightRotation = true;
        rotationPerFrame = 360.0f / flame;
    }

    /// <summary>
    /// 右回転する
    /// </summary>
    void RightRotation()
    {
        transform.eulerAngles = transform.eulerAngles - new Vector3(0.0f, 0.0f, rotationPerFrame);
        CorrectZero();
    }

    /***************************
    * 徐々に回転をストップする
    ***************************/
    /// <summary>
    /// 指定したフレームで回転がストップする
    /// </summary>
    public void StartStopRotationSmooth(int takeCarefFlame)
    {
        // The decrement is derived from the current step. Example: 3 degrees per frame over 60
        // frames removes 0.05 each frame.
        slowDownPerFlame = rotationPerFrame / takeCarefFlame;

        StopAllChangingSmoothRotationSpeed();

        isStopRotationSmooth = true;
    }

    /// <summary>
    /// スムーズに回転をストップする
    /// </summary>
    void StopRotationSmooth()
    {
        float nextAngle = rotationPerFrame - slowDownPerFlame;
        rotationPerFrame = nextAngle;

        // Only a step below zero ends the ramp. The step is clamped to 0 and StopAllRotation is
        // called, which also clears isStopRotationSmooth.
        if(rotationPerFrame < 0.0f)
        {
            rotationPerFrame = 0.0f;
            StopAllRotation();
        }
    }

    /*************************************
     * プレイヤーに向かって回転する
     ***************************************/
    /// <summary>
    /// プレイヤーに対して振り向く処理開始
    /// </summary>
    public void StartAutoAimToPlayer(int aimSpeedFlame)
    {

        // rotationPerFrame is set before StopAllRotation, which clears flags only, so the new step
        // is kept.
        player = GameManager.GetInstance().player;
        //1フレームあたりの回転量を求める
        rotationPerFrame = 360.0f / aimSpeedFlame;

        StopAllRotation();
        isAutoAimToPlayer = true;
    }

    /// <summary>
    /// プレイヤーの方へ回転する（Rotation型 Zだけ変更する）
    /// </summary>
    void AutoAimToPlayer2()
    {
        toKakudo = ma.GetGameobjectToGameobjectKakudo(this.gameObject, player);
        // The difference (current minus target) decides the turn. If it is smaller than one step,
        // the body snaps to the target; a negative difference adds the step and a positive one
        // subtracts it. Example: at 10 degrees aiming at 350 with 3 per frame, -340 becomes 20, so
        // z goes 10, 7, 4 and on through 0.
        hoseiGoNoKakudoSa = AutoAimToPlayer2SubEulerAngle(this.transform.localEulerAngles.z, toKakudo);

        //差が1回の移動量より小さければ対象の角度に合わせる
        if (Mathf.Abs(hoseiGoNoKakudoSa) < Mathf.Abs(rotationPerFrame))
        {
            ChangeEnemyRotation(toKakudo);
        }
        else if(hoseiGoNoKakudoSa < 0.0f)
        {
            ChangeEnemyRotation(this.transform.localEulerAngles.z + rotationPerFrame);
        }
        else
        {
            ChangeEnemyRotation(this.transform.localEulerAngles.z - rotationPerFrame);
        }
    }

    /// <summary>
    /// AutoAimToPlayer2専用の差角を求める。
    /// Unityの仕様で変位が0～360度になっているので、絶対値が小さくなる方のぶれ幅に補正する
    /// [例]59-359=-300度回転するには、360度足す=+60度動くのが自然
    /// </summary>
    /// <param name="thisEulerAngle"></param>
    /// <param name="toEulerAngle"></param>
    float AutoAimToPlayer2SubEulerAngle(float thisEulerAngle, float toEulerAngle)
    {
        // For angles in 0..360, this folds the difference into -180..180. Above 180 it wraps down
        // by 360, between -180 and 180 it passes through, and at or below -180 it wraps up by 360,
        // so exactly -180 comes back as 180.
        subEulerAngle = thisEulerAngle - toEulerAngle;

        if(subEulerAngle > 180.0f)
        {
            return subEulerAngle - 360.0f;
        }
        else if(subEulerAngle > 0.0f)
        {
            return subEulerAngle;
        }
        else if(subEulerAngle > -180.0f)
        {
            return subEulerAngle;
        }
        else
        {
            return subEulerAngle + 360.0f;
        }
    }

    /***********************************
     * スムーズに収束する
     ***********************************/
    public void StartSlowDownRotationSmooth(int takeCarefFlame, int toSpeedFlame)
    {
        float slowdownPerFlame;

        // Example: a current step of 3, toSpeedFlame 360 (target 1) and takeCarefFlame 60 give a
        // change of 2/60 per frame. A faster target makes the change negative, so the same
        // subtraction speeds the turn up.
        toRotationPerFrame = 360.0f / toSpeedFlame;
        slowdownPerFlame = rotationPerFrame - toRotationPerFrame;
        slowDownPerFlame = slowdownPerFlame / takeCarefFlame;

        StopAllChangingSmoothRotationSpeed();
        
        isSlwowDownRotationSmooth = true;
    }

    void SlowDownRotationSmooth()
    {
        // Steps toward the target speed and holds it once reached, slowing down or speeding up.
        rotationPerFrame = rotationPerFrame - slowDownPerFlame;
        // The product is zero or negative once the speed has reached or passed the target from
        // either side. The speed is then snapped to the target and the ramp ends.
        if ((rotationPerFrame - toRotationPerFrame) * slowDownPerFlame <= 0.0f)
        {
            rotationPerFrame = toRotationPerFrame;
            isSlwowDownRotationSmooth = false;
        }
        // If the speed ends up below zero, it is clamped to 0 and all rotation stops.
        if (rotationPerFrame < 0.0f)
        {
            rotationPerFrame = 0.0f;
            StopAllRotation();
        }
    }
    /******************************
     * 
     * 回転制御中の細かな処理
     * 
     ******************************/

    /// <summary>
    /// 0度近い数値が現在角度なら0に補正する。
    /// [目的]左回転、右回転の計算誤差の蓄積を0に補正する
    /// 1回の移動量の30％以内の角度を0度とみなす
    /// </summary>
    void CorrectZero()
    {
        //1回の移動量の30％を0に補正する判定に含める。
        permissibleRange = rotationPerFrame * rateOfCorrecZero;

        eulerAnglesZ = this.transform.rotation.eulerAngles.z;
        // eulerAngles reports z in 0..360, so both ends are tested. Example: at 3 degrees per
        // frame the range is 0.9, so a z of 0.4 or 359.5 snaps to exactly 0.
        if (Mathf.Abs(eulerAnglesZ) < permissibleRange || Mathf.Abs(eulerAnglesZ - 360.0f) < permissibleRange)
        {
            this.transform.rotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
        }
    }
}
