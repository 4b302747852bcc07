/*
 * Runs a three-phase boss fight for one serialized enemy object, using the same entrance, phase
 * counter and pauses as Game0012_1. Start sets the enemy's hp, waits for GameStart and plays the
 * entrance. It then runs Phase0, AddAttackPhase, Phase1, the broken-sprite swap, AddAttackPhase
 * and Phase2. In each phase, IEnemyShot.Shot returns a frame count that becomes both the duration
 * of the move to a point from Manager.RanadomHankei and the wait before the next pattern. Update
 * advances the shared phase counter from the hp ratio, and each phase loop ends once the counter
 * differs from workPhase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game0013 : MonoBehaviour,IGame
{
    [SerializeField]
    public GameObject enemy;
    /// <summary>
    /// Update's ratios are fractions of this value: phase 1 starts at 30000 × 0.85 = 25500 hp and
    /// phase 2 at 18000.
    /// </summary>
    private int initialEnemyHp = 30000;//開幕にスポーンし、無敵でこのhpまで下降し次のゲームへ
    /// <summary>
    /// Passed to every left and right rotation in all three phases.
    /// </summary>
    private int rotarionSpeed = 400;
    private string gamenName = "[ウェーブ管理]";

    private bool gameStart = false;//スタートの合図
    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private UI UIComponent;

    private GameObject Score;
    private Score ScoreScore;

    private Enemy enemyEnemy;
    private Spaceship enemySpaceShip;
    private int enemyNo;
    private GameObject jiki;
    private Vector2 moveToPosition;
    private IEnemyShot shot;//敵の攻撃方法

    private float hankei;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    int smoothStopWait=0;
    /// <summary>
    /// Thresholds for hp / initialEnemyHp: 85% or less gives phase 1, 60% gives phase 2, and 0
    /// gives phase 3.
    /// </summary>
    float[] NextPhaseRatio = { 85f / 100f, 60f / 100f, 0f / 100f, -999 };//最終要素は**絶対に使われない！** 
    int phase = 0;//フェーズ

    int[] nextKaimakuPhaseFlame = { 100, 200, 60 };//開幕の移動にかかるフレーム数で移動
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;



    int workPhase=0;//ゲーム中にphaseが進んでworkPhaseと違っていれば逐次処理を止める


    // Use this for initialization
    IEnumerator Start()
    {
        //マネージャーを取得
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        //メニューを取得
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        enemyNo = UIComponent.GetEmemySelected();

        //スコアを取得
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();

        //敵は自分で選ぶのではなく、Managerを通じてGameManagerがロード後に選ぶ
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);

        //スクリプトを取得
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        // Equal hp and maxHp make the ratio start at 1, so no phase change fires before the fight.
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;

        //ゲームの開始をブロック
        while (gameStart == false)
        {
            // Checks once per frame until GameStart sets the flag.
            yield return new WaitForEndOfFrame();
        }


        //移動範囲を設定
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f);

        //当たり判定を無くして点滅させてから
        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);

        //下から上に上昇する
        ma.OutputLog2(1, gamenName + "開幕処理開始");
        enemyEnemy.mutekiJikan = 999f;//無敵時間
        // Limits are lifted only while the boss is invincible during the entrance, and the
        // SetMoveLimit after the entrance restores them.
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);//動きを制限しない(必要)//無敵時間中の移動時にの範囲外に行くエラー表示対策
        // Entrance step 0: waits 100 frames while the enemy blinks in place.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) { break; }
            yield return new WaitForEndOfFrame();

        }
        int schedule = 0;
        int flame = nextKaimakuPhaseFlame[1];
        Vector3 pos = new Vector3(0.0f, 1.7f, 0.0f);
        // Moves to (0, 1.7) over 200 frames. The loop below waits the same 200 frames before
        // MoveStop.
        enemyEnemy.MoveFlame(schedule, pos, 1f, 1f, flame);
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) { break; }
            yield return new WaitForEndOfFrame();

        }
        enemyEnemy.MoveStop();
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) { break; }
            yield return new WaitForEndOfFrame();
        }

        //無敵解除
        ScoreScore.StartTimer();
        // The timer started on the line above excludes the 360-frame entrance. mutekiJikan holds
        // 999 until this line.
        enemyEnemy.mutekiJikan = 0f;//無敵解除
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f);//動きを制限
        ma.OutputLog2(1, gamenName + gameObject.name + "開始");




        //攻撃方法取得
        shot = enemy.GetComponent<IEnemyShot>();

        //phase0
        workPhase = 0;
        // Awaited, so AddAttackPhase starts only after Phase0 sees the phase change.
        yield return StartCoroutine(Phase0());




        //退避コルーチン
       yield return StartCoroutine(AddAttackPhase(240));



        //phase1開始
        workPhase = 1;
       // workPhase is set only after the pause. A phase that moved on during it makes Phase1's
       // opener end after its first wait.
       yield return StartCoroutine(Phase1());

        //HP半分

        enemyEnemy.ChangeBreakSpriteAndCollisopn();//壊れスプライト&コライダー変更

         //退避コルーチン
        yield return StartCoroutine(AddAttackPhase(240));

        //phase2
        workPhase = 2;
        // Phase2 ends when phase reaches 3 at 0 hp, and that ends Start.
        yield return StartCoroutine(Phase2());

    }//start

    /// <summary>
    /// Fires pattern 100 once as an opener, then repeats pattern 110 while phase equals workPhase.
    /// Each Shot receives schedule 0 and returns a frame count. MoveFlame uses that count as its
    /// duration and the wait uses the same count, so each move ends as the next pattern begins. The
    /// third argument is 999 rather than phase.
    /// </summary>
    IEnumerator Phase0()
    {
        int schedule = 999;//dummy ここ
        int dummy = 999;//dummy
        for (int i = 0; i<1; i++){//最初はガトリングがさらに早くなった
            schedule = 0;//ここ
            schedule = shot.Shot(schedule, 100, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            // The next point starts from the current position, at distance 1.5, within x -2..2 and
            // y 1.5..2.
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
            // The opener leaves at once on a phase change, so the main loop never starts in that
            // case.
            if (phase != workPhase) { yield break; }
        }
        // The loop checks phase only in its while condition, so a phase change cuts the wait short
        // and the loop exits without another Shot. Time advances only through the wait, so this
        // relies on Shot returning a positive frame count.
        do{//本番
             schedule = 0;
            schedule = shot.Shot(schedule, 110, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
        }while(phase == workPhase);
    }

    /// <summary>
    /// Same structure as Phase0, with pattern 200 as the opener and 210 in the loop.
    /// </summary>
    IEnumerator Phase1()
    {
        int schedule = 999;//dummy ここ
        int dummy = 999;//dummy
        for (int i = 0; i<1; i++){//最初はガトリングがさらに早くなった
            schedule = 0;//ここ
            schedule = shot.Shot(schedule, 200, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
            if (phase != workPhase) { yield break; }
        }
        do{
             schedule = 0;
            schedule = shot.Shot(schedule, 210, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
        }while(phase == workPhase);
    }

    /// <summary>
    /// Chains two patterns per step: the schedule returned by the first Shot goes into the second,
    /// and the second's result sets both the move duration and the wait. The opener uses 100 then
    /// 200, and the loop uses 110 then 210. The coroutine ends once Update moves phase to 3.
    /// </summary>
    IEnumerator Phase2()
    {
        int schedule = 999;//dummy ここ
        int dummy = 999;//dummy
        for (int i = 0; i<1; i++){//最初はガトリングがさらに早くなった
            schedule = 0;//ここ
            schedule = shot.Shot(schedule, 100, dummy, enemy, jiki);//スケジュール
            schedule = shot.Shot(schedule, 200, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
            if (phase != workPhase) { yield break; }
        }
        do{
             schedule = 0;
            schedule = shot.Shot(schedule, 110, dummy, enemy, jiki);//スケジュール
            schedule = shot.Shot(schedule, 210, dummy, enemy, jiki);//スケジュール
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.5f;
            maxY = 2f;
            Vector2 nextPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, nextPosition, 1f, 1f, schedule);//スケジュールに合わせて移動
            //移動
            if (nextPosition.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            //移動中に次のコルーチンを始めるとモヤモヤするから　phaseスケジュールを無視する
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, schedule));
        }while(phase == workPhase);
    }

    /// <summary>
    /// Runs every frame from the first one. Start assigns enemyEnemy before its first yield, and
    /// Unity runs that part before this object's first Update.
    /// </summary>
    void Update()
    {
        //フェーズの移行
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase])
        {
            // Logs with the pre-increment phase. phase < 3 keeps the ratio index within 0..2 and
            // allows only one step per frame.
            ma.OutputLog2(1, gamenName + "フェーズ進行 " + "Game" + UIComponent.GameNo+",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000")+",被弾=" + ScoreScore.GetBomberd()+",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        //退避時には無限HPにしてしまえば、フェーズは進まない！
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            // Each entrance step ends once its counter exceeds the entry, so step 0 lasts 101
            // frames. kaimakuPhase stops at 3.
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }

    }

    /// <summary>
    /// Holds the fight for ExplosionHalf plus stopFlame frames, clears mutekiJikan, then waits 20
    /// more frames. With 240 that is at least 260 frames before the next workPhase is set.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        //動けないように
        enemyEnemy.mutekiJikan = 999f;//無敵時間
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();

        //敵に表示も動きもない状態の時に攻撃してくる初めの球に当たらないための対策
        enemy.SetActive(false);//リソースを食うかもしれない
        // Deactivating the enemy stops coroutines on its components in Unity, and reactivating
        // restarts none of them.
        enemy.SetActive(true);

        //球を消して、爆発
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // Not awaited, so all fades run alongside the explosion. Each tagged bullet needs a
            // Bullet2 component, or the call throws.
            StartCoroutine(bullet.GetComponent<Bullet2>().FadeOut(60));//フェードはエフェクト
        }
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        //退避行動中
        yield return new WaitForFrame(stopFlame);

        //動けるように
        enemyEnemy.mutekiJikan = 0f;//無敵解除

        //追撃無敵
        yield return new WaitForFrame(20);


    }

    /// <summary>
    /// Like AddAttackPhase, but it moves the enemy during the pause and leaves rotation running.
    /// mutekiJikan clears flameMoveTo + stopFlameAfterInvincibleCancel frames after the move
    /// starts.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        //動けないように
        enemyEnemy.mutekiJikan = 999f;//無敵時間
        enemyEnemy.MoveStop();

        //敵に表示も動きもない状態の時に攻撃してくる初めの球に当たらないための対策
        enemy.SetActive(false);//リソースを食うかもしれない
        enemy.SetActive(true);

        //球を消して、爆発
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(bullet.GetComponent<Bullet2>().FadeOut(60));//フェードはエフェクト
        }
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());


        //退避行動中
        yield return new WaitForFrame(stopFlameAfterExplosion);
        enemyEnemy.MoveFlame(0, MoveTo, 1f, 1f, flameMoveTo);

        //動けるように
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
        enemyEnemy.mutekiJikan = 0f;//無敵解除

        //追撃無敵
        yield return new WaitForFrame(20);


    }



    /// <summary>
    /// Waits up to waitFlame frames, ending early on a phase change. Callers must re-check phase
    /// themselves, and a value of 0 or less returns without yielding.
    /// </summary>
    IEnumerator WaitUntilNextPhase(int nowPhase, int waitFlame)
    {
        for (int i = 0; i < waitFlame; i++)
        {
            if (phase != nowPhase) { break; }
            yield return new WaitForEndOfFrame();
        }
    }//phase0の待機から抜ける

    /// <summary>
    /// Releases Start's polling loop. Repeated calls change nothing.
    /// </summary>
    public void GameStart()//外部から起動してもらう
    {
        gameStart = true;
    }

    /// <summary>
    /// Reads live hp from the Enemy component that Start assigns.
    /// </summary>
    public int GetEnemyHp()
    {
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }

}
