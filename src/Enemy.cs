/*
 * Runs one enemy in a 2D shooter: it moves the enemy together with any child bodies, plays blink,
 * rotation and explosion effects, and schedules timed bullet patterns. Start has to run first,
 * because it caches the Manager that supplies random numbers, the Spaceship that fires, the
 * Rigidbody2D bodies and the blink renderer that later calls read. Each pattern method takes a
 * start frame and queues one coroutine per volley. That coroutine waits the given number of frames
 * through WaitForFrame and then calls into Spaceship, and the method returns a frame count that
 * callers can use to chain the next pattern. In this file movement always goes through
 * ChangeEnemyVelocity, and Update stops all bodies whenever the position leaves the bounds set by
 * SetMoveLimit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Meant for an object that also carries Spaceship, Rigidbody2D and EnemyRotation components, since
/// Start and the rotation wrappers fetch them with GetComponent on this same object.
/// </summary>
public class Enemy : MonoBehaviour {


    /// <summary>
    /// Tag inserted into the OnDisable and OnDestroy console messages next to the object's name.
    /// </summary>
    string gamenName = "[敵]";

    /// <summary>
    /// Child holding the damage sprite. Start copies it to Damage, and
    /// ChangeBreakSpriteAndCollisopn swaps its sprite for breakDamage.
    /// </summary>
    [SerializeField]
    GameObject damage;
    [SerializeField]
    GameObject translucentBlink;
    [SerializeField]
    GameObject translucentBody;
    /// <summary>
    /// Child whose SpriteRenderer and EnemyBlink component drive the blink effects. Start caches
    /// its renderer for BlinkTest.
    /// </summary>
    [SerializeField]
    GameObject blink;
    /// <summary>
    /// Main body child. Start copies it to Hontai, which EnemyExplosionEnd hides.
    /// </summary>
    [SerializeField]
    GameObject body;
    /// <summary>
    /// Collider object that is active in the normal state. ChangeBreakSpriteAndCollisopn
    /// deactivates it and activates breakCollijon, so after the swap only the second of the pair is
    /// on.
    /// </summary>
    [SerializeField]
    GameObject normalCollijon;
    [SerializeField]
    GameObject breakCollijon;

    /// <summary>
    /// manager is found by name in Start, and ma is its Manager component. ma supplies RandomRange
    /// to the explosion and pattern code, so it stays null until Start has run.
    /// </summary>
    GameObject manager;
    Manager ma;
    /// <summary>
    /// Every FlameShot coroutine passes its volley to this component, so it has to be present
    /// before any pattern fires.
    /// </summary>
    Spaceship spaceship;
    Rigidbody2D thisRigidBody2D;
    GameObject UI;
    /// <summary>
    /// Working copies of body, damage and blink, set in Start. EnemyExplosionEnd checks these for
    /// null instead of checking the serialized fields.
    /// </summary>
    GameObject Hontai;
    GameObject Damage;
    GameObject Blink;
    /// <summary>
    /// Renderer of the blink child, cached in Start and written once per frame by BlinkTest.
    /// </summary>
    SpriteRenderer BlinkSpriteRenderer;

    //子オブジェクトに移動命令情報を杞憂する場合は、秒げえいする
    public GameObject[] enemyChildren;
    //子オブジェクトRigidBody2Dへの移動命令をする
    public Rigidbody2D[] enemyChildrenRigitBody2D;
    //子オブジェクトDamageオブジェクトの設定
    public GameObject[] enemyChildrenDamage;

    //Hpの設定
    public int maxHp;
    /// <summary>
    /// ShotCircle casts hp and maxHp to float and compares their ratio with 0.6 and 0.3 to choose
    /// how dense its rings are. The cast keeps the ratio from truncating to 0 or 1.
    /// </summary>
    public int hp;
    //爆発させるタイミングを決めるのに使う
    public int expCount;

    //レベルわけ
    public int level;

    //レベル定数
    const int easy = 1;
    /// <summary>
    /// These level constants are compared with the level parameter of the Shot methods. In methods
    /// that branch on level, a value that matches none of the branches schedules nothing and
    /// returns startFlame unchanged.
    /// </summary>
    const int nomal = 2;
    const int terrible = 3;

    //死亡する状態もあるよ
    public bool isDead;

    //自機
    GameObject jiki;

    //自機
    Player player;

    //ショットのターゲット
    public GameObject shotTarget;

    //無敵時間
    public float mutekiJikan;

    //敵の移動範囲
    float moveMinX;
    /// <summary>
    /// Bounds written by SetMoveLimit and widened by Update. All four start at 0, so until
    /// SetMoveLimit runs, any position away from the origin counts as outside.
    /// </summary>
    float moveMaxX;
    float moveMinY;
    float moveMaxY;

    //第二ボスのバリアを破るのに、わかりやすく使う
    Bullet2 playerBulletBullet2;

    Rigidbody2D enemyRigitbody2D;

    //壊れたスプライトを管理する(これは変化したスプライトを呼び出せるようにする用)
    [SerializeField]
    Sprite breakDamage;
    /// <summary>
    /// Replacement sprite for the blink child, applied by ChangeBreakSpriteAndCollisopn.
    /// </summary>
    [SerializeField]
    Sprite breakBlink;

    Vector2 houkou;

    //2ボスの挙動を一挙に管理できるようにするかもしれないしまだ未定
    public float speed;

    /// <summary>
    /// Prefab cloned by ExplosionOne. Each clone needs an Explosion component, because its speed is
    /// set right after it is instantiated.
    /// </summary>
    public GameObject explosionOne;
    /// <summary>
    /// Prefab that EnemyExplosionEnd spawns 40 times, two per frame for 20 frames.
    /// </summary>
    public GameObject explosionEnd;
    /// <summary>
    /// Holds only the most recent clone, because each ExplosionOne call overwrites it.
    /// </summary>
    GameObject explosionClone;

    //ポイントなんかいらんすよ
    public int point = 100;

    //Start()でgetcomponent

    void OnDisable()
    {
        // Console-only trace. When an active enemy is destroyed, Unity calls OnDisable before
        // OnDestroy, so both messages usually appear together.
        Debug.Log("このログはDebug.log()でコンソールのみに出力 " + gamenName + " this.name = " + this.name + " をOnDisable()しました");
    }

    void OnDestroy()
    {
        Debug.Log("このログはDebug.log()でコンソールのみに出力 " + gamenName + " this.name = " + this.name + " をOnDestroyしました");
    }

    //30--------------------------------------------------StartUpdate
    void Start()
    {
        // enemyRigitbody2D and thisRigidBody2D below get the same component; ChangeEnemyVelocity
        // writes through the first.
        enemyRigitbody2D = GetComponent<Rigidbody2D>();

        //爆発エフェクトの数を取得
        expCount = 1;

        //無敵時間を持つ
        mutekiJikan = 9999f;

        // GameObject.Find returns null when no active object has this name, and the GetComponent
        // on the next statement then throws. A Manager object has to exist before this enemy
        // starts.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        spaceship = GetComponent<Spaceship>();

        thisRigidBody2D = GetComponent<Rigidbody2D>();

        UI = GameObject.Find("UI");

        //で、処理するゲームオブジェクトを決定してやる
        Hontai = body;
        // Later code reads Hontai, Damage and Blink instead of the serialized fields, so
        // reassigning body, damage or blink after Start does not change what EnemyExplosionEnd
        // hides.
        Damage = damage;
        Blink = blink;

        // Blink has to be assigned, because GetComponent on it runs before the null check below,
        // and that check covers only Hontai and Damage.
        BlinkSpriteRenderer = Blink.GetComponent<SpriteRenderer>();

        //Heirarchy上でHontaiかDamageがなかったり無効化されていたらログに表示する
        if (Hontai == null || Damage == null)
        {
            Debug.Log("[Enemy.Start()] HontaiかDamageがnullです");
            Debug.Log("[Enemy.Start()] Hontai = " + Hontai + " Damage = " + Damage);
        }

        // Fills the body array by index, so enemyChildrenRigitBody2D must already be at least as
        // long as enemyChildren. A child without a Rigidbody2D leaves null in its slot, and
        // ChangeEnemyVelocity then fails on it.
        for (int i = 0; i < enemyChildren.Length; i++)
        {
            enemyChildrenRigitBody2D[i] = enemyChildren[i].GetComponent<Rigidbody2D>();
        }


        //ショットポイントを計算する際に、自機の情報を取得しておく
        jiki = GameObject.Find("Player(Clone)");
        // The Shot methods take a parameter that is also named jiki and hides this field. Of the
        // pattern code, only ShotSubWinder reads the field.
        jiki = GameObject.Find("20180719_player01_01a(Clone)");

    }

    /// <summary>
    /// Each frame, counts mutekiJikan down by the frame time and then applies the movement bounds
    /// one axis at a time.
    /// </summary>
    void Update()
    {


        //30--------------------------------------------------エネミー  移動制限
        mutekiJikan -= Time.deltaTime;

        // Leaving the x range stops every body and widens the range by 0.1 on both sides. The
        // widening repeats on each frame the enemy stays outside. With a range of -3..3 and x held
        // at 3.25, the range grows to -3.1..3.1, then -3.2..3.2, then -3.3..3.3, and after that
        // third frame x no longer counts as outside.
        if (transform.position.x < moveMinX || transform.position.x > moveMaxX)
        {
            // The parent and every child body are stopped together so the parts stay as one.
            ChangeEnemyVelocity(new Vector2(0f, 0f));
            moveMinX -= 0.1f;
            moveMaxX += 0.1f;
        }
        // The y axis follows the same rule on its own. Only the axis that is out of range widens,
        // but the stop zeroes velocity on both axes.
        if (transform.position.y < moveMinY || transform.position.y > moveMaxY)
        {
            ChangeEnemyVelocity(new Vector2(0f, 0f));
            moveMinY -= 0.1f;
            moveMaxY += 0.1f;
        }

    }


    /// <summary>
    /// Puts the enemy into its broken state by swapping one collider object for the other and
    /// replacing the blink and damage sprites. It uses the serialized fields directly, so it also
    /// works before Start.
    /// </summary>
    public void ChangeBreakSpriteAndCollisopn()
    {
        normalCollijon.SetActive(false);
        breakCollijon.SetActive(true);

        blink.GetComponent<SpriteRenderer>().sprite = breakBlink;

        damage.GetComponent<SpriteRenderer>().sprite = breakDamage;
    }


    //フレーム数を変数にする(徐々に明滅を激しくする)
    public void StartSmoothBlinkMinMaxMaxMin(int flame)
    {
        // Forwards to EnemyBlink on the blink child. The component is looked up again on every
        // call.
        blink.GetComponent<EnemyBlink>().StartSmoothBlinkMinMaxMaxMin(flame);
    }

    //不明光
    public void StartSuddenBlink(int flame)
    {
        // Forwards the sudden blink to the same EnemyBlink component, with the frame count passed
        // unchanged.
        blink.GetComponent<EnemyBlink>().StartSuddenBlink(flame);
    }

    public void BlinkTest2()
    {
        // Runs a sudden blink with a fixed count of 3 through the same path.
        blink.GetComponent<EnemyBlink>().StartSuddenBlink(3);
    }

    public void ChangeEnemyRotation(float kakudo)
    {
        // Each rotation wrapper below looks up EnemyRotation on this object at call time and
        // forwards its arguments unchanged.
        GetComponent<EnemyRotation>().ChangeEnemyRotation(kakudo);
    }

    public void SetEnemyRotation(float kakudo)
    {
        // Forwards to the same ChangeEnemyRotation call as the method above, so the two methods
        // behave the same.
        GetComponent<EnemyRotation>().ChangeEnemyRotation(kakudo);
    }

    public void StartRightRotation(int flame)
    {
        GetComponent<EnemyRotation>().StartRightRotation(flame);
    }

    public void StartLeftRotation(int flame)
    {
        GetComponent<EnemyRotation>().StartLeftRotation(flame);
    }
    public void StopAllRotation()
    {
        // EnemyExplosionEnd also calls this, so an EnemyRotation component is needed even on
        // enemies that never rotate.
        GetComponent<EnemyRotation>().StopAllRotation();
    }

    public void ChangeRotationSpeed(int flame)
    {
        GetComponent<EnemyRotation>().ChangeRotationSpeed(flame);
    }

    public void StartStopRotationSmooth(int takeCarefFlame)
    {
        GetComponent<EnemyRotation>().StartStopRotationSmooth(takeCarefFlame);
    }

    public void StartSlowDownRotation(int takeCarefFlame, int toSpeedFlame)
    {
        // The public name differs from the callee's name: this forwards to
        // StartSlowDownRotationSmooth with both frame counts in the same order.
        GetComponent<EnemyRotation>().StartSlowDownRotationSmooth(takeCarefFlame, toSpeedFlame);
    }

    public void StartAutoAimToPlayer(int aimSpeedFlame)
    {
        GetComponent<EnemyRotation>().StartAutoAimToPlayer(aimSpeedFlame);
    }

    public void RotationTest()
    {
        // Starts a right rotation with a fixed count of 180.
        GetComponent<EnemyRotation>().StartRightRotation(180);
    }

    public IEnumerator BlinkTest()
    {
        // Alpha is 4 * i / 255. The first loop raises i from 0 to 59 (alpha 0 to 236/255), and the
        // second lowers it from 60 to 1 (240/255 down to 4/255), one step per frame. One pulse
        // takes 120 frames, and all 200 pulses take 24000 frames. Only alpha changes, and the
        // renderer must have been cached by Start.
        float AlphaPerFlame = 4f;
        for (int j = 0; j < 200; j++)
        {
            for (int i = 0; i < 60; i++)
            {
                BlinkSpriteRenderer.color = new Color(1f, 0.19607843f, 0.19607843f, AlphaPerFlame * i / 255f);
                yield return new WaitForFrame(1);
            }
            for (int i = 60; 0 < i; i--)
            {
                BlinkSpriteRenderer.color = new Color(1f, 0.19607843f, 0.19607843f, AlphaPerFlame * i / 255f);
                yield return new WaitForFrame(1);
            }
        }
    }

    private void ChangeEnemyVelocity(Vector2 velocity)
    {
        // Sets the parent first and then each child under the same index. If the body array is
        // shorter than enemyChildren, the loop throws partway through, after the parent and the
        // earlier children have already changed.
        enemyRigitbody2D.velocity = velocity;
        for (int i = 0; i < enemyChildren.Length; i++)
        {
            enemyChildrenRigitBody2D[i].velocity = velocity;
        }
    }

    public void Move(Vector2 houkou, float speed)
    {
        // Normalizing the direction means speed alone sets the magnitude. For example, (3,4) at
        // speed 2 becomes (1.2,1.6). A zero direction normalizes to zero and stops the enemy.
        ChangeEnemyVelocity(houkou.normalized * speed);
    }

    public void MoveStop()
    {
        // Stops the parent and every child together through the shared velocity path.
        ChangeEnemyVelocity(new Vector2(0f, 0f));
    }

    //kaitenにはQuaternion.Angle(5f,new Vector3(1,0,0))でいい顔になる
    void ExplosionOne(float speed, Quaternion kaiten)
    {
        // Spawns at the enemy's current position with the given rotation, then sets the clone's
        // speed.
        explosionClone = Instantiate(explosionOne, this.transform.position, kaiten);
        explosionClone.GetComponent<Explosion>().speed = speed;
    }

    public IEnumerator ExplosionHalf()
    {
        //範囲で求める
        Quaternion q;
        // One random angle between 5 and 40 degrees about z is drawn for the whole first burst.
        // Its five clones move at 3, 2.4, 1.8, 1.2 and 0.6, two frames apart.
        q = Quaternion.AngleAxis(ma.RandomRange(5f, 40f), new Vector3(0, 0, 1));
        for (int i = 0; i < 5; i++)
        {
            ExplosionOne(3f - i * 0.6f, q);
            yield return new WaitForFrame(2);
        }
        // The second burst draws one angle between 320 and 355 degrees and uses speeds 2, 1.6,
        // 1.2, 0.8 and 0.4, again two frames apart.
        q = Quaternion.AngleAxis(ma.RandomRange(320f, 355f), new Vector3(0, 0, 1));
        for (int i = 0; i < 5; i++)
        {
            ExplosionOne(2f - i * 0.4f, q);
            yield return new WaitForFrame(2);
        }
    }

    public IEnumerator EnemyExplosionEnd()
    {
        //正常でない場合も考慮する2
        if (Hontai != null)
        {
            // Hides each visible part only if it exists, so an enemy whose Hierarchy setup is
            // missing a part still reaches the explosion loop.
            Hontai.SetActive(false);
        }
        if (Damage != null)
        {
            Damage.SetActive(false);
        }
        if (Blink != null)
        {
            Blink.SetActive(false);
        }
        // Stops movement and rotation after hiding the parts, so the bursts below stay centred on
        // a fixed position.
        MoveStop();
        StopAllRotation();

        Vector3 pos;

        for (int i = 0; i < 20; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                // insideUnitCircle returns a 2D point within radius 1. Adding it to the 3D
                // position keeps z at 0, so each frame's two bursts land within one unit of the
                // enemy in its own plane.
                pos = Random.insideUnitCircle * 1f;
                Instantiate(explosionEnd, this.transform.position + pos, this.transform.rotation);

            }
            yield return new WaitForFrame(1);
        }
    }


    /// <summary>
    /// Stores the bounds without checking their order. A minimum above its maximum makes every
    /// position count as outside, so Update stops the enemy and widens the range each frame until
    /// the two values cross.
    /// </summary>
    public void SetMoveLimit(float minX, float maxX, float minY, float maxY)
    {
        moveMinX = minX;
        moveMaxX = maxX;
        moveMinY = minY;
        moveMaxY = maxY;
    }

    /// <summary>
    /// Waits, then sets the given velocity as is, without normalizing it, on the parent and all
    /// children.
    /// </summary>
    IEnumerator FlameMoveCorutine(int flame, Vector2 velocity)
    {
        yield return new WaitForFrame(flame);
        ChangeEnemyVelocity(velocity);
    }

    /// <summary>
    /// Public entry point that starts the timed move toward a point.
    /// </summary>
    public void FlameMovePosition(int flame, Vector2 to, float speed)
    {
        StartCoroutine(FlameMovePositionCorutine(flame, to, speed));
    }

    //ちょっと重いコルーチン
    IEnumerator FlameMovePositionCorutine(int flame, Vector2 to, float speed)
    {
        yield return new WaitForFrame(flame);
        // The heading is measured after the wait, from wherever the enemy is at that moment.
        ChangeEnemyVelocity((to - (Vector2)transform.position).normalized * speed);
        Vector2 posmargin = to - (Vector2)transform.position;
        // Converts travel time to frames assuming 60 frames per second. A distance of 3 at speed 2
        // gives floor(3 * 60 / 2) = 90 frames, after which the enemy stops. Flooring can leave it
        // slightly short of the target.
        int waitFlame = Mathf.FloorToInt(posmargin.magnitude * 60f / speed);
        yield return new WaitForFrame(waitFlame);
        MoveStop();
    }


    /// <summary>
    /// A start after the end is only logged. The coroutine still starts with the same inputs.
    /// </summary>
    public void MoveFlame(int startFlame, Vector3 to, float xWariai, float yWariai, int endFlame)
    {
        //入力が変だったらデバックログを出力する
        if (startFlame > endFlame) Debug.Log("moveFlameへの入力で、開始フレームより終了フレームの方が小さいよ！");

        //入力をそのままコルーチンに送る
        StartCoroutine(MoveFlameToPositionCoroutine(startFlame, to, xWariai, yWariai, endFlame));
    }
    /// <summary>
    /// Same as the overload above, but the target is an object whose position is read only after
    /// the wait.
    /// </summary>
    public void MoveFlame(int startFlame, GameObject to, float xWariai, float yWariai, int endFlame)
    {
        if (startFlame > endFlame) Debug.Log("moveFlameへの入力で、開始フレームより終了フレームの方が小さいよ！");
        StartCoroutine(MoveFlameToObjectCoroutine(startFlame, to, xWariai, yWariai, endFlame));
    }

    //getFlameは開始〜終了フレームまでそれぞれの場所に移動する
    IEnumerator MoveFlameToPositionCoroutine(int startFlame, Vector3 to, float xWariai, float yWariai, int endFlame)
    {

        //もし動かす距離が０以下の場合は不正な入力としてログを出力する
        if (endFlame - startFlame <= 0)
        {
            // These messages are only logged. The coroutine continues and waits as usual.
            Debug.Log("[Enemys.MoveFlameToPositionCoroutine()] [endFlame - startFlame]が0以下です");
            Debug.Log("[Enemys.MoveFlameToPositionCoroutine()] startFlame = " + startFlame + " endFlame = " + endFlame);
        }


        yield return new WaitForFrame(startFlame);
        // The direction is taken after the wait, and each axis is scaled by its factor. With
        // xWariai 0 the motion is purely vertical, and with 0.5 it covers half the horizontal gap.
        Vector3 direction = to - transform.position;
        direction.x *= xWariai;
        direction.y *= yWariai;
        // Speed is per second: the scaled distance divided by the frame span, times 60. A
        // direction of (3,4) over 30 frames gives 5 / 30 * 60 = 10, so the enemy covers 5 units in
        // 30 frames at 60 fps. When the end equals the start, the divisor is 0 and float division
        // gives infinity or NaN.
        float speed = direction.magnitude / (endFlame - startFlame) * 60;
        // The 100 limit only produces a log. The velocity is still applied.
        if (speed > 100)
        {
            Debug.Log("Enemys.MoveFlameToPositionCoroutine() speedが大きすぎます speed = " + speed);
            Debug.Log("startFlame = " + startFlame + " endFlame = " + endFlame);
            Debug.Log("移動元position = " + transform.position + " 移動先position = " + to);
        }
        ChangeEnemyVelocity(direction.normalized * speed);
        yield return new WaitForFrame(endFlame - startFlame);
        MoveStop();
    }
    //getFlameは開始〜終了フレームまでそれぞれの場所に移動する
    IEnumerator MoveFlameToObjectCoroutine(int startFlame, GameObject to, float xWariai, float yWariai, int endFlame)
    {
        // Same math as the position version, but without the input logging. The target object has
        // to still exist after the wait, because its transform is read at that point.
        yield return new WaitForFrame(startFlame);
        Vector3 direction = to.transform.position - transform.position;
        direction.x *= xWariai;
        direction.y *= yWariai;
        float speed = direction.magnitude / (endFlame - startFlame) * 60;
        ChangeEnemyVelocity(direction.normalized * speed);
        yield return new WaitForFrame(endFlame - startFlame);
        MoveStop();
    }

    //とりあえずWaveからフレームが経過したらShotPosPosNWay()を起動するとしてみる
    IEnumerator FlameShotPosPosNWay(
        int flame, int bullet,
        GameObject from, GameObject to,
        float speed, int nWay, float hirosa, int rensya, int delay)
    {
        // This and the three coroutines below wait the given number of frames, then call the
        // matching Spaceship method with the other arguments in the same order.
        yield return new WaitForFrame(flame);
        spaceship.ShotPosPosNWay(bullet, from, to, speed, nWay, hirosa, rensya, delay);
    }
    IEnumerator FlameShotPosRotNWay(
        int flame, int bullet,
        GameObject from, float kakudo,
        float speed, int nWay, float hirosa, int rensya, int delay)
    {
        yield return new WaitForFrame(flame);
        spaceship.ShotPosRotNWay(bullet, from, kakudo, speed, nWay, hirosa, rensya, delay);
    }

    IEnumerator FlameShotPosPosAllWay(
        int flame, int bullet,
        GameObject from, GameObject to,
        float speed, int bunkatsu, int rensya, int delay)
    {
        yield return new WaitForFrame(flame);
        spaceship.ShotPosPosAllWay(bullet, from, to, speed, bunkatsu, rensya, delay);
    }

    IEnumerator FlameShotPosRotAllWay(
        int flame, int bullet,
        GameObject from, float houkou,
        float speed, int bunkatsu, int rensya, int delay)
    {
        yield return new WaitForFrame(flame);
        spaceship.ShotPosRotAllWay(bullet, from, houkou, speed, bunkatsu, rensya, delay);
    }

    //FlameShotNWayをフレームが経過してから実行する関数
    //引数が長いので、引数をそのまま入力してないけど要素漏れがないように公開する
    public void FlameShotNWay_StartCoroutine(
        int flame, //経過フレーム数
        int bulletSyurui, int bulletIro, int bulletOrder,
        Vector3? localScale, float iryoku, //弾本体に関する部分
        GameObject shotFrom, Vector3? shotFromHensa, float? shotKakudo, //発射位置に関する部分
        GameObject shotToObj, Vector3? shotToHensaPos, float? shotToHensaKakudo, //狙う先に関する部分
        int frame, int reachMaxSpeedFlame, float speed, //弾移動に関する部分
        int wayKazu, float wayHirosa, int? rensya, int? delay //弾発射形状に関する部分
        )
    {
        // The wrapper's frame argument fills the stopFlame slot of FlameShotNWay, and flame
        // remains the delay before firing.
        StartCoroutine(FlameShotNWay(//呼び出すコルーチンの引数に、自分の引数をそのまま入力する
            flame,
            bulletSyurui, bulletIro, bulletOrder,
            localScale, iryoku,
            shotFrom, shotFromHensa, shotKakudo,
            shotToObj, shotToHensaPos, shotToHensaKakudo,
            frame, reachMaxSpeedFlame, speed,
            wayKazu, wayHirosa, rensya, delay
            ));
    }

    //指定フレーム数が経過してから、ShotPosNWayを実行するコルーチン
    //第一引数でフレーム数を指定する
    IEnumerator FlameShotNWay(
        int flame, //経過フレーム数
        int bulletSyurui, int bulletIro, int bulletOrder,
        Vector3? localScale, float iryoku, //弾本体に関する部分
        GameObject shotFromObj, Vector3? shotFromHensa, float? shotKakudo, //発射位置に関する部分
        GameObject shotToObj, Vector3? shotToHensaPos, float? shotToHensaKakudo, //狙う先に関する部分
        int stopFlame, int reachMaxSpeedFlame, float speed, //弾移動に関する部分
        int wayKazu, float wayHirosa, int? rensya, int? delay //弾発射形状に関する部分
        )
    {
        // The delayed shot behind nearly every pattern. It waits flame frames and then passes
        // every argument to ShotNWay unchanged. Each volley is its own coroutine on this
        // component, so deactivating the enemy's GameObject cancels any volleys still waiting.
        yield return new WaitForFrame(flame);

        spaceship.ShotNWay(
            bulletSyurui, bulletIro, bulletOrder,
            localScale, iryoku,
            shotFromObj, shotFromHensa, shotKakudo,
            shotToObj, shotToHensaPos, shotToHensaKakudo,
            stopFlame, reachMaxSpeedFlame, speed,
            wayKazu, wayHirosa, rensya, delay
            );
    }

    //FlameShotAllWayをフレームが経過してから実行する関数
    //引数が長いので、引数をそのまま入力してないけど要素漏れがないように公開する
    public void FlameShotAllWay_StartCoroutine(
        int flame, //経過フレーム数
        int bulletSyurui, int bulletIro, int bulletOrder,
        Vector3? localScale, float iryoku, //弾本体に関する部分
        GameObject shotFromObj, Vector3? shotFromHensa, float? shotKakudo, //発射位置に関する部分
        GameObject shotToObj, Vector3? shotToHensaPos, float? shotToHensaKakudo, //狙う先に関する部分
        int stopFlame, int reachMaxSpeedFlame, float speed, //弾移動に関する部分
        int wayKazu, float wayHirosa, int? rensya, int? delay //弾発射形状に関する部分
        )
    {
        // Starts FlameShotAllWay with the arguments in declaration order.
        StartCoroutine(FlameShotAllWay(//呼び出すコルーチンの引数に、自分の引数をそのまま入力する
            flame,
            bulletSyurui, bulletIro, bulletOrder,
            localScale, iryoku,
            shotFromObj, shotFromHensa, shotKakudo,
            shotToObj, shotToHensaPos, shotToHensaKakudo,
            stopFlame, reachMaxSpeedFlame, speed,
            wayKazu, wayHirosa, rensya, delay
            ));
    }

    /// <summary>
    /// Waits flame frames and then calls ShotAllWay, with wayKazu in the count position.
    /// </summary>
    IEnumerator FlameShotAllWay(
        int flame, //経過フレーム数
        int bulletSyurui, int bulletIro, int bulletOrder,
        Vector3? localScale, float iryoku, //弾本体に関する部分
        GameObject shotFromObj, Vector3? shotFromHensa, float? shotKakudo, //発射位置に関する部分
        GameObject shotToObj, Vector3? shotToHensaPos, float? shotToHensaKakudo, //狙う先に関する部分
        int stopFlame, int reachMaxSpeedFlame, float speed, //弾移動に関する部分
        int wayKazu, float wayHirosa, int? rensya, int? delay //弾発射形状に関する部分
        )
    {
        yield return new WaitForFrame(flame);

        spaceship.ShotAllWay(
            bulletSyurui, bulletIro, bulletOrder,
            localScale, iryoku,
            shotFromObj, shotFromHensa, shotKakudo,
            shotToObj, shotToHensaPos, shotToHensaKakudo,
            stopFlame, reachMaxSpeedFlame, speed,
            wayKazu, rensya, delay
            );
    }

    //コメントアウト用
    void CommentOutKansuu1()
    {

    }

    //----------------------------------------------アタらない時代
    public int ShotAtaranai(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Easy mode fires 20 four-way volleys, 10 frames apart, from a point 0.4 below the enemy
        // toward the player, covering startFlame through startFlame + 190.
        int flame = startFlame;
        if (level == easy)
        {

            for (int i = 0; i < 20; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 1, 2, 10, new Vector3(0.05f, 0.05f, 1f), 1f,
gameObject, new Vector3(0f, -0.4f, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
0, 0, 12f, 4, 40, 1, 40));
                flame += 10;
            }

            // The count restarts at startFlame + 100, so the shots below overlap the later part of
            // the stream above, and the returned value comes only from this second part.
            flame = startFlame;
            flame += 100;
            StartCoroutine(FlameShotNWay(flame, 1, 2, 10, new Vector3(0.03f, 0.03f, 1f), 1f,
                gameObject, new Vector3(0f, 0f, 0f), null,
                jiki, new Vector3(0f, 0f, 0f), 0f,
                0, 0, 2.5f, 1, 30, 1, 40));

            flame += 5;

            for (int i = 2; i < 10; i++)
            {
                // Sizes grow from 0.04 to 0.18. (i + 4) / 2 is integer division, so the speed is 3
                // for i = 2 and 3, then 4, 4, 5, 5, 6, 6. Eight steps of 5 frames after the single
                // shot at +100 make this return startFlame + 145.
                StartCoroutine(FlameShotNWay(flame, 1, 2, 10, new Vector3(0.02f * i, 0.02f * i, 1f), 1f,
    gameObject, new Vector3(0f, 0f, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    0, 0, (i + 4) / 2, 1, 30, 1, 40));

                flame += 5;
            }

        }

        return flame;
    }

    //----------------------------------------------2極の使時代
    public int Shot2enemy1_1(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Easy mode fires 20 pairs of volleys, 2 frames apart, from two offsets. Because flame is
        // reset afterward, the method returns startFlame, and a caller that chains on the result
        // begins its next pattern at this pattern's own start frame.
        int flame = startFlame;
        if (level == easy)
        {
            for (int i = 0; i < 20; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 2, 1, 10, new Vector3(0.05f, 0.05f, 1f), 1f,
gameObject, new Vector3(0.5f, -0.5f, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
0, 0, 12f, 4, 40, 1, 40));
                StartCoroutine(FlameShotNWay(flame, 1, 2, 10, new Vector3(0.05f, 0.05f, 1f), 1f,
    gameObject, new Vector3(0f, -0.4f, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    0, 0, 12f, 4, 40, 1, 40));
                flame += 2;
            }

            flame = startFlame;
        }

        return flame;

    }
    /// <summary>
    /// Degrees between evenly spaced points on a full turn. For example, 9 gives 40. For 0, float
    /// division gives infinity.
    /// </summary>
    float GetBunkatsuKakudo(int bunkatsu) { return 360f / bunkatsu; }

    //----------------------------------------------ショット1-1
    public int ShotEnemy1_pattern_A(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Nine volleys are placed at the points CirclePos gives for radius 1 and angles 0, 40,
        // ..., 320, each aimed at the player, 3 frames apart. The level is not checked, and the
        // method returns startFlame + 27.
        int flame = startFlame;
        int renpatsu = 9;
        float syaKyori = 1f;
        for (int i = 0; i < renpatsu; i++)
        {
            //弾を円に出現させてから、自機に向かわせるとしよう
            FlameShotNWay_StartCoroutine(
                flame,
                10, 1, 10, new Vector3(40f, 40f, 1f), 1f, //弾本体に関する部分
                gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * GetBunkatsuKakudo(renpatsu)), null, //発射位置に関する部分
                jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                60, 60, 2f, //弾移動に関する部分
                3, 45f, 1, 40 //弾発射形状に関する部分
                );

            //連射のカウントを進める
            flame += 3;
        }

        return flame;
    }

    public void RotateForCircle(int flame)
    {
        // Starts the spin immediately. The argument is the spin's length in frames, not a start
        // frame.
        StartCoroutine(RotateForCircleCoroutine(flame));
    }

    //円を作りつつ回転する
    IEnumerator RotateForCircleCoroutine(int flame)
    {
        // Spreads one full turn over the given frames. With 60, the angle rises by 6 degrees per
        // frame, from 6 to 360, and is then set back to 0. WaitForEndOfFrame yields once per
        // frame, and 0 frames skips the loop and only resets the angle.
        float rotationPerFrame = 360f / flame;
        for (int i = 0; i < flame; i++)
        {
            ChangeEnemyRotation((i + 1) * rotationPerFrame);
            yield return new WaitForEndOfFrame();
        }
        ChangeEnemyRotation(0f);
    }
    //50円
    public int ShotCircle(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // In easy mode the remaining health picks the ring. A ratio of 0.8 gives 9 points 40
        // degrees apart over 27 frames. A ratio of 0.5 gives 18 points 20 degrees apart over 54
        // frames. A ratio of 0.2 gives two rings of 18 points, the second at radius 1.3, over 108
        // frames.
        int flame = startFlame;
        float syaKyori;
        //まずは肌調用に作ろうか
        if (level == easy)
        {
            syaKyori = 1f;
            int bunkatsu = 18;
            // 360 / bunkatsu is integer division stored into a float. Every divisor used in this
            // method divides 360 evenly, giving 20, 40, 30, 36 and 60.
            float nextYone = 360 / bunkatsu;
            if ((float)hp / (float)maxHp > 0.6f)
            {
                bunkatsu = 9;
                nextYone = 360 / bunkatsu;
                for (int j = 0; j < 1; j++)
                {
                    for (int i = 0; i < bunkatsu; i++)
                    {
                        StartCoroutine(FlameShotNWay(flame,
                            10, 1, 10, new Vector3(40f, 40f, 1f), 1f, //弾本体に関する部分
                            gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                            jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                            60, 60, 2f, //弾移動に関する部分
                            3, 45f, 1, 40 //弾発射形状に関する部分
                            ));
                        flame += 3;
                    }
                }
            }
            else if ((float)hp / (float)maxHp > 0.3)
            {
                bunkatsu = 18;
                nextYone = 360 / bunkatsu;
                for (int j = 0; j < 1; j++)
                {
                    for (int i = 0; i < bunkatsu; i++)
                    {
                        StartCoroutine(FlameShotNWay(flame,
                            10, 1, 10, new Vector3(40f, 40f, 1f), 1f, //弾本体に関する部分
                            gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                            jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                            60, 60, 2f, //弾移動に関する部分
                            3, 45f, 1, 40 //弾発射形状に関する部分
                            ));
                        flame += 3;
                    }
                }
            }
            else
            {
                syaKyori = 1f;
                for (int j = 0; j < 2; j++)
                {
                    for (int i = 0; i < bunkatsu; i++)
                    {
                        StartCoroutine(FlameShotNWay(flame,
                            10, 1, 10, new Vector3(40f, 40f, 1f), 1f, //弾本体に関する部分
                            gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                            jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                            60, 60, 2f, //弾移動に関する部分
                            3, 45f, 1, 40 //弾発射形状に関する部分
                            ));
                        flame += 3;
                    }
                    // Only the first ring uses radius 1, and every later pass of this loop uses
                    // 1.3.
                    syaKyori = 1.3f;
                }
            }
        }
        else if (level == nomal)
        {
            // Normal mode builds four rings of 12 points, 30 degrees apart. Each point fires a
            // large, slow volley from radius 0.7 and a smaller, faster one from radius 1.2, 3
            // frames per point, so the method returns startFlame + 144.
            int bunkatsu = 12;
            float nextYone = 360 / bunkatsu;
            //攻撃が終わったらまわる感じにしましょう
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < bunkatsu; i++)
                {
                    syaKyori = 0.7f;
                    StartCoroutine(FlameShotNWay(flame,
                        10, 1, 10, new Vector3(30f, 30f, 1f), 1f, //弾本体に関する部分
                        gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                        jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                        60, 60, 1f, //弾移動に関する部分
                        5, 40f, 1, 40 //弾発射形状に関する部分
                        ));
                    syaKyori = 1.2f;
                    StartCoroutine(FlameShotNWay(flame,
                        10, 1, 10, new Vector3(15f, 15f, 1f), 1f, //弾本体に関する部分
                        gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                        jiki, new Vector3(0, 0, 0), 0f, //狙う先に関する部分
                        60, 60, 1.5f, //弾移動に関する部分
                        6, 20f, 1, 40 //弾発射形状に関する部分
                        ));
                    flame += 3;
                }
                // The running frame count is passed as the spin length, and each call starts at
                // once, so the four spins overlap and last 36, 72, 108 and 144 frames past
                // startFlame.
                RotateForCircle(flame);
            }
        }
        else if (level == terrible)
        {
            // Terrible mode runs two passes. Each pass has a 10-point double ring whose aim
            // offsets sweep sideways in opposite directions, followed by a ring of larger bullets
            // at 60 degree steps aimed from -1.2 to 0.8 around the player.
            syaKyori = 0.7f;
            int bunkatsu = 10;
            float nextYone = 360 / bunkatsu;
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < bunkatsu; i++)
                {

                    //しぜんきを順序に置き換える
                    bunkatsu = 10;
                    nextYone = 360 / bunkatsu;
                    syaKyori = 0.7f;
                    StartCoroutine(FlameShotNWay(flame,
                        10, 1, 10, new Vector3(20f, 20f, 1f), 1f, //弾本体に関する部分
                        gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                        jiki, new Vector3(-0.5f + i * 0.1f, 0, 0), 0f, //狙う先に関する部分
                        60, 60, 1f, //弾移動に関する部分
                        5, 30f, 1, 40 //弾発射形状に関する部分
                        ));
                    syaKyori = 1.2f;

                    StartCoroutine(FlameShotNWay(flame,
                        10, 1, 10, new Vector3(10f, 10f, 1f), 1f, //弾本体に関する部分
                        gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                        jiki, new Vector3(0.5f - i * 0.1f, 0, 0), 0f, //狙う先に関する部分
                        60, 60, 1.3f, //弾移動に関する部分
                        6, 20f, 1, 40 //弾発射形状に関する部分
                        ));
                    flame += 2;
                }
                RotateForCircle(flame);

                // This loop is entered with bunkatsu at 10, but its first step sets it to 6, so it
                // runs for i = 0 to 5 and fires six volleys at 0 to 300 degrees. Each pass takes
                // 20 + 12 frames, so the method returns startFlame + 64.
                for (int i = 0; i < bunkatsu; i++)
                {
                    bunkatsu = 6;
                    nextYone = 360 / bunkatsu;
                    //送れどギャップ
                    syaKyori = 1;
                    StartCoroutine(FlameShotNWay(flame,
                        20, 4, 10, new Vector3(40f, 40f, 1f), 1f, //弾本体に関する部分
                        gameObject, spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, i * nextYone), null, //発射位置に関する部分
                        jiki, new Vector3(-1.2f + i * 0.4f, 0, 0), 0f, //狙う先に関する部分
                        60, 60, 0.8f, //弾移動に関する部分
                        5, 20f, 1, 40 //弾発射形状に関する部分
                        ));
                    flame += 2;
                }
                RotateForCircle(flame);
            }
        }

        return flame;

    }

    //14そう
    public int ShotJyuujiWaki(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Every level runs 40 steps of 3 frames and returns startFlame + 120. In easy mode, step 5
        // fires three large unaimed volleys at 150, 180 and 210 degrees, 8 frames apart, and step
        // 35 fires at 190, 160 and 130. Steps 1 to 3 fire aimed four-way pairs from (-0.4i, -0.4i)
        // and (0.4i, -0.4i).
        int flame = startFlame;
        if (level == easy)
        {
            for (int i = 0; i < 40; i++)
            {
                if (i == 5)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 8, 20, 4, 30, new Vector3(80f, 80f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 150f + j * 30,
        null, null, null,
        0, 0, 2f, 1, 40, 1, 40));
                    }
                }
                if (i == 35)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 8, 20, 4, 30, new Vector3(80f, 80f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 190f - j * 30,
        null, null, null,
        0, 0, 2.2f, 1, 40, 1, 40));
                    }
                }

                if (i == 1 || i == 2 || i == 3)
                {
                    StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(-0.4f * i, -0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 3f, 4, 60, 1, 40));
                    StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(0.4f * i, -0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 3f, 4, 60, 1, 40));
                }
                flame += 3;
            }
        }
        else if (level == nomal)
        {
            // Normal mode widens each fan to four headings 12 degrees apart (168 to 204, then 192
            // down to 156), 16 frames apart. Steps 1 to 3 add aimed volleys from all four diagonal
            // offsets, with two shots each.
            for (int i = 0; i < 40; i++)
            {
                if (i == 5)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 16, 20, 4, 30, new Vector3(80f, 80f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 168f + j * 12,
        null, null, null,
        0, 0, 3.5f, 1, 40, 1, 40));
                    }
                }
                if (i == 35)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 16, 20, 4, 30, new Vector3(80f, 80f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 192f - j * 12,
        null, null, null,
        0, 0, 3.5f, 1, 40, 1, 40));
                    }
                }

                if (i == 1 || i == 2 || i == 3)
                {
                    StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(-0.4f * i, -0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 2.5f, 4, 40, 2, 40));
                    StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(0.4f * i, -0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 2.5f, 4, 40, 2, 40));
                    StartCoroutine(FlameShotNWay(flame, 10, 1, 20, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(-0.4f * i, 0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 2.5f, 3, 40, 2, 40));
                    StartCoroutine(FlameShotNWay(flame, 10, 1, 20, new Vector3(40f, 40f, 1f), 1f,
    gameObject, new Vector3(0.4f * i, 0.4f * i, 0f), null,
    jiki, new Vector3(0f, 0f, 0f), 0f,
    60, 0, 2.5f, 3, 40, 2, 40));
                }
                flame += 3;
            }
        }
        else if (level == terrible)
        {
            // Terrible mode fires six-heading fans at steps 0 and 20 (168 up to 243, then 192 down
            // to 117). Every step fires four aimed volleys from diagonal offsets of 0.6i, which
            // reach 23.4 at step 39.
            for (int i = 0; i < 40; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 16, 20, 4, 30, new Vector3(60f, 60f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 168f + j * 15,
        null, null, null,
        0, 0, 2f, 1, 40, 1, 40));
                    }
                }
                if (i == 20)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        StartCoroutine(FlameShotNWay(flame + j * 16, 20, 4, 30, new Vector3(60f, 60f, 1f), 1f,
        gameObject, new Vector3(0f, 0f, 0f), 192f - j * 15,
        null, null, null,
        0, 0, 2f, 1, 40, 1, 40));
                    }
                }

                StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
gameObject, new Vector3(-0.6f * i, -0.6f * i, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
20, 0, 2.5f, 4, 40, 2, 40));
                StartCoroutine(FlameShotNWay(flame, 10, 5, 10, new Vector3(40f, 40f, 1f), 1f,
gameObject, new Vector3(0.6f * i, -0.6f * i, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
20, 0, 2.5f, 4, 40, 2, 40));
                StartCoroutine(FlameShotNWay(flame, 10, 1, 20, new Vector3(40f, 40f, 1f), 1f,
gameObject, new Vector3(-0.6f * i, 0.6f * i, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
20, 0, 2.5f, 5, 15, 2, 40));
                StartCoroutine(FlameShotNWay(flame, 10, 1, 20, new Vector3(40f, 40f, 1f), 1f,
gameObject, new Vector3(0.6f * i, 0.6f * i, 0f), null,
jiki, new Vector3(0f, 0f, 0f), 0f,
20, 0, 2.5f, 5, 15, 2, 40));
                flame += 3;
            }
        }

        return flame;
    }

    //28そう
    public int ShotSurroundMyShip(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Bullets spawn on a circle around the player instead of the enemy. The source object is
        // null and the offset carries the player's position. In easy mode that position is read
        // once here for the whole pattern.
        int flame = startFlame;
        float syaKyori = 2f, startKakudo = 0f, kakudo = 40f;
        Vector3 myPos = jiki.transform.position;
        if (level == easy)
        {
            for (int k = 0; k < 10; k++)
            {
                for (int i = 0; i < 4; i++)
                {
                    startKakudo = ma.RandomRange(-10f, 10f);

                    // Both branches do the same thing, so kakudo drops by 1 on each shot where k %
                    // 3 is 1 or 2. It also drops by 88 after every shot, so for k = 0 the four
                    // angles are 40, -48, -136 and -224.
                    if (k % 3 != 0)
                    {
                        if (k % 3 == 1)
                        {
                            kakudo--;
                        }
                        else if (k % 3 == 2)
                        {
                            kakudo--;
                        }
                    }
                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                        null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo), null,
                        jiki, new Vector3(0f, 0f, 0f), startKakudo,
                        60, 60, 2f, 1, 15f, 1, 40));

                    kakudo -= 88f;
                }

                // The first three steps are 30 frames apart and the rest 10 apart, so easy mode
                // returns startFlame + 90 + 70 = startFlame + 160.
                if (k < 3)
                {
                    flame += 30;
                }
                else
                {
                    //連射のカウントを進める
                    flame += 10;
                }
            }
        }
        else if (level == nomal)
        {
            // Normal: four waves of 20 steps, with each step's pair placed 180 degrees apart.
            // kakudo advances 9 degrees a step, so one wave sweeps 180 degrees and the two sides
            // together cover the full circle. There are 200 frames of gap after each wave, 880 in
            // total.
            kakudo = 90f;
            for (int j = 0; j < 4; j++)
            {
                for (int k = 0; k < 20; k++)
                {
                    // The player's position is read again on every step, so each pair is centred
                    // on where the player is at that moment.
                    myPos = jiki.transform.position;
                    for (int i = 0; i < 1; i++)
                    {
                        startKakudo = ma.RandomRange(-10f, 10f);
                        startKakudo = ma.RandomRange(-20f, 20f);
                        // Both bullets of a pair share this stop offset, which puts their stop
                        // frames between 25 and 55 around the base of 40. Each bullet draws its
                        // own speed, from 0.8 to 1.8.
                        int stopFlameHensa = ma.RandomRange(-15, 15);


                        //弾を円に出現させてから、自機に向かわせる
                        StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                            null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo), null,
                            null, myPos, startKakudo,
                            40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));

                        startKakudo = ma.RandomRange(-20f, 20f);
                        //弾を円に出現させてから、自機に向かわせる
                        StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                            null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo + 180), null,
                            null, myPos, startKakudo,
                            40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));
                    }

                    flame += 1;
                    kakudo += 9f;
                }
                flame += 200;
            }
        }
        else if (level == terrible)
        {
            // Terrible mode draws three rings of radius 1, 2 and 3, using 10, 20 and 30 steps of
            // 18, 9 and 6 degrees. Each step is mirrored 180 degrees away, so each ring covers the
            // full circle. The frames add up to 20 + 20 + 40 + 20 + 30, so the method returns
            // startFlame + 130.
            syaKyori = 1f;
            kakudo = 90f;
            for (int k = 0; k < 10; k++)
            {
                myPos = jiki.transform.position;
                for (int i = 0; i < 1; i++)
                {
                    startKakudo = ma.RandomRange(-10f, 10f);
                    startKakudo = ma.RandomRange(-20f, 20f);
                    int stopFlameHensa = ma.RandomRange(-15, 15);

                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                        null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo), null,
                        null, myPos, startKakudo,
                        40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));

                    startKakudo = ma.RandomRange(-20f, 20f);
                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                        null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo + 180), null,
                        null, myPos, startKakudo,
                        40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));
                }

                flame += 2;
                kakudo += 18f;
            }

            flame += 20;


            syaKyori = 2f;
            kakudo = 90f;
            for (int k = 0; k < 20; k++)
            {
                myPos = jiki.transform.position;
                for (int i = 0; i < 1; i++)
                {
                    startKakudo = ma.RandomRange(-10f, 10f);
                    startKakudo = ma.RandomRange(-20f, 20f);
                    int stopFlameHensa = ma.RandomRange(-15, 15);

                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                           null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo), null,
                           null, myPos, startKakudo,
                           40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));

                    startKakudo = ma.RandomRange(-20f, 20f);
                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                            null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo + 180), null,
                            null, myPos, startKakudo,
                            40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));
                }

                flame += 2;
                kakudo += 9;
            }

            flame += 20;


            syaKyori = 3f;
            kakudo = 90f;
            for (int k = 0; k < 30; k++)
            {
                myPos = jiki.transform.position;
                for (int i = 0; i < 1; i++)
                {
                    startKakudo = ma.RandomRange(-10f, 10f);
                    startKakudo = ma.RandomRange(-20f, 20f);
                    int stopFlameHensa = ma.RandomRange(-15, 15);

                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                           null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo), null,
                           null, myPos, startKakudo,
                           40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));

                    startKakudo = ma.RandomRange(-20f, 20f);
                    //弾を円に出現させてから、自機に向かわせる
                    StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
                            null, myPos + spaceship.CirclePos(new Vector3(0f, 0f, 0f), syaKyori, kakudo + 180), null,
                            null, myPos, startKakudo,
                            40 + stopFlameHensa, 60, 1.3f + ma.RandomRange(-0.5f, 0.5f), 1, 15f, 1, 40));
                }

                flame += 1;
                kakudo += 6;
            }
        }

        return flame;
    }

    /// <summary>
    /// Fires from a grid of fixed world offsets with no source object. Every bullet gets a heading
    /// drawn near 180 degrees and a stop frame near 80, so the grid breaks up as it moves.
    /// </summary>
    public int ShotIchimatsu(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        int flame = startFlame;
        float div = 20f;
        float startKakudo = 180f;
        int divMin = 20;
        int kizyunflame = 0;
        if (level == easy)
        {
            for (int k = 0; k < 6; k++)
            {
                for (int i = 0; i < 11; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // Heading is 180 plus or minus 20 degrees and stop frame is 80 plus or
                        // minus 20, both drawn again for each bullet.
                        startKakudo = 180f + ma.RandomRange(-1f * div, div);
                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                        //一段目の射撃
                        StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(20f, 20f, 1f), 1f,
                            null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                            null, null, null,
                            80 + kizyunflame, 120, 1.5f, 1, 15f, 1, 45));

                        //次行んんん秒ずの射撃(一段目にかぶさらないようにする)
                        if (j == 0)
                        {
                            // Only the top row fires a second time, 35 frames later, with freshly
                            // drawn heading and stop frame.
                            startKakudo = 180f + ma.RandomRange(-1f * div, div);
                            kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                            StartCoroutine(FlameShotNWay(flame + 35, 10, 1, 10, new Vector3(20f, 20f, 1f), 1f,
                                null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 1.5f, 1, 15f, 1, 45));
                        }

                    }
                    flame += 5;
                }
                // Columns run from x 3.5 down to -3.5 in steps of 0.7. Each pass takes 11 * 5 + 30
                // = 85 frames, so easy mode returns startFlame + 510.
                flame += 30;
            }
        }
        else if (level == nomal)
        {
            for (int k = 0; k < 6; k++)
            {
                for (int i = 0; i < 11; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        startKakudo = 180f + ma.RandomRange(-1f * div, div);
                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                        //一段目の射撃
                        StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(20f, 20f, 1f), 1f,
                            null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                            null, null, null,
                            80 + kizyunflame, 120, 1.5f, 1, 15f, 1, 45));

                        //次行んんん秒ずの射撃(一段目にかぶさらないようにする)
                        if (j == 0)
                        {
                            startKakudo = 180f + ma.RandomRange(-1f * div, div);
                            kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                            StartCoroutine(FlameShotNWay(flame + 35, 10, 1, 10, new Vector3(20f, 20f, 1f), 1f,
                                null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 1.5f, 1, 15f, 1, 45));
                        }

                    }
                    flame += 5;
                }
                flame += 30;
            }

            // The second grid starts 50 frames after startFlame, and the value returned is where
            // this second grid ends. Its columns run from -3.15 to 3.15, shifted 0.35 from the
            // first grid so the two interleave.
            flame = startFlame + 50;
            for (int k = 0; k < 6; k++)
            {
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        startKakudo = 180f + ma.RandomRange(-1f * div, div);
                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);

                        //カウに先でないる秒ず(ワープから)
                        StartCoroutine(FlameShotNWay(flame, 20, 4, 10, new Vector3(40f, 40f, 1f), 1f,
                            null, new Vector3(-3.15f + i * 0.7f, 2.3f - j * 1.0f, 0f), startKakudo,
                            null, null, null,
                            80 + kizyunflame, 120, 1.2f, 1, 15f, 1, 45));
                    }

                    flame += 5;
                }
                flame += 30;

            }
        }
        else if (level == terrible)
        {
            for (int k = 0; k < 6; k++)
            {

                for (int i = 0; i < 11; i++)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        // Rows 0 to 2 draw headings near 180 degrees, and rows 3 to 6 draw them
                        // near 0 degrees instead.
                        if (j < 3)
                        {
                            startKakudo = 180f + ma.RandomRange(-1f * div, div);
                        }
                        else
                        {
                            startKakudo = 0f + ma.RandomRange(-1f * div, div);
                        }

                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);

                        // Row 3 (y -0.2) is left empty in the first grid.
                        if (j != 3)
                        {
                            //一段目の射撃
                            StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(10f, 10f, 1f), 1f,
                                null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 0.4f, 1, 15f, 1, 45));
                        }


                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                        // The top row (j = 0) and the bottom row (j = 6) each fire an extra bullet
                        // 35 frames later, at speed 0.7.
                        if (j == 0)
                        {
                            startKakudo = 180f + ma.RandomRange(-1f * div, div);
                            kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                            StartCoroutine(FlameShotNWay(flame + 35, 10, 1, 10, new Vector3(10f, 10f, 1f), 1f,
                                null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 0.7f, 1, 15f, 1, 45));

                        }

                        kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                        if (j == 6)
                        {
                            startKakudo = 0f + ma.RandomRange(-1f * div, div);
                            kizyunflame = ma.RandomRange(-1 * divMin, divMin);
                            StartCoroutine(FlameShotNWay(flame + 35, 10, 1, 10, new Vector3(10f, 10f, 1f), 1f,
                                null, new Vector3(3.5f - i * 0.7f, 2.8f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 0.7f, 1, 15f, 1, 45));

                        }

                    }
                    flame += 5;
                }
                // Each pass of the first grid takes 11 * 5 + 20 = 75 frames.
                flame += 20;
            }

            // The second grid starts at startFlame + 50. Rows 2 and 3 are skipped, leaving y at
            // 2.3, 1.3, -1.7 and -2.7, and stop frames vary by only plus or minus 10. At 80 frames
            // a pass, terrible mode returns startFlame + 530.
            flame = startFlame + 50;
            for (int k = 0; k < 6; k++)
            {
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (j < 3)
                        {
                            startKakudo = 180f + ma.RandomRange(-1f * div, div);
                        }
                        else
                        {
                            startKakudo = 0f + ma.RandomRange(-1f * div, div);
                        }

                        int nextDiv = 10;

                        kizyunflame = ma.RandomRange(-1 * nextDiv, nextDiv);

                        //カウに先でないる秒ず(ワープから)
                        if (j != 2 && j != 3)
                        {
                            StartCoroutine(FlameShotNWay(flame, 20, 4, 10, new Vector3(15f, 15f, 1f), 1f,
                                null, new Vector3(-3.15f + i * 0.7f, 2.3f - j * 1.0f, 0f), startKakudo,
                                null, null, null,
                                80 + kizyunflame, 120, 0.4f, 1, 15f, 1, 45));
                        }
                    }

                    flame += 5;
                }
                flame += 30;

            }
        }

        return flame;
    }

    //38
    public int ShotRyuseiShoumen(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // With m and span at 0, every offset below comes out as (0, 1.2, 0), so all four bullets
        // of each step start from the same point.
        int flame = startFlame;
        float syaKyori;
        float bairitsu = 0.3639f;
        syaKyori = 2.5f;
        float startKakudo;

        //この弾はてきとーに飛ぶね。自機を見てないもん。
        int randomlimit = 10;
        bairitsu = 0f;
        int kizyunflame;
        float speedbekitai;
        float m = 0f;
        float horei = m * bairitsu;
        float span = 0f;
        int max = 3;
        int speedDiv = 5;
        for (int i = 0; i < max; i++)
        {
            // syaKyori acts here as an angle range. Drawing 180 plus or minus 2.5 and then adding
            // 2.5 puts each heading between 180 and 185 degrees.
            startKakudo = 180f + ma.RandomRange(-1f * syaKyori, syaKyori);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 1f);
            //下から小さく出現する重力弾
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 20, new Vector3(1f, 1f, 1f), 1f,
                gameObject, new Vector3(0f - m * span, 1.2f - horei * span, 0f), startKakudo + syaKyori,
                null, null, null,
                60 + kizyunflame, 20, 2.5f - speedbekitai, 1, 15f, 1, 45));

            //小さくみんなの背後に出る版呼び覚まし
            speedbekitai = ma.RandomRange(0f, 0.3f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 20, new Vector3(1f, 1f, 1f), 1f,
                gameObject, new Vector3(0f - m * span, 1.2f - horei * span, 0f), startKakudo + syaKyori,
                null, null, null,
                45 + kizyunflame, 20, 2.5f - speedbekitai, 1, 15f, 1, 45));

            //通常サイズの重力耐え平版
            startKakudo = 180f + ma.RandomRange(-1f * syaKyori, syaKyori);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 0.7f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 10, new Vector3(0.7f, 0.7f, 1f), 1f,
                gameObject, new Vector3(0f - m * span, 1.2f - horei * span, 0f), startKakudo + syaKyori,
                null, null, null,
                60 + kizyunflame + 20, 20, 2.1f - speedbekitai, 1, 15f, 1, 45));
            startKakudo = 180f + ma.RandomRange(-1f * syaKyori, syaKyori);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 0.5f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 10, new Vector3(0.4f, 0.4f, 1f), 1f,
                gameObject, new Vector3(0f - m * span, 1.2f - horei * span, 0f), startKakudo + syaKyori,
                null, null, null,
                60 + kizyunflame + 20, 20, 1.7f - speedbekitai, 1, 15f, 1, 45));

            // Three steps 5 frames apart. The level is not checked, and the method returns
            // startFlame + 15.
            flame += speedDiv;
        }


        return flame;
    }

    //11そう
    public int ShotRyusei(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // flame is overwritten by each ShotRyuseiOne call, so the returned value is the end frame
        // of the last call in whichever branch ran, not the latest frame scheduled.
        int flame = startFlame;
        if (level == easy)
        {
            float bairitsu = 0.3639f;

            float yoko = 1f;
            float tate = bairitsu * yoko;
            int waitFlame = 60;
            int renpatsu = 3;
            float hani = 2f;
            float speedBairitsu = 1f;
            int delay = 5;
            float tamaOokisa = 1f;
            float muki = 200f;
            // i runs from -5 to 4, so the ten origins start 0 to 45 frames after startFlame, and
            // easy mode returns startFlame + 45 + 15 = startFlame + 60.
            for (int i = -5; i < 5; i++)
            {
                // The arguments land in ShotRyuseiOne by position. muki (200, then 380) is the
                // direction. waitFlame (60) is the wait. speedBairitsu (1) is the speed factor, hani
                // (2) the angle spread and tamaOokisa (1) the size factor. Each i moves the
                // origin 1 left and 0.3639 down, and starts 5 frames later.
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, muki, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate * i, 0f), speedBairitsu, hani, tamaOokisa);

                // Fires a second stream from the same origins, pointed 180 degrees away from the
                // first.
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, muki + 180f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate * i, 0f), speedBairitsu, hani, tamaOokisa);
            }
        }
        else if (level == nomal)
        {
            // In normal mode, a single large aimed volley from (-1.5, 1) fires at startFlame + 15
            // alongside the streams.
            flame += 15;
            StartCoroutine(FlameShotNWay(flame, 20, 4, 100, new Vector3(100f, 100f, 1f), 1f,
                gameObject, new Vector3(-1.5f, 1f, 0f), null,
                jiki, null, null,
                90, 0, 2.5f, 1, 15, 3, 15));

            //横の間隔と、各角度に合わせた縦の間隔
            float yoko = 0.7f;
            float tan50 = 1.1917f;
            // The vertical step per column is 0.7 times each tangent: about 0.834, 0.404 and
            // 0.123. The origins therefore lie on lines whose slopes match the 50, 30 and 10
            // degree headings.
            float tate50 = yoko * tan50;
            float tan30 = 0.5773f;
            float tate30 = yoko * tan30;
            float tan10 = 0.1763f;
            float tate10 = yoko * tan10;
            int waitFlame = 60;
            int renpatsu = 1;
            float hani = 2f;
            float speedBairitsu = 0.8f;
            int delay = 3;
            float tamaOokisa = 1f;
            // (i + 5) * 3 for i from -9 to 8 ranges from -12 to 39, so the earliest streams are
            // scheduled 12 frames before startFlame. The last call ends at startFlame + 39 + 40 +
            // 5, which is the startFlame + 84 returned.
            for (int i = -9; i < 9; i++)
            {
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 230f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay + 20, waitFlame, 210f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay + 40, waitFlame, 190f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 50f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay + 20, waitFlame, 30f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay + 40, waitFlame, 10f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
            }
        }
        else if (level == terrible)
        {

            flame += 15;
            StartCoroutine(FlameShotNWay(flame, 20, 4, 100, new Vector3(80f, 80f, 1f), 1f,
                gameObject, new Vector3(-1.5f, 1f, 0f), null,
                jiki, null, null,
                90, 20, 2.5f, 1, 15, 3, 15));
            StartCoroutine(FlameShotNWay(flame, 20, 4, 100, new Vector3(80f, 80f, 1f), 1f,
                gameObject, new Vector3(1.5f, 1f, 0f), null,
                jiki, null, null,
                90, 20, 2.5f, 1, 15, 3, 15));

            //横の間隔と、各角度に合わせた縦の間隔
            float yoko = 0.7f;
            float tan50 = 1.1917f;
            float tate50 = yoko * tan50;
            float tan30 = 0.5773f;
            float tate30 = yoko * tan30;
            float tan10 = 0.1763f;
            float tate10 = yoko * tan10;
            int waitFlame = 60;
            int renpatsu = 1;
            float hani = 5f;
            float speedBairitsu = 0.5f;
            int delay = 3;
            float tamaOokisa = 0.6f;
            // Terrible mode fires twelve streams per step, mirrored between left and right by
            // flipping the x offset sign, with no added delays. It returns startFlame + 44.
            for (int i = -9; i < 9; i++)
            {
                //左から出す球
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 190f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 210f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 230f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
                //右から出す球
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 170f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 150f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 130f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
                //左から出す球
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 10f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 30f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, 50f, renpatsu, gameObject, new Vector3(-1.5f - yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
                //右から出す球
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, -10f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate10 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, -30f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate30 * i, 0f), speedBairitsu, hani, tamaOokisa);
                flame = ShotRyuseiOne(startFlame + (i + 5) * delay, waitFlame, -50f, renpatsu, gameObject, new Vector3(1.5f + yoko * i, 1f - tate50 * i, 0f), speedBairitsu, hani, tamaOokisa);
            }

        }


        return flame;
    }

    //流星を一か所から撃つ
    public int ShotRyuseiOne(int startFlame, int waitFlame, float muki, int renpatsu, GameObject shotFromObj, Vector3 shotFromHensa, float speedBairitsu, float hensaKakudoHani, float tamaOokisaBairitsu)
    {
        // Each step fires four unaimed bullets from one origin. Each bullet draws its own heading
        // within plus or minus hensaKakudoHani of muki, its own stop delay 0 to 10 frames after
        // its base, and its own reduced speed.
        int flame = startFlame;
        float kakudo;
        int randomlimit = 10;
        // The size factor is multiplied by 40, so a factor of 1 gives bullet scales of 40, 40, 28
        // and 16 for the four bullets.
        tamaOokisaBairitsu *= 40f;
        int kizyunflame;
        float speedbekitai;
        int max = renpatsu;
        int speedDiv = 5;
        for (int i = 0; i < max; i++)
        {
            kakudo = muki + ma.RandomRange(-1f * hensaKakudoHani, hensaKakudoHani);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 1f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 30, new Vector3(1f * tamaOokisaBairitsu, 1f * tamaOokisaBairitsu, 1f), 1f,
                shotFromObj, shotFromHensa, kakudo,
                null, null, null,
                waitFlame + kizyunflame, 20, (2.5f - speedbekitai) * speedBairitsu, 1, 15f, 1, 45));

            kakudo = muki + ma.RandomRange(-1f * hensaKakudoHani, hensaKakudoHani);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 0.4f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 20, new Vector3(1f * tamaOokisaBairitsu, 1f * tamaOokisaBairitsu, 1f), 1f,
                shotFromObj, shotFromHensa, kakudo,
                null, null, null,
                waitFlame - 15 + kizyunflame, 20, (2.3f - speedbekitai) * speedBairitsu, 1, 15f, 1, 45));

            kakudo = muki + ma.RandomRange(-1f * hensaKakudoHani, hensaKakudoHani);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 0.7f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 10, new Vector3(0.7f * tamaOokisaBairitsu, 0.7f * tamaOokisaBairitsu, 1f), 1f,
                shotFromObj, shotFromHensa, kakudo,
                null, null, null,
                waitFlame + kizyunflame + 20, 20, (2.1f - speedbekitai) * speedBairitsu, 1, 15f, 1, 45));

            kakudo = muki + ma.RandomRange(-1f * hensaKakudoHani, hensaKakudoHani);
            kizyunflame = ma.RandomRange(0, randomlimit);
            speedbekitai = ma.RandomRange(0f, 0.5f);
            StartCoroutine(FlameShotNWay(
                flame, 10, 1, 5, new Vector3(0.4f * tamaOokisaBairitsu, 0.4f * tamaOokisaBairitsu, 1f), 1f,
                shotFromObj, shotFromHensa, kakudo,
                null, null, null,
                waitFlame + kizyunflame + 20, 20, (1.7f - speedbekitai) * speedBairitsu, 1, 15f, 1, 45));

            // Steps are 5 frames apart, so the method returns startFlame + 5 * renpatsu, which is
            // +15 for renpatsu 3.
            flame += speedDiv;
        }

        return flame;
    }

    //46
    public int ShotSyuusokuCircle(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Three origins, above, left and right of the enemy, fire aimed volleys at offsets around
        // the player. The offsets sweep vertically between bursts. Easy mode totals 120 + 100 + 42
        // + 40 + 30 + 40 + 30 frames and returns startFlame + 402.
        int flame = startFlame;
        if (level == easy)
        {
            for (int i = 0; i < 2; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
 gameObject, new Vector3(0, 0.5f, 0), null,
 jiki, new Vector3(0, -1, 0), 0,
 10, 10, 2.5f, 3, 45f, 4, 6));

                StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(0, -1, 0), 0,
10, 10, 2.5f, 3, 45f, 4, 6));

                StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(0, -1, 0), 0,
10, 10, 2.5f, 3, 45f, 4, 6));

                flame += 60;
            }

            flame += 100;
            for (int i = 0; i < 7; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0, 0.5f, 0), null,
jiki, new Vector3(0, 2f - 0.4f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(0, 2f - 0.4f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(0, 2f - 0.4f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));
                flame += 6;
            }

            flame += 40;
            for (int i = 0; i < 5; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0, 0.5f, 0), null,
jiki, new Vector3(0, -1 + 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(0, -1 + 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(0, -1 + 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));
                flame += 6;
            }

            flame += 40;
            for (int i = 0; i < 5; i++)
            {
                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0, 0.5f, 0), null,
jiki, new Vector3(0, 2 - 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(0, 2 - 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));

                StartCoroutine(FlameShotNWay(flame, 30, 1, 10, new Vector3(30f, 30f, 1f), 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(0, 2 - 0.6f * i, 0), 0,
10, 10, 3f, 3, 45f, 1, 6));
                flame += 6;
            }
        }
        else if (level == nomal)
        {
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(0, 0.5f, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    5, 10, 3.5f, 5, 30f, 3, 6));

                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(-0.5f, 0, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    5, 10, 3.5f, 5, 30f, 3, 6));

                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(0.5f, 0, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    10, 10, 3.5f, 5, 30f, 3, 6));

                    flame += 35;
                }

                flame += 45;
            }

            flame += 80;
            // Normal mode spends 300 frames on aimed bursts plus an 80 frame gap. It then chains
            // six eight-step winders of 48 frames each with gaps totalling 870, and returns
            // startFlame + 1538.
            Vector3 localScale = new Vector3(30f, 30f, 0);

            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, -3f, 0.5f, localScale);
            flame += 150;
            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, 3, -0.5f, localScale);
            flame += 150;

            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, -3, 0.5f, localScale);
            flame += 150;
            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, 3, -0.5f, localScale);
            flame += 150;

            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, -3, 0.5f, localScale);
            flame += 120;
            flame = ShotSubWinder(flame, 8, 1.0f, 1.5f, 3, -0.5f, localScale);
            flame += 150;

        }
        else if (level == terrible)
        {

            Vector3 localScale = new Vector3(30f, 30f, 0);

            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(0, 0.5f, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    5, 10, 3.5f, 9, 15f, 2, 6));

                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(-0.5f, 0, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    5, 10, 3.5f, 9, 15f, 2, 6));

                    StartCoroutine(FlameShotNWay(flame, 10, 1, 10, new Vector3(30f, 30f, 1f), 1f,
    gameObject, new Vector3(0.5f, 0, 0), null,
    jiki, new Vector3(0, -1, 0), 0,
    10, 10, 3.5f, 9, 15f, 2, 6));

                    flame += 20;
                }

                flame += 45;
            }

            flame += 50;

            // The three-step winder starts on the same frame as the eight-step one, and its result
            // is discarded, so it overlaps the first 18 frames of the larger sweep. Terrible mode
            // returns startFlame + 1088.
            ShotSubWinder(flame, 3, 0.8f, 1f, -0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, -3f, 0.5f, localScale);
            flame += 80;
            ShotSubWinder(flame, 3, 0.8f, 1f, 0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, 3, -0.5f, localScale);
            flame += 80;

            ShotSubWinder(flame, 3, 0.8f, 1f, -0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, -3, 0.5f, localScale);
            flame += 80;
            ShotSubWinder(flame, 3, 0.8f, 1f, 0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, 3, -0.5f, localScale);
            flame += 80;

            ShotSubWinder(flame, 3, 0.8f, 1f, -0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, -3, 0.5f, localScale);
            flame += 80;
            ShotSubWinder(flame, 3, 0.8f, 1.2f, 0.8f, 0.5f, localScale);
            flame = ShotSubWinder(flame, 8, 1.2f, 1.5f, 3, -0.5f, localScale);
            flame += 100;

        }

        return flame;
    }

    /// <summary>
    /// Each step fires six aimed volleys, from the three origins at two speeds, toward an offset
    /// that moves sideways by xZoubun per step. With xStart -3 and xZoubun 0.5 over 8 steps, the
    /// offset moves from -3 to 0.5. The target is the jiki field set in Start, not a caller's
    /// argument.
    /// </summary>
    int ShotSubWinder(int flame, int roop, float speed1, float speed2, float xStart, float xZoubun, Vector3 localScale)
    {
        for (int i = 0; i < roop; i++)
        {
            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(0, 0.5f, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed1, 5, 30f, 1, 30));
            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(0, 0.5f, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed2, 5, 30f, 1, 30));

            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed1, 5, 30f, 1, 30));
            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(-0.5f, 0, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed2, 5, 30f, 1, 30));
            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed1, 5, 30f, 1, 30));
            StartCoroutine(FlameShotNWay(flame, 30, 1, 10, localScale, 1f,
gameObject, new Vector3(0.5f, 0, 0), null,
jiki, new Vector3(xStart + i * xZoubun, 1, 0), 0,
10, 10, speed2, 5, 30f, 1, 30));

            // Steps are 6 frames apart, so the method returns flame + 6 * roop, which is 48 frames
            // for 8 steps.
            flame += 6;
        }

        return flame;
    }
}
