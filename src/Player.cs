/*
 * Controls the player ship. Each frame, Update reads speed, movement and shot input, moves the
 * ship inside fixed bounds, and fires an eight-shot spread through Spaceship while the shot button
 * is held and IsCanShoot is set. GameManager switches IsCanShoot and the clear invincibility, and
 * hits are ignored while that invincibility is on. A hit by an enemy or enemy bullet adds 10 to
 * the score time, plays effects, starts a short hit stop that slows time and fades out enemy
 * bullets, and grants 0.8 seconds of invulnerability.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Property;

public class Player : MonoBehaviour
{
    private string gamenName = "[プレイヤー]";

    /// <summary>
    /// Bullet speed passed to every ShotNWay call.
    /// </summary>
    private float shotSpeed = 15.0f;

    /// <summary>
    /// Frames a shot waits before the next one; the counter trace is in Update.
    /// </summary>
    private int shotDelayFlame = 2;

    /// <summary>プレイヤー当り判定色エフェクト</summary>
    [SerializeField]
    private GameObject TimePlusEffect;

    private Spaceship spaceship;

    private GameObject came;

    private Camera cs;

    private GameObject scoreGUI;

    private Vector3 zero = new Vector3(0, 0, 0);

    private Vector3 syoumenNoTyottoHidari = new Vector3(-0.08f, 0, 0);

    private Vector3 syoumenNoTyottoMigi = new Vector3(0.08f, 0, 0);

    private Vector3 tyottoHidari = new Vector3(-0.09f, 0, 0);

    private Vector3 tyottoMigi = new Vector3(0.09f, 0, 0);

    /// <summary>
    /// Scale for the outer shots; scaleInner is used for the inner four.
    /// </summary>
    private Vector3 scaleOuter = new Vector3(0.20f, 0.40f, 1);

    private Vector3 scaleInner = new Vector3(0.40f, 0.40f, 1.0f);

    /// <summary>
    /// Public, but Update overwrites it every frame with 0.8 or 2.2.
    /// </summary>
    public float speed;

    private GameObject UI_UpperScore;

    private GameObject Score;

    private GameObject UI;

    private UI UIComponent;

    /// <summary>
    /// Remaining invulnerability in seconds. It counts down with scaled time in Update, and a hit
    /// counts only once it is below zero.
    /// </summary>
    private float mutekiJikan;

    private bool isClearMuteki;

    public bool doShot;

    private float zenkaiShotTime;

    /// <summary>
    /// 射撃用カウンター
    /// </summary>
    private int shotFlameCounter;

    private Vector2 pos;

    private float x;

    private float xDigital;

    private float xKeyboard;

    private float y;

    private float yDigital;

    private float yKeyboard;

    /// <summary>生成時以外は動けない防止用</summary>
    public bool IsCanShoot { get; set; }

    /// <summary>
    /// Looks up UI_UpperScore, Score and UI by name, so those objects must exist when the player
    /// spawns.
    /// </summary>
    void Start()
    {
        shotFlameCounter = 0;
        this.UI_UpperScore = GameObject.Find("UI_UpperScore");

        this.Score = GameObject.Find("Score");
        this.UI = GameObject.Find("UI") ;
        this.UIComponent = UI.GetComponent<UI>();
        spaceship = GetComponent<Spaceship>();
        SetNotClearMutekiNow();

        doShot = true;
    }

    void Update()
    {

        //移動速度をスローに
        if (Input.GetButton("Slow Move (keyboard)") || Input.GetButton("Slow Move (joystick)"))
        {
            speed = 0.8f;
        }
        else
        {
            speed = 2.2f;
        }

        //ゲームパッドのアナログスティック左右
        x = Input.GetAxisRaw("Move LeftRight (joystick analog)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY ANA x=" + x.ToString("0.00"));
        }
        //ゲームパッド左右の十字キー
        xDigital = Input.GetAxis("Move LeftRight (joystick digital)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY DIG x=" + xDigital.ToString("0.00"));
        }
        // Input priority on each axis: the analog stick first, replaced by the digital pad when
        // that is nonzero, then by the keyboard when that is nonzero. For example, a stick at 0.4
        // with the keyboard at -1 moves left at -1.
        if (xDigital != 0)
        {
            x = xDigital;
        }
        //キーボード左右
        xKeyboard = Input.GetAxis("Move LeftRight (keyboard)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY KEY x=" + xKeyboard.ToString("0.00"));
        }
        if (xKeyboard != 0)
        {
            x = xKeyboard;
        }

        //ゲームパッドのアナログスティック上下
        y = Input.GetAxisRaw("Move UpDown (joystick analog)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY ANAL y=" + y.ToString("0.00"));
        }
        //ゲームパッド上下の十字キー
        yDigital = Input.GetAxis("Move UpDown (joystick digital)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY DIG y=" + yDigital.ToString("0.00"));
        }
        if (yDigital != 0)
        {
            y = yDigital;
        }

        //キーボード上下
        float yKeyboard = Input.GetAxis("Move UpDown (keyboard)");
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "JOY KEY y=" + yKeyboard.ToString("0.00"));
        }
        if (yKeyboard != 0)
        {
            y = yKeyboard;
        }

        //移動
        Vector2 direction = new Vector2(x, y).normalized;
        if (Property.Property.GetInstance().IS_INPUT_CHECK)
        {
            Manager.GetInstance().OutputLog2(1, gamenName + "Vector2 x=" + direction.x.ToString("0.00") + ",y=" + direction.y.ToString("0.00"));
        }
        // Normalizing gives length 1 for any nonzero input, so a slight stick tilt moves as fast
        // as a full one; zero input stays zero.
        Move(direction);

        // Both countdowns run every frame even when not shooting. mutekiJikan follows scaled time,
        // so it nearly stops during a hit stop.
        mutekiJikan -= Time.deltaTime;
        shotFlameCounter -= 1;



        //弾発射
        if (Input.GetButton("Shot (keyboard)") || Input.GetButton("Shot (joystick)") || Input.GetAxisRaw("Shot (joystick)") != 0)
        {

            //ログ
            if (Property.Property.GetInstance().IS_INPUT_CHECK)
            {
                Manager.GetInstance().OutputLog2(1, gamenName + "ShotKey or ShotJoy 押下");
            }

            // Trace with shotDelayFlame 2: a shot sets the counter to 2, and the next frames
            // decrement it to 1, 0 and then -1, so a held button fires every third frame.
            // Releasing the button sets the counter to 0, which the next decrement makes -1, so a
            // new press fires on its first frame.
            if (shotFlameCounter < 0 && this.IsCanShoot)
            {
                Shoot();
                shotFlameCounter = shotDelayFlame;
            }

        }
        else
        {
            shotFlameCounter = 0;
        }
    }

    /// <summary>
    /// 弾発射
    /// </summary>
    private void Shoot()
    {
        //発射音
        AudioManager.GetInstance().PlaySeShot();

        // Eight calls fanning from the outside in. Small bullets at ±17 and ±11 degrees use
        // scaleOuter, and normal and big bullets at ±6 and 0 degrees use scaleInner. Positive x
        // offsets pair with negative angles.
        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_SMALL, 0,30,scaleOuter, 1, base.gameObject, new Vector3(0.3f, 0.3f, 0.0f), -17.0f, null, null, null, 0, 0, shotSpeed, 1, 30);
        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_SMALL, 0, 20, scaleOuter, 1, base.gameObject, new Vector3(0.25f, 0.35f, 0.0f), -11.0f, null, null, null, 0, 0, shotSpeed, 1, 30);

        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_NORMAL, 0, 10, scaleInner, 1, base.gameObject, new Vector3(0.15f, 0.4f, 0.0f), -6.0f, null, null, null, 0, 0, shotSpeed, 1, 30);
        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_BIG, 0, 10, scaleInner, 1, base.gameObject, new Vector3(0.10f, 0.4f, 0.0f), 0.0f, null, null, null, 0, 0, shotSpeed, 1, 30);

        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_BIG, 0, 10, scaleInner, 1, base.gameObject, new Vector3(-0.10f, 0.4f, 0.0f), 0.0f, null, null, null, 0, 0, shotSpeed, 1, 30);
        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_NORMAL, 0, 10, scaleInner, 1, base.gameObject, new Vector3(-0.15f, 0.4f, 0.0f), 6.0f, null, null, null, 0, 0, shotSpeed, 1, 30);


        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_SMALL, 0, 20, scaleOuter, 1, base.gameObject, new Vector3(-0.20f, 0.35f, 0.0f), 11.0f, null, null, null, 0, 0, shotSpeed, 1, 30);
        spaceship.ShotNWay(Const.CO.PLAYER_BULLET_SMALL, 0, 30, scaleOuter, 1, base.gameObject, new Vector3(-0.25f, 0.30f, 0.0f), 17.0f, null, null, null, 0, 0, shotSpeed, 1, 30);
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="direction"></param>
    private void Move(Vector2 direction)
    {

        // The ship moves speed units per second scaled by deltaTime; at 2.2 and 60 fps that is
        // about 0.037 units per frame before the clamp.
        pos = transform.position;

        // 正規化されているため、斜め方向の移動速度も一定
        pos += direction * speed * Time.deltaTime;

        //  X座標のみに制限を掛ける
        pos.x = Mathf.Clamp(pos.x, -3.7f, 3.7f);

        //  Y座標のみに制限を掛ける
        pos.y = Mathf.Clamp(pos.y, -2.81f, 2.8f);

        transform.position = pos;
    }

    /// <summary>
    /// Called by GameManager after a clear; while set, OnTriggerStay2D returns at once.
    /// </summary>
    public void SetClearMutekiNow()
    {
        isClearMuteki = true;
    }

    public void SetNotClearMutekiNow()
    {
        isClearMuteki = false;
    }

    private bool GetClearMuteki()
    {
        return isClearMuteki;
    }

    /// <summary>
    /// Runs every physics step while the colliders overlap, so mutekiJikan is what limits continued
    /// contact to one hit per 0.8 seconds.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        //開始無敵状態時は当りの判定を無し
        if (GetClearMuteki())
        {
            return;
        }

        // Hits are recognised by layer name, not by tag.
        string name = LayerMask.LayerToName(collision.gameObject.layer);
        if (name == "Bullet(Enemy)" || name == "Enemy")
        {
            if (mutekiJikan < 0)
            {
                Score.GetComponent<Score>().AddTime(10);
                spaceship.ExplosionEnd();

                //エフェクト
                Vector3 pos = transform.position;
                pos.x += 1.4f;
                pos.y -= 0.1f;
                Instantiate(TimePlusEffect, pos, transform.rotation);

                UI_UpperScore.GetComponent<UI_UpperScore>().RedOut();


                StartCoroutine(HitStop(Const.CO.PLAYER_HIT_STOP));

                // Set after HitStop starts; with timeScale at 0.01 this window barely shrinks
                // until the hit stop ends.
                mutekiJikan = 0.8f;
            }
        }


    }

    /// <summary>
    /// 被弾時、処理停止とともに弾を回収させる
    /// </summary>
    /// <param name="hitStopFlame"></param>
    /// <returns></returns>
    private IEnumerator HitStop(int hitStopFlame)
    {

        //マイフレームの処理停止
        Time.timeScale = 0.01f;

        //指定時間ゲーム進行で時間待ち
        yield return new WaitForFrame(hitStopFlame);

        //敵の弾を集める板演算
        GameObject[] Bullets2 = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject bullet in Bullets2)
        {
            // Every object tagged EnemyBullet needs a Bullet2 component. Its fade coroutine runs
            // on this Player, so destroying the player stops it.
            StartCoroutine(bullet.GetComponent<Bullet2>().FadeOut(60));
        }

        //マイフレームの処理停止の停止
        Time.timeScale = 1;

    }

}
