/*
 * Runs one three-phase boss fight against the Inspector-assigned enemy. Start waits for GameStart,
 * plays a scripted entrance while the enemy is invulnerable, starts the score timer, and then runs
 * Phase0, Phase1 and Phase2 in turn, with an AddAttackPhase interlude between each pair. Update
 * raises the shared phase counter each time the enemy's HP fraction drops to the next
 * NextPhaseRatio threshold. Each phase coroutine compares phase with workPhase through
 * WaitUntilNextPhase and returns soon after the threshold is crossed, and Start then moves on.
 * Bullet patterns come from the enemy's IEnemyShot component and are chosen by a numeric shot
 * type.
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
/// Implements IGame, so outside code can release the opening through GameStart and can read the
/// enemy's current and starting HP.
/// </summary>
public class Game0010 : MonoBehaviour, IGame
{

    /// <summary>
    /// Must be assigned before Start runs, because Start logs its name and reads its Enemy,
    /// Spaceship and IEnemyShot components.
    /// </summary>
    [SerializeField]
        public GameObject enemy;                       //ゲームオブジェクト　敵

    /// <summary>
    /// Set only by GameStart. Start polls it once per frame, and the entrance does not begin until
    /// it is true.
    /// </summary>
    private bool gameStart;

    GameObject manager;
    Manager ma;
    GameObject UI;
    UI UIComponent;
    /// <summary>
    /// Copied as an int from the UI component once in Start, so later changes on the UI are not
    /// reflected here.
    /// </summary>
    private int menuSelected;
    GameObject Score;
    Score ScoreScore;

    // Componentキャッシュ
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;

    /// <summary>
    /// Player object, taken from GameManager.GetInstance() in Start and passed as the last argument
    /// of every Shot call.
    /// </summary>
    GameObject jiki;


    Vector2 moveToPosition;
    /// <summary>
    /// Fetched from the enemy only after the entrance ends, just before Phase0 makes the first Shot
    /// call.
    /// </summary>
    IEnemyShot shot;

    /// <summary>
    /// Written only by Update, one step per frame, from 0 up to 3. The coroutines read it to decide
    /// when to stop.
    /// </summary>
    private int phase;
    /// <summary>
    /// Set by Start to 0, 1 and 2 before Phase0, Phase1 and Phase2 respectively. Each phase loop
    /// keeps running only while phase equals it.
    /// </summary>
    private int workPhase;
    /// <summary>
    /// Passed as the first argument of every Shot call. Start sets it to 0 and nothing else in this
    /// class writes it.
    /// </summary>
    private int shotStartFlame;
    /// <summary>
    /// Stepped by Update through the three nextKaimakuPhaseFlame entries. Counting starts at the
    /// first Update, whether or not GameStart has been called.
    /// </summary>
    private int kaimakuPhase;
    private int kaimakuPhaseFlameCounter;

    /// <summary>
    /// Start writes it into the enemy's hp and maxHp, and Update uses it as the denominator of the
    /// HP fraction.
    /// </summary>
    private int initialEnemyHp = 22000;

    private string gamenName = "[ウェーブ管理]";        //画面名

    /// <summary>
    /// Thresholds indexed by phase. With 22000 HP, phase 0 ends at 17600 or less, phase 1 at 9900
    /// or less, and phase 2 at 0 or less. The -999 entry is never compared: it only makes Length -
    /// 1 equal 3, which is where Update stops.
    /// </summary>
    private float[] NextPhaseRatio = { 0.8f, 0.45f, 0f, -999f };
    /// <summary>
    /// Frame counts for the three entrance steps: the idle wait, the move to (0, 1.7), and the
    /// pause after it. Entry 1 is also used as the move's duration.
    /// </summary>
    private int[] nextKaimakuPhaseFlame = { 100, 200, 60 }; // 最終は不要

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Scene objects are looked up by name, so objects called Manager, UI and Score, carrying
        // the matching components, must exist when Start runs.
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
        // hp and maxHp both start at 22000 before the entrance, so Update's ratio stays at 1.0
        // until the enemy takes damage.
        enemyEnemy.maxHp = initialEnemyHp;


        #region 開幕処理
        // 開幕
        // ゲームスタートまたは、プレイヤーの死亡　は　ウェーブクリアと死んだ判定
        while (!gameStart)
        {
            // Waits one frame at a time for the flag. Meanwhile Update is already counting the
            // entrance steps and checking HP.
            yield return new WaitForEndOfFrame();
        }

        // The normal ±3 movement box is set here and set again once invulnerability ends. In
        // between, the scripted entrance uses a ±999 box.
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
        // Idle step of up to 100 frames. It is cut short only if phase has already gone past 1,
        // which needs HP to have dropped.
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
        // Moves to (0, 1.7, 0) over nextKaimakuPhaseFlame[1] = 200 frames, the same count the next
        // wait uses, so MoveStop runs when the move's frame budget is spent.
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
        // Runs even when the wait above was cut short, so the enemy can stop before it reaches (0,
        // 1.7).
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
        // The timer starts only after the entrance steps, which take up to 100 + 200 + 60 = 360
        // frames.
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
        // IEnemyShot is read here, immediately before Phase0 needs it.
        shot = enemy.GetComponent<IEnemyShot>();
        #region 初期処理

        //game0010は時間経過で規定回数弾を撃っていたが体力減少で次に進むようにする
        //ここは開幕処理の部分があるので　雑魚処理にはしにくい。
        //雑魚処理とは分けてしまう。
        shotStartFlame = 0; //この時間まで弾を打ち始めない

        workPhase = 0;
        #endregion

        #region フェーズ1
        // Phase0 returns once Update has moved phase past workPhase. Start then runs the interlude
        // and raises workPhase to match.
        yield return StartCoroutine(Phase0());
        #endregion

        // 240 is the hold, in frames, after the half explosion and before invulnerability is
        // lifted.
        yield return StartCoroutine(AddAttackPhase(240));

        #region フェーズ2
        workPhase++;
        // If HP had already fallen past both thresholds, phase is 2 here and Phase1 leaves at its
        // first check without firing.
        yield return StartCoroutine(Phase1());
        #endregion

        // Runs once, after Phase1 returns and before the second interlude.
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        yield return StartCoroutine(AddAttackPhase(240));


        #region フェーズ3
        workPhase++;
        // If phase reached 3 during the interlude, Phase2 fires one type-120 shot and then exits
        // at its first check.
        yield return StartCoroutine(Phase2());
        #endregion
        #endregion

    }

    /// <summary>
    /// Repeats a fixed cycle: one type-100 shot, three type-101 shots, three type-102 shots, then a
    /// rest. Each wait is the frame count Shot returns, plus 15 for the bursts and plus 25 for the
    /// rest. For example, if every Shot returns 30, one cycle lasts 30 + 135 + 135 + 55 = 355
    /// frames.
    /// </summary>
    IEnumerator Phase0()
    {
        int flame = 0;
        int moveWait = 240;// @@ゲームで使用

        // Aiming starts once for the whole phase with 240, unlike Phase1, which restarts it every
        // cycle with 100.
        enemyEnemy.StartAutoAimToPlayer(moveWait);
        do
        {
            #region 生成
            int shotType = 100;
            // The return value of Shot decides how long to wait before the next step.
            flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame));
            // This break ends the coroutine just as the yield break statements below do, because
            // nothing follows the loop.
            if (this.phase != this.workPhase)
            {
                break;
            }

            shotType = 101;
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
            shotType = 102;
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
            // The rest reuses flame from the last type-102 shot, plus 25.
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + 25));
        } while (phase == workPhase);
    }

    /// <summary>
    /// Each cycle aims, waits 20 frames, starts a 30-frame move to a random point, fires type 110,
    /// waits 20, fires type 111, waits 10 and then 5, stops rotation, and rests 90 frames, for at
    /// most 145 frames. The values assigned before the loop are overwritten before they are first
    /// used.
    /// </summary>
    IEnumerator Phase1()
    {
        float r = 0.5f;
        float width_x_min = -2f;
        float width_x_max = 2f;
        float height_y_min = 1.8f;
        float height_y_max = 1.5f;
        do
        {
            #region 登場演出　残弾
            int moveWait = 100;
            // Aiming restarts every cycle with 100.
            enemyEnemy.StartAutoAimToPlayer(moveWait);

            #region 移動
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (this.phase != this.workPhase)
            {
                break;
            }
            r = 1f;
            width_x_min = -2f;
            width_x_max = 2f;
            height_y_min = 1.5f;
            // The min is 1.5 and the max is 1.8, the reverse of the initial values; these are
            // passed to RanadomHankei in this order.
            height_y_max = 1.8f;
            // The destination is drawn from the enemy's current position with radius 1 and the
            // bounds x -2..2, y 1.5..1.8.
            Vector2 idouSaki = ma.RanadomHankei(enemy.transform.position, r, width_x_min, width_x_max, height_y_min, height_y_max);
            enemyEnemy.MoveFlame(0, idouSaki, 1f, 1f, 30);
            #endregion

            #region 生成
            int shotType = 110;
            // The return value is ignored here, so the fixed waits below set the rhythm rather
            // than the shot's frame count.
            shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            #endregion
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (this.phase != this.workPhase)
            {
                break;
            }
            #region 生成ブレス
            shotType = 111;
            shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            #endregion
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));
            if (this.phase != this.workPhase)
            {
                break;
            }
            // Each short wait checks phase again, so the phase can end before StopAllRotation
            // runs.
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 5));
            if (this.phase != this.workPhase)
            {
                break;
            }
            enemyEnemy.StopAllRotation();

            #endregion
            // There is no check after this 90-frame rest. The do-while condition catches the phase
            // change instead.
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 90));
        } while (phase == workPhase);
    }

    /// <summary>
    /// Each cycle fires 15 stationary type-120 shots, then starts a move and fires 2 more while
    /// moving. Every shot is followed by its returned frame count plus 15. The move lasts 15 * 2 =
    /// 30 frames, so if Shot returns 0 the move and the two moving shots end together.
    /// </summary>
    IEnumerator Phase2()
    {
        int shotType;
        int flame = 0;
        int wait = 15;

        float r = 0.5f;
        float width_x_min = -2f;
        float width_x_max = 2f;
        float height_y_min = 1.8f;
        float height_y_max = 1.5f;

        int moveRoopCount = 2;
        int stopRoopCount = 15;
        int moveWait = 240;// @@ゲームで使用

        // Aiming starts once with 240 for the whole phase.
        enemyEnemy.StartAutoAimToPlayer(moveWait);
        do
        {
            #region 登場演出　残弾
            r = 1f;
            width_x_min = -2f;
            width_x_max = 2f;
            height_y_min = 1.5f;
            height_y_max = 1.8f;
            // The destination is picked from the position at the start of the cycle, before the
            // stationary shots.
            Vector2 idouSaki = ma.RanadomHankei(enemy.transform.position, r, width_x_min, width_x_max, height_y_min, height_y_max);

            // @@停止
            for (int i = 0; i < stopRoopCount; i++)
            {
                shotType = 120;
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + wait));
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
                shotType = 120;
                flame = shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, flame + wait));
                if (this.phase != this.workPhase)
                {
                    yield break;
                }
            }
            #endregion
        } while (phase == workPhase);
    }


    // Update is called once per frame
    void Update()
    {
        #region フェーズ進行処理
        // The bound is Length - 1 = 3, so phase stops at 3. Phase rises at most one step per
        // frame. For example, a drop from 22000 to 9000 HP gives phase 1 on this frame and phase 2
        // on the next, because 9000 / 22000 ≈ 0.41 is at or below both 0.8 and 0.45.
        if (phase < NextPhaseRatio.Length - 1)
        {
            // The casts make this a real fraction. With integer division, every hp from 0 to 21999
            // would give 0.
            if ((float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase])
            {
                // Values from UI and Score are logged before the increment, so the first number
                // shown is the phase being left.
                ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) +
                    ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() +
                    ",プレイヤー名" + ScoreScore.GetPlayerName());
                phase++;
            }
        }
        #endregion

        #region 開幕処理
        // Counts frames and moves to the next entry once the count exceeds it. For example, step 0
        // ends on the 101st frame, since 101 > 100. The bound is 3, which keeps kaimakuPhase a
        // valid index into nextKaimakuPhaseFlame.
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
    /// Interlude between phases. It makes the enemy invulnerable, stops its motion and rotation,
    /// toggles it, fades every EnemyBullet-tagged object, plays ExplosionHalf to completion, holds
    /// stopFlame frames, lifts invulnerability and waits 20 more frames. With 240, the fight
    /// resumes 260 frames after the explosion ends.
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
        // Turning the enemy off and on runs its components' OnDisable and OnEnable and stops
        // coroutines running on them. The coroutines below are started on this component, so the
        // toggle does not stop them.
        enemy.SetActive(true);
        //活動停止しているが敵弾はストップ演出
        GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject gobj in enemyBullets)
        {
            // These coroutines run on this component and are not awaited, so bullets fade while
            // the explosion plays. 01 * 60 is 60. Every tagged object needs a Bullet2 component.
            StartCoroutine(gobj.GetComponent<Bullet2>().FadeOut(01 * 60));
        }
        // The interlude pauses here until ExplosionHalf finishes.
        yield return StartCoroutine(enemy.GetComponent<Enemy>().ExplosionHalf());

        //弾の余韻をストップ
        yield return new WaitForFrame(stopFlame);
        //アニメーション動かす
        enemyEnemy.mutekiJikan = 0;

        yield return new WaitForFrame(20);
    }

    /// <summary>
    /// Same interlude as AddAttackPhase, but with a move to MoveTo. Invulnerability ends
    /// flameMoveTo + stopFlameAfterInvincibleCancel frames after the move starts.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // アニメーションストップ
        enemyEnemy.mutekiJikan = 999;
        //動きを止める
        enemyEnemy.MoveStop();

        //弾消し
        enemy.SetActive(false);
        // Unlike AddAttackPhase, this interlude does not call StopAllRotation.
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

        // The move starts only after the explosion and the stopFlameAfterExplosion hold. For
        // example, (60, p, 120, 30) gives the explosion, 60 frames, 150 frames of moving and
        // holding, and then the final 20.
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
        // Waits up to waitFlame end-of-frame steps and stops at the first check that finds phase
        // differs from nowPhase. The check comes before each yield, so a change is caught within a
        // frame. With waitFlame 0 or less, it finishes without yielding. One WaitForEndOfFrame
        // instance is reused for every step.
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
        // The flag stays true, so calling this before Start reaches its wait loop still releases
        // the wait.
        gameStart = true;
    }
    public int GetEnemyHp()
    {
        // Reads hp live from the cached Enemy, which is set only once Start has run its first
        // lines.
        return enemyEnemy.hp;
    }
    public int GetInitialEnemyHp()
    {
        // Returns the fixed 22000 base, not the enemy's maxHp.
        return initialEnemyHp;
    }
    #endregion
}
