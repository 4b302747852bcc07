/*
 * Runs a three-phase boss fight for a 25000-HP enemy as the Start coroutine. After finding
 * Manager, UI and Score and setting HP, it waits for GameStart and plays an invincible entry. It
 * then cycles, in each phase, through one shotA volley and two shotB volleys, each paired with a
 * random move and a left rotation timed to the volley. Update raises phase when the HP fraction
 * crosses NextPhaseRatio, and every wait loop polls phase to cut the current round short.
 * AddAttackPhase sits between phases as an invincible pause that halts the enemy and fades its
 * bullets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game003_1 : MonoBehaviour
,IGame
{
    //ゲーム番号3_1 ウェーブ管理

    [SerializeField]
    private GameObject enemy;
    private bool gameStart = false;

    /// <summary>
    /// Seeds hp and maxHp and is the divisor in Update, so the 0.8 and 0.5 thresholds mean 20000
    /// and 12500 HP.
    /// </summary>
    private int initialEnemyHp = 25000;

    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private global::UI UIComponent;
    private GameObject Score;
    private global::Score ScoreScore;
    private Enemy enemyEnemy;
    private Enemy1Shot1 enemyEnemy1Shot1;
    private int enemyNo;
    private int enemyFirstHp;
    private GameObject jiki;
    private int level;
    private Vector2 moveToPosition;
    private string gamenName = "[ウェーブ管理]";

    private int attackPhase;


    private GameObject err;

    private IEnemyShot shot;

    //ウェーブ管理専用
    //ボスのフェーズ
    private int phase = 0;


    //開幕処理のフェーズ
    private int kaimakuPhase = 0;
    /// <summary>
    /// Incremented by Update from the first frame, before gameStart is set, stepping through
    /// nextKaimakuPhaseFlame.
    /// </summary>
    private int kaimakuPhaseFlameCounter = 0;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Everything up to the first yield runs as soon as Start begins, before any Update, so
        // enemyEnemy exists by the time Update divides its hp.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<global::UI>();
        enemyNo = UIComponent.GetEmemySelected();

        //Score Manager
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<global::Score>();



        //プレイヤー情報
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemyEnemy1Shot1 = enemy.GetComponent<Enemy1Shot1>();

        //HP初期化
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;


        // Waits one frame at a time until GameStart sets the flag.
        while (!gameStart)
        {
            yield return new WaitForEndOfFrame();
        }

        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        attackPhase = 1;

        //無敵演出用---------
        int flame = 0;

        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);
        enemyEnemy.ChangeEnemyRotation(180F);





        //開幕無敵演出---------
        ma.OutputLog2(1, gamenName + "開幕処理開始");

        int wait = 0;


        //無敵処理
        enemyEnemy.mutekiJikan = 999;

        //フェードイン待ち
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            // The move limit stays at ±3 through this entry, so the entry target (0, 1.7) lies
            // inside it. Each wait ends early if phase has already passed its check value.
            if (phase > 1) break;
            yield return new WaitForEndOfFrame();
        }

        //前進移動
        int startFlame = 0;
        int flameA = nextKaimakuPhaseFlame[1];
        Vector3 v = new Vector3(0, 1.7F, 0);
        // The move's frame count equals the 200-frame wait below, so MoveStop is called as that
        // span ends.
        enemyEnemy.MoveFlame(startFlame, v, 1, 1, flameA);

        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) break;
            yield return new WaitForEndOfFrame();
        }
        //移動停止
        enemyEnemy.MoveStop();
        //ストップ待ち
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) break;
            yield return new WaitForEndOfFrame();
        }

        // The timer starts only after the 360 frames of entry waits, just before invincibility is
        // cleared.
        ScoreScore.StartTimer();

        //無敵解除
        enemyEnemy.mutekiJikan = 0F;




        flame = 0;

        ma.OutputLog2(1, gamenName + name + "開始");
        //ウェーブ管理の共通処理
        shot = enemy.GetComponent<IEnemyShot>();






        // Pattern numbers passed to Shot: shotA for the opening volley of each cycle and shotB for
        // the two follow-ups. The flame value Shot returns then sets the length of that round's
        // move, rotation and wait.
        int shotA = 11;
        int shotB = 21;
        
        int smoothStopWait;


        //フェーズ0
        do
        {
            //自機狙い 共通
            flame = 0;
            // In this shotA round, the move lasts flame frames and the left rotation is a fixed
            // 1080. The smooth stop starts at flame - 20, followed by a 50-frame wait; for
            // example, flame 150 gives 130 + 50 = 180 frames.
            wait = 50;
           
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            Debug.Log("rank0 白円弾のflame=" + flame);



            //ランダム移動
            float hankei = 1F;
            float minX = -2F, maxX = 2F, minY = 1.5F, maxY = 1.8F;
            // A wide random hop (hankei 1) for shotA. The shotB rounds use 0.3 for small drifts.
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);



            //敵機回転開始
            enemyEnemy.StartLeftRotation(1080);

            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }
            // This break sits directly in the do-while body, so it leaves the phase 0 loop at once
            // rather than just an inner wait.
            if (phase > 0) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);

            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 0) break;



            //ランダム移動
            flame = 0;
            // shotB rounds idle 200 frames after the stop begins, so flame 100 makes a round of 80
            // + 200 = 280 frames.
            wait = 200;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            // The bounds are reassigned here even though they match the shotA round, keeping each
            // round's parameters together.
            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);

            //回転開始
            enemyEnemy.StartLeftRotation(flame);

            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 0) break;


            //2回目
            //ランダム移動
            flame = 0;
            wait = 200;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);

            //回転開始
            enemyEnemy.StartLeftRotation(flame);

            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 0) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 0) break;
                yield return new WaitForEndOfFrame();
            }



        } while (phase <= 0);


        //ウェーブ管理 演出 攻撃切り替え
        yield return StartCoroutine(AddAttackPhase(240));



        //フェーズ1
        do
        {
            //自機狙い 共通
            flame = 0;
            // Phase 1 repeats phase 0's three rounds, but the shotA rotation uses flame instead of
            // 1080. smoothStopWait keeps the 20 assigned in phase 0.
            wait = 50;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);


            //ランダム移動
            float hankei = 1F;
            float minX = -2F, maxX = 2F, minY = 1.5F, maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            

            //回転開始
            enemyEnemy.StartLeftRotation(flame);



            //射撃終了後停止
            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }
            // Checks here compare against 1, so crossing into phase 2 ends the current round and,
            // through the do-while condition, the phase.
            if (phase > 1) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1) break;








            //通常
            flame = 0;
            // The two shotB rounds match phase 0's: a short hop, a rotation of flame and a
            // 200-frame wait.
            wait = 200;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            //回転開始
            enemyEnemy.StartLeftRotation(flame);


            //射撃終了後停止
            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1) break;


            //通常
            flame = 0;
            wait = 200;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            //回転開始
            enemyEnemy.StartLeftRotation(flame);


            //射撃終了後停止
            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }






        } while (phase <= 1);


        //壊れた機体に変更
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        //ウェーブ管理の演出、次フェーズ
        yield return StartCoroutine(AddAttackPhase(240));




        //フェーズ2     
        do
        {
            //自機狙い 共通
            flame = 0;
            // Phase 2 follows the same three-round cycle, and only the shotB waits shrink to 180
            // frames.
            wait = 50;
            
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            Debug.Log("Rank2 白円弾のflame=" + flame);

            //ランダム移動
            float hankei = 1F;
            float minX = -2F, maxX = 2F, minY = 1.5F, maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);



            //回転開始
            enemyEnemy.StartLeftRotation(flame);

            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2) break;

            //ランダム移動
            flame = 0;
            // Here flame 100 makes a shotB round of 80 + 180 = 260 frames, 20 shorter than in
            // earlier phases.
            wait = 180;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            //回転開始
            enemyEnemy.StartLeftRotation(flame);


            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2) break;


            //ランダム移動
            flame = 0;
            wait = 180;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            hankei = 0.3F;
            minX = -2F; maxX = 2F; minY = 1.5F; maxY = 1.8F;
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            //回転開始
            enemyEnemy.StartLeftRotation(flame);

            for (int j = 0; j < (flame - smoothStopWait); j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2) break;
            //回転停止*smooth
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //移動後停止
            for (int j = 0; j < wait; j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }



        } while (phase <= 2);

    }

    private void Update()
    {
        // Phase rises at most one step per frame: 20000/25000 = 0.8 moves 0→1, and 12500 gives 0.5
        // and moves 1→2. The Length - 1 guard caps phase at 3 and keeps the index in range.
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / initialEnemyHp <= NextPhaseRatio[phase])
        {
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        //開幕フェーズ進行
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            kaimakuPhaseFlameCounter += 1;
            // The counter must pass the entry value, so the 100-frame entry advances on the 101st
            // counted frame and the counter restarts at 0.
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary>
    /// HP fractions for leaving phases 0, 1 and 2. The guard in Update never reads the -999 slot,
    /// and phase 3 comes only once hp reaches 0 or below.
    /// </summary>
    private float[] NextPhaseRatio = new float[] { 0.8F, 0.5F, 0.0F, -999F };
    private int[] nextKaimakuPhaseFlame = new int[] { 100, 200, 60 };



    //演出 攻撃切り替え
    private IEnumerator AddAttackPhase(int stopFlame)
    {
        enemyEnemy.mutekiJikan = 999; //無敵
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();
        // Toggling the enemy GameObject off and on stops coroutines run by its own components, and
        // Unity calls their OnDisable and OnEnable.
        enemy.SetActive(false);
        enemy.SetActive(true);

        //bulletを消す
        foreach (var b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // The fades are started on this component, so toggling the enemy does not stop them.
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }
        // Order: explosion, then stopFlame frames still invincible, then invincibility cleared,
        // then 20 frames before the next phase's loop starts. With 240, the pause after the
        // explosion is 260 frames.
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        yield return new WaitForFrame(stopFlame);
        enemyEnemy.mutekiJikan = 0; ;//無敵解除
        yield return new WaitForFrame(20);
    }

    //演出 攻撃切り替え
    private IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        enemyEnemy.mutekiJikan = 999; //無敵
        enemyEnemy.MoveStop();
        enemy.SetActive(false);
        enemy.SetActive(true);

        //bulletを消す
        foreach (var b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        yield return new WaitForFrame(stopFlameAfterExplosion);

        // Unlike AddAttackPhase, this version leaves rotation running. Invincibility lasts through
        // the move plus stopFlameAfterInvincibleCancel frames, so arguments 60, 120 and 30 give 60
        // + 150 + 20 frames after the explosion.
        enemyEnemy.MoveFlame(0, MoveTo, 1, 1, flameMoveTo);
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
        enemyEnemy.mutekiJikan = 0; ;//無敵解除
        yield return new WaitForFrame(20);
    }

    /// <summary>
    /// Sets the flag the Start coroutine polls, releasing it from its pre-game wait.
    /// </summary>
    public void GameStart()
    {
        gameStart = true;
    }

    public int GetEnemyHp()
    {
        // Returns the Enemy component's current hp, which Update also divides by initialEnemyHp
        // for phase checks.
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
