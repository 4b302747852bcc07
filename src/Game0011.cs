/*
 * Runs a three-phase boss fight on the same skeleton as Game0010, with different thresholds and
 * attack patterns. Start waits for GameStart, performs the invulnerable entrance, starts the score
 * timer, and then chains Phase0, an interlude, Phase1, a sprite and collision change, another
 * interlude, and Phase2. Update moves the shared phase counter forward as the HP fraction reaches
 * 0.8, 0.5 and 0. Every phase coroutine exits when phase no longer equals workPhase, and Start
 * then advances workPhase. Phase1 and Phase2 loop with while(true), so these phase checks are
 * their only way out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mono.Cecil;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Easing;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Implements IGame. GameStart releases the opening, and the two getters expose the enemy's current
/// and starting HP.
/// </summary>
public class Game0011 : MonoBehaviour, IGame
{

    /// <summary>
    /// Needs Enemy, Spaceship and IEnemyShot components, and must be assigned before Start logs its
    /// name.
    /// </summary>
    [SerializeField]
        public GameObject enemy;                       //ゲームオブジェクト　敵

    /// <summary>
    /// Only GameStart sets this. Start polls it every frame before the entrance begins.
    /// </summary>
    private bool gameStart;

    GameObject manager;
    Manager ma;
    GameObject UI;
    UI UIComponent;
    /// <summary>
    /// An int copy taken from the UI once during Start.
    /// </summary>
    private int menuSelected;
    GameObject Score;
    Score ScoreScore;

    // Componentキャッシュ
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;

    /// <summary>
    /// Player reference from GameManager.GetInstance(), used as the target argument of every Shot
    /// call.
    /// </summary>
    GameObject jiki;


    Vector2 moveToPosition;
    /// <summary>
    /// Read from the enemy after the entrance, right before Phase0 fires.
    /// </summary>
    IEnemyShot shot;

    /// <summary>
    /// Raised one step at a time by Update, from 0 to 3. It is the only value the coroutines poll
    /// to end a phase.
    /// </summary>
    private int phase;
    /// <summary>
    /// Assigned 0, 1 and 2 by Start before each phase coroutine, which runs only while phase
    /// matches it.
    /// </summary>
    private int workPhase;
    /// <summary>
    /// Always 0 when passed to Shot, because Start is the only place that assigns it.
    /// </summary>
    private int shotStartFlame;
    /// <summary>
    /// Walks the three nextKaimakuPhaseFlame entries in Update, counting from the first frame
    /// rather than from GameStart.
    /// </summary>
    private int kaimakuPhase;
    private int kaimakuPhaseFlameCounter;

    /// <summary>
    /// Seeds the enemy's hp and maxHp, and is the divisor of the HP ratio in Update.
    /// </summary>
    private int initialEnemyHp = 22000;

    private string gamenName = "[ウェーブ管理]";        //画面名

    /// <summary>
    /// With 22000 HP, phase 0 ends at 17600 or less, phase 1 at 11000 or less, and phase 2 at 0 or
    /// less. The -999 entry only fixes Length - 1 at 3 and is never compared.
    /// </summary>
    private float[] NextPhaseRatio = { 0.8f, 0.5f, 0f, -999f };
    /// <summary>
    /// Entrance step lengths in frames. Entry 1 is both the duration of the move and the length of
    /// the wait that follows it.
    /// </summary>
    private int[] nextKaimakuPhaseFlame = { 100, 200, 60 }; // 最終は不要

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Scene objects named Manager, UI and Score, with these components, must exist by the time
        // Start runs.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        this.UI = GameObject.Find("UI");
        UIComponent = this.UI.GetComponent<UI>();
        menuSelected = this.UI.GetComponent<UI>().menuSelected;
        this.Score = GameObject.Find("Score");
        ScoreScore = this.Score.GetComponent<Score>();
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);
        // Component取得
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();

        // Game設定　ここはGameManagerのメソッドで統一しよう
        enemyEnemy.hp = initialEnemyHp;
        // Setting maxHp to the same 22000 makes the HP ratio begin at 1.0.
        enemyEnemy.maxHp = initialEnemyHp;


        #region 開幕処理
        // 開幕
        // ゲームスタートまたは、プレイヤーの死亡　は　ウェーブクリアと死んだ判定
        while (!gameStart)
        {
            // The enemy is held in its current state until GameStart is called.
            yield return new WaitForEndOfFrame();
        }

        // The ±3 box is overridden by ±999 for the entrance and restored after invulnerability
        // ends.
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f);
        enemyEnemy.StartSuddenBlink(2);

        #region Game0010固有の定型処理

        enemyEnemy.ChangeEnemyRotation(180);// 敵を180度回転

        ma.OutputLog2(1, gamenName + "開幕処理開始");

        // 敵側
        // 無敵にする
        enemyEnemy.mutekiJikan = 999;
        // 外部からの操作で移動不可能にする
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);
        #endregion


        #region Game0010個別の記述 開幕演出
        // 「X秒経過　またはPhase1経過」まで待つ。そして次へ

        //敵側　処理停止
        //ここで何もない空間にスポーンさせているため何もしない

        int kaimakuWait = 0;
        // The idle wait of 100 frames ends early only if phase has already passed 1.
        while (kaimakuWait < nextKaimakuPhaseFlame[0])
        {
            if (phase > 1)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
            kaimakuWait++;
        }

        int type = 0;
        int cnt = nextKaimakuPhaseFlame[1];
        Vector3 moveTo = new Vector3(0, 1.7f, 0);
        // Starts a 200-frame move to (0, 1.7, 0), matched by the 200-frame wait below.
        enemyEnemy.MoveFlame(type, moveTo, 1f, 1f, cnt);

        kaimakuWait = 0;
        while (kaimakuWait < nextKaimakuPhaseFlame[1])
        {
            if (phase > 2)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
            kaimakuWait++;
        }
        // Runs even when the wait was cut short, so the enemy can stop short of its target.
        enemyEnemy.MoveStop();
        kaimakuWait = 0;
        //等待
        while (kaimakuWait < nextKaimakuPhaseFlame[2])
        {
            if (phase > 2)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
            kaimakuWait++;
        }
        #endregion

        #region タイマースタート
        // The timer starts after up to 360 entrance frames (100 + 200 + 60).
        ScoreScore.StartTimer();
        #endregion

        #region 開幕処理　無敵解除
        // 開幕処理
        // 開幕演出が終わったら　表示を開始して当たり判定をつける
        // タイトルテキストは非表示に（アニメかな？）
        enemyEnemy.mutekiJikan = 0;
        // 戦闘用に移動範囲リセット（ゲーム開始初期化）
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f);

        ma.OutputLog2(1, gamenName + "無敵解除");
        #endregion
        #endregion //開幕処理

        #region バトル部分
        // Shot patterns become available here, right before the first phase.
        shot = enemy.GetComponent<IEnemyShot>();
        #region 初期処理

        //game0010は時間経過で規定回数弾を撃っていたが体力減少で次に進むようにする
        //ここは開幕処理の部分があるので　雑魚処理にはしにくい。
        //雑魚処理とは分けてしまう。
        shotStartFlame = 0; //この時間まで弾を打ち始めない

        workPhase = 0;
        #endregion

        #region フェーズ1
        yield return StartCoroutine(Phase0());
        #endregion

        // Interlude with a 240-frame hold after the explosion.
        yield return StartCoroutine(AddAttackPhase(240));

        #region フェーズ2
        workPhase++;
        // If phase is already 2, Phase1 breaks out after one type-110 shot and the start of a
        // move.
        yield return StartCoroutine(Phase1());
        #endregion

        // Applied once, between Phase1 and the second interlude.
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        yield return StartCoroutine(AddAttackPhase(240));


        #region フェーズ3
        workPhase++;
        // When phase is already 3, Phase2 fires one type-220 shot and exits.
        yield return StartCoroutine(Phase2());
        #endregion
        #endregion

    }

    /// <summary>
    /// The cycle is one type-200 shot, three type-201 shots, three type-202 shots, then a rest.
    /// Waits use Shot's returned frames, plus 15 for bursts and plus 25 for the rest. If Shot
    /// returns 30 each time, a cycle takes 30 + 135 + 135 + 55 = 355 frames.
    /// </summary>
    IEnumerator Phase0()
    {
        int flame = 0;
        int moveWait = 240;// @@ゲームで使用

        // Aiming is started once, with 240, for the whole phase.
        enemyEnemy.StartAutoAimToPlayer(moveWait);
        do
        {
            #region 生成
            int shotType = 200;
            flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            // Shot's returned frame count sets the wait before the burst shots.
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame));
            if (this.phase != this.workPhase)
            {
                break;
            }

            shotType = 201;
            for (int i = 0; i < 3; i++)
            {
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + 15));
                if (this.phase != this.workPhase)
                {
                    yield break;
                }
            }
            //星
            shotType = 202;
            for (int i = 0; i < 3; i++)
            {
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + 15));
                if (this.phase != this.workPhase)
                {
                    yield break;
                }
            }
            #endregion
            // The closing rest is based on the last type-202 shot's frame count.
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + 25));
        } while (phase == workPhase);
    }

    /// <summary>
    /// Each cycle aims with 100 and fires type 110 on the same frame that a 30-frame move to a
    /// random point starts. It then waits 15, fires type 111, waits 15, fires type 110 again, stops
    /// rotation, waits 90, and waits one more frame, for at most 121 frames per cycle.
    /// </summary>
    IEnumerator Phase1()
    {
        float r = 0.5f;
        float width_x_min = -2f;
        float width_x_max = 2f;
        float height_y_min = 1.8f;
        float height_y_max = 1.5f;
        while (true)
        {
            #region 登場演出　残弾
            int moveWait = 100;
            enemyEnemy.StartAutoAimToPlayer(moveWait);

            #region 移動
            r = 1f;
            width_x_min = -2f;
            width_x_max = 2f;
            height_y_min = 1.5f;
            height_y_max = 1.8f;
            // Picks the destination from the current position with radius 1, x bounds -2..2 and y
            // bounds 1.5..1.8.
            Vector2 idouSaki = ma.RanadomHankei(enemy.transform.position, r, width_x_min, width_x_max, height_y_min, height_y_max);
            int shotType = 110;
            // Unlike Game0010's Phase1, the first shot fires without a lead-in wait, and its
            // return value is ignored.
            shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            enemyEnemy.MoveFlame(0, idouSaki, 1f, 1f, 30);
            #endregion
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 15));
            if (this.phase != this.workPhase)
            {
                break;
            }

            #region 生成
            shotType = 111;
            shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            #endregion
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 15));
            if (this.phase != this.workPhase)
            {
                break;
            }

            #region 生成ブレス
            shotType = 110;
            shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            #endregion
            // Rotation is stopped right after the second type-110 shot and before the 90-frame
            // rest.
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 90));
            if (this.phase != this.workPhase)
            {
                break;
            }

            #endregion
            // One extra frame closes the cycle. The loop has no condition, so the breaks above are
            // its exits.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each cycle fires 30 stationary type-220 shots, then starts a move and fires 5 more while
    /// moving, each followed by its returned frames plus 9. The move lasts 9 * 5 = 45 frames, so if
    /// Shot returns 0 it ends together with the moving shots.
    /// </summary>
    IEnumerator Phase2()
    {
        int shotType;
        int flame = 0;
        int wait = 9;

        float r = 0.5f;
        float width_x_min = -2f;
        float width_x_max = 2f;
        float height_y_min = 1.8f;
        float height_y_max = 1.5f;

        int moveRoopCount = 5;
        int stopRoopCount = 30;
        int moveWait = 240;// @@ゲームで使用

        // Aiming starts once with 240 and is not restarted in the loop.
        enemyEnemy.StartAutoAimToPlayer(moveWait);
        while (true)
        {
            #region 登場演出　残弾
            r = 1f;
            width_x_min = -2f;
            width_x_max = 2f;
            height_y_min = 1.5f;
            height_y_max = 1.8f;
            // The destination is chosen before the 30 stationary shots, from the position at the
            // start of the cycle.
            Vector2 idouSaki = ma.RanadomHankei(enemy.transform.position, r, width_x_min, width_x_max, height_y_min, height_y_max);

            // @@停止
            for (int i = 0; i < stopRoopCount; i++)
            {
                shotType = 220;
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + wait));
                // The yield break statements here are the only way out of this while(true) loop.
                if (this.phase != this.workPhase)
                {
                    yield break;
                }
            }
            //移動
            enemyEnemy.MoveFlame(0, idouSaki, 1f, 1f, (wait * moveRoopCount));

            //移動中のショット
            for (int i = 0; i < moveRoopCount; i++)
            {
                shotType = 220;
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + wait));
                if (this.phase != this.workPhase)
                {
                    yield break;
                }
            }
            #endregion
            // Adds one frame between cycles.
            yield return new WaitForEndOfFrame();
        }
    }


    // Update is called once per frame
    void Update()
    {
        #region フェーズ進行処理
        // Stops at phase 3 and advances at most one step per frame. A drop to 10000 HP (≈ 0.45)
        // gives phase 1, then phase 2 on the next frame.
        if (phase < NextPhaseRatio.Length - 1)
        {
            // The float casts avoid integer division, which would turn any hp below 22000 into 0.
            if ((float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase])
            {
                // Logged before phase++, so the old phase appears first.
                ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) +
                    ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() +
                    ",プレイヤー名" + ScoreScore.GetPlayerName());
                phase++;
            }
        }
        #endregion

        #region 開幕処理
        // The bound of 3 keeps kaimakuPhase within the three entries. Step 0 ends once the counter
        // reaches 101, since 101 > 100.
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
        #endregion
    }

    #region フェーズ進行コルーチン
    /// <summary>
    /// Makes the enemy invulnerable, halts motion and rotation, toggles the enemy, fades tagged
    /// bullets, plays ExplosionHalf, holds stopFlame frames, clears invulnerability and waits 20.
    /// With 240, the next phase starts 260 frames after the explosion.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        // アニメーションストップ
        enemyEnemy.mutekiJikan = 999;
        //動きを止める
        enemyEnemy.MoveStop();
        //回転を止める
        enemyEnemy.StopAllRotation();

        //弾消し
        enemy.SetActive(false);
        // The off-and-on toggle runs OnDisable and OnEnable on the enemy's components and stops
        // their coroutines. The coroutines started here belong to this component, so they keep
        // running.
        enemy.SetActive(true);
        //活動停止しているが敵弾はストップ演出
        GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject gobj in enemyBullets)
        {
            // The fades are started on this component without waiting, 60 frames each. Each tagged
            // object must have a Bullet2.
            StartCoroutine(gobj.GetComponent<Bullet2>().FadeOut(01 * 60));
        }
        // The interlude resumes only after ExplosionHalf has finished.
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        //弾の余韻をストップ
        yield return new WaitForFrame(stopFlame);
        //アニメーション動かす
        enemyEnemy.mutekiJikan = 0;

        yield return new WaitForFrame(20);
    }

    /// <summary>
    /// Interlude that also moves the boss; invulnerability ends flameMoveTo +
    /// stopFlameAfterInvincibleCancel frames after the move starts.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // アニメーションストップ
        enemyEnemy.mutekiJikan = 999;
        //動きを止める
        enemyEnemy.MoveStop();

        //弾消し
        enemy.SetActive(false);
        // This variant leaves rotation running, unlike AddAttackPhase.
        enemy.SetActive(true);
        //活動停止しているが敵弾はストップ演出
        GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject gobj in enemyBullets)
        {
            StartCoroutine(gobj.GetComponent<Bullet2>().FadeOut(1 * 60));
        }

        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        //弾の余韻をストップ
        yield return new WaitForFrame(stopFlameAfterExplosion);

        // The move starts after the explosion plus stopFlameAfterExplosion frames. For example,
        // with 60, 120 and 30, the move begins 60 frames after the explosion, and invulnerability
        // ends 150 frames later.
        enemyEnemy.MoveFlame(0, MoveTo, 1f, 1f, flameMoveTo);

        //アニメーション動かす
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
        enemyEnemy.mutekiJikan = 0;

        yield return new WaitForFrame(20);
    }
    #endregion


    /// <summary>
    /// 何かしらのボタンがおされてフェーズが変わることを待つ処理
    /// </summary>
    /// <param name="nowPhase"></param>
    /// <param name="waitFlame"></param>
    /// <returns></returns>
    IEnumerator WaitUntilNextPhase(int nowPhase, int waitFlame)
    {
        // Yields up to waitFlame frames and quits as soon as phase differs from nowPhase. A
        // non-positive waitFlame ends without yielding. A single WaitForEndOfFrame object is
        // reused.
        var wait = new WaitForEndOfFrame();
        for (int flame = 0; flame < waitFlame; flame++)
        {
            if (phase != nowPhase)
            {
                break;
            }
            yield return wait;
        }
    }

    #region 外部参照用
    public void GameStart()
    {
        // The flag is never reset, so an early call is not lost.
        gameStart = true;
    }
    public int GetEnemyHp()
    {
        // Depends on Start having cached enemyEnemy, and returns its current hp.
        return enemyEnemy.hp;
    }
    public int GetInitialEnemyHp()
    {
        // Always 22000, whatever maxHp the enemy has.
        return initialEnemyHp;
    }
    #endregion
}
