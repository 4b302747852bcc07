/*
 * Runs a three-phase boss fight as the Start coroutine, with phase changes driven by the enemy's
 * HP. Start finds the Manager, UI and Score objects and sets the enemy's HP. It then waits for
 * GameStart before playing an invincible entry and looping an attack pattern for each phase. Each
 * frame, Update compares the HP fraction against NextPhaseRatio and raises phase, and the
 * coroutine's wait loops poll phase so they can drop a round partway through. Between phases,
 * AddAttackPhase halts the enemy, fades enemy bullets and keeps it invincible for a fixed pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game002_2 : MonoBehaviour
,IGame
{
    [SerializeField]
    public GameObject enemy;
    /// <summary>
    /// Only GameStart sets this, and the Start coroutine waits one frame at a time until it is
    /// true, so no attack or entry step runs before then.
    /// </summary>
    private bool gameStart = false;

    /// <summary>
    /// Seeds both hp and maxHp and is the divisor for the phase ratios in Update, so changing it
    /// rescales every threshold at once.
    /// </summary>
    private int initialEnemyHp = 15000;

    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private global::UI UIComponent;
    private GameObject Score;
    private global::Score ScoreScore;
    private Enemy enemyEnemy;
    private Spaceship enemySpaceShip;
    private int enemyNo;
    private GameObject jiki;
    private Vector2 moveToPosition;
    private IEnemyShot shot;
    private string gamenName = "[ウェーブ管理]";

    //ボスのフェーズ
    private int phase = 0;


    //開幕処理のフェーズ
    private int kaimakuPhase =0;
    /// <summary>
    /// Counts Update frames toward the current entry of nextKaimakuPhaseFlame; it starts counting
    /// on the first Update, not when gameStart turns true.
    /// </summary>
    private int kaimakuPhaseFlameCounter = 0;




    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Code before the first yield runs as soon as Start begins, ahead of the first Update, so
        // enemyEnemy is assigned before Update reads its hp.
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

        ma.OutputLog2(1,gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();

        //HP初期化
        enemyEnemy.hp = initialEnemyHp;
        // hp and maxHp both start at 15000, so the ratio checked in Update begins at 1.0.
        enemyEnemy.maxHp = initialEnemyHp;

        while (!gameStart)
        {
            yield return new WaitForEndOfFrame();
        }

        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        int flame = 0;

        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);


        ma.OutputLog2(1, gamenName + "開幕処理開始");

        int wait = 0;
        //無敵処理
        enemyEnemy.mutekiJikan = 999;
        // While invincible, the move limit is widened to ±999 so the entry move is not clamped; it
        // goes back to ±3 once the entry ends.
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);
        //フェードイン待ち
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            // The three entry waits (100, 200 and 60 frames from nextKaimakuPhaseFlame) each end
            // early if phase has already passed their check value.
            if (phase > 1) break;
            yield return new WaitForEndOfFrame();
        }

        //前進移動
        int startFlame = 0;
        int flameA = nextKaimakuPhaseFlame[1];
        Vector3 v = new Vector3(0, 1.7F, 0);
        // Passes the target (0, 1.7) with nextKaimakuPhaseFlame[1] as the frame count, the same
        // 200 frames the next loop waits before MoveStop.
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

        // The timer starts only after the 360 frames of entry waits and just before invincibility
        // is cleared.
        ScoreScore.StartTimer();

        //無敵解除
        enemyEnemy.mutekiJikan = 0F;

        //移動限界を広げる
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);

        flame = 0;

        ma.OutputLog2(1,gamenName + name + "開始");
        //ゲーム002_2スペシャルの共通処理
        shot = enemy.GetComponent<IEnemyShot>();
        



        int shotA = 0;
        int smoothStopWait;


        //フェーズ0
        do
        {
            //自機狙い 共通
            flame = 0;
            // Each segment in this phase lasts a fixed 100 frames, 80 rotating and then 20 of
            // smooth stop. A cycle of six alternating right and left rotations is therefore 600
            // frames, whatever Shot returns.
            wait = 100;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);



            //敵機回転開始
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    enemyEnemy.StartRightRotation(100);
                }
                else
                {
                    enemyEnemy.StartLeftRotation(100);
                }

                for (int j = 0; j < (100 - smoothStopWait); j++)
                {
                    if (phase > 0) break;
                    yield return new WaitForEndOfFrame();
                }
                // Together, the inner break and this check end both the wait and the segment loop,
                // and the do-while condition then leaves the phase, so a threshold crossing takes
                // effect within a frame.
                if (phase > 0) break;
                //回転停止*smooth
                enemyEnemy.StartStopRotationSmooth(smoothStopWait);
                //移動後停止
                for (int j = 0; j < (smoothStopWait); j++)
                {
                    if (phase > 0) break;
                    yield return new WaitForEndOfFrame();
                }
                if (phase > 0) break;
            }
        } while (phase <= 0);


        //演出
        yield return StartCoroutine(AddAttackPhase(240));



        //フェーズ1
        do
        {

            //自機狙い 共通
            flame = 0;
            // A round here lasts (flame - 20) + (wait + 20) frames. For example, flame 120 gives
            // 100 + 60 = 160 frames.
            wait = 40;
            smoothStopWait = 20;
            // The returned flame sets this round's timing: a right rotation of flame / 3 (integer
            // division, so 120 gives 40) and a move lasting flame frames.
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            //タイミングを交互ずらし
            enemyEnemy.StartRightRotation(Mathf.FloorToInt(flame / 3));
            Debug.Log("Rank1のshotのflame=" + flame);

            //ランダム移動
            float hankei = 1F;
            float minX = -1.5F, maxX = 1.5F, minY = 1.5F, maxY = 1.8F;
            // The destination is drawn within radius hankei of the current position and inside the
            // x/y bounds given after it.
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);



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
            for (int j = 0; j < (wait + smoothStopWait); j++)
            {
                if (phase > 1) break;
                yield return new WaitForEndOfFrame();
            }






        } while (phase <= 1);


        //壊れた機体に変更
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        //次フェーズへ
        yield return StartCoroutine(AddAttackPhase(240));




        //フェーズ2     
        do
        {

            //自機狙い 共通
            flame = 0;
            wait = 40;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            //ランダム移動
            float hankei = 1F;
            float minX = -1.5F, maxX = 1.5F, minY = 1.5F, maxY = 1.8F;

            //重要 回転時間中に移動する
            moveToPosition = ma.RanadomHankei((Vector2)enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);


            //敵機回転開始
            flame = Mathf.FloorToInt(flame / 4);
            // flame now holds a quarter of the volley length. Each of the four alternating
            // rotations spends (flame - 20) frames turning and 20 stopping, so together they
            // roughly span the move; for example, 160 becomes 40, giving 20 + 20 per segment.
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0)
                {
                    enemyEnemy.StartRightRotation(flame);
                }
                else
                {
                    enemyEnemy.StartLeftRotation(flame);
                }

                // smoothStopWait is not reassigned in this phase and keeps the 20 set earlier. If
                // the quarter is 20 or less, this loop runs zero times.
                for (int j = 0; j < (flame - smoothStopWait); j++)
                {
                    if (phase > 2) break;
                    yield return new WaitForEndOfFrame();
                }
                if (phase > 2) break;
                //回転停止*smooth
                enemyEnemy.StartStopRotationSmooth(smoothStopWait);
                //移動後停止
                for (int j = 0; j < smoothStopWait; j++)
                {
                    if (phase > 2) break;
                    yield return new WaitForEndOfFrame();
                }
                if (phase > 2) break;
            }
            // After the four rotations, the enemy idles 40 more frames before the next volley.
            for (int j = 0; j < wait; j++)
            {
                if (phase > 2) break;
                yield return new WaitForEndOfFrame();
            }

        } while (phase <= 2);



    }

    private void Update()
    {
        // Phase moves at most one step per frame, so a drop from full HP to 20% gives 0→1 on one
        // frame and 1→2 on the next. For example, hp 11250 gives 0.75 ≤ 0.75, so phase 0 becomes
        // 1. The Length - 1 guard caps phase at 3.
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / initialEnemyHp <= NextPhaseRatio[phase])
        {
            
            
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000")+",被弾="+ScoreScore.GetBomberd()+",プレイヤー名"+ScoreScore.GetPlayerName());
            phase++;
        }

        //開幕フェーズ進行
        if (kaimakuPhase< NextPhaseRatio.Length-1)
        {
            kaimakuPhaseFlameCounter += 1;
            // The counter must exceed the entry, so the 100-frame entry advances on the 101st
            // counted frame and the counter restarts at 0.
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary>
    /// HP fractions for leaving phases 0, 1 and 2. Because of the guard in Update, the -999 slot is
    /// never read, and phase 3 comes only when hp reaches 0 or below.
    /// </summary>
    private float[] NextPhaseRatio = new float[] { 0.75F, 0.25F, 0.0F, -999F };
    private int[] nextKaimakuPhaseFlame = new int[] { 100, 200, 60 };


    //演出 攻撃切り替え
    private IEnumerator AddAttackPhase(int stopFlame)
    {
        enemyEnemy.mutekiJikan = 999; //無敵
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();
        // Deactivating and then reactivating the enemy GameObject stops coroutines run by its own
        // components, and Unity calls their OnDisable and OnEnable.
        enemy.SetActive(false);
        enemy.SetActive(true);

        //bulletを消す
        foreach (var b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // The fades run on this component, so the enemy toggle above does not stop them.
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }
        // Order: explosion, then stopFlame frames still invincible, then invincibility cleared,
        // then 20 more frames before the caller resumes attacking.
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

        // Unlike AddAttackPhase, this version leaves rotation running. After the pause it moves to
        // MoveTo over flameMoveTo frames and stays invincible through the move plus
        // stopFlameAfterInvincibleCancel frames.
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
        // Reads the Enemy component's current hp, so it reflects damage taken since setup.
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
