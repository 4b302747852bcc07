/*
 * Runs a three-phase boss fight against one serialized enemy object as a chain of Unity
 * coroutines. Start finds the Manager, UI and Score components, sets the enemy's hp, waits until
 * GameStart is called and plays a timed entrance. It then runs Phase0, AddAttackPhase, Phase1, the
 * broken-sprite swap, AddAttackPhase again and Phase2, awaiting each in turn. Update turns the
 * enemy's remaining hp ratio into the shared phase counter. Each phase coroutine compares that
 * counter with workPhase after every wait, so it ends as soon as Update moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class Game0012_1 : MonoBehaviour,IGame
{
    [SerializeField]
    public GameObject enemy;
    /// <summary>
    /// The same value goes into both hp and maxHp in Start. Update's ratios are fractions of it, so
    /// phase 0 ends at 22000 × 0.8 = 17600 hp.
    /// </summary>
    private int initialEnemyHp = 22000;//開幕にスポーンし、無敵でこのhpまで下降し次のゲームへ
    private string gamenName = "[ウェーブ管理]";

    /// <summary>
    /// Only GameStart sets this. Start polls it every frame, so the fight stays before the entrance
    /// until another object calls GameStart.
    /// </summary>
    private bool gameStart = false;//スタートの合図
    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private UI UIComponent;
    private int menuSelected;//メニューで選択した番号

    private GameObject Score;
    private Score ScoreScore;

    /// <summary>
    /// Assigned in Start before its first yield. Update and GetEnemyHp can read it because Unity
    /// runs Start up to its first yield before this object's first Update.
    /// </summary>
    private Enemy enemyEnemy;
    private Spaceship enemySpaceShip;
    private GameObject jiki;
    private Vector2 moveToPosition;
    /// <summary>
    /// Fetched only after the entrance, so it is set before any phase coroutine can call Shot.
    /// </summary>
    private IEnemyShot shot;//敵の攻撃方法

    /// <summary>
    /// Update checks these thresholds against hp / initialEnemyHp: phase becomes 1 at 80% or less,
    /// 2 at 50% or less, and 3 at 0.
    /// </summary>
    float[] NextPhaseRatio = { 80f / 100f, 50f / 100f, 0f / 100f, -999 };//最終要素は**絶対に使われない！** 
    /// <summary>
    /// Only Update increments this, by at most one per frame, and it stops at 3. Every other member
    /// only reads it.
    /// </summary>
    int phase = 0;
    int[] nextKaimakuPhaseFlame = { 100, 200, 60 };//開幕の移動にかかるフレーム数で移動
    /// <summary>
    /// Update advances this independently of Start's loops. A step ends once its counter exceeds
    /// the entry, so step 0 lasts 101 Update calls.
    /// </summary>
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;


    /// <summary>
    /// Start sets this just before it starts each phase coroutine, after any AddAttackPhase pause.
    /// </summary>
    int workPhase=0;//ゲーム中にphaseが進んでworkPhaseと違っていれば逐次処理を止める


    int shotStartFlame = 0;

    /// <summary>
    /// Each phase loop rewrites these bounds before picking a target. phase0IdouSaki also reads
    /// hankei for its warning text.
    /// </summary>
    private float hankei;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    int smoothStopWait=0;
    /// <summary>
    /// Written inside phase0IdouSaki and again by each phase loop from its return value.
    /// </summary>
    Vector2 idouSaki;

    // Use this for initialization
    IEnumerator Start()
    {
        //マネージャーを取得
        manager = GameObject.Find("Manager");
        // GameObject.Find matches by name, so scenes must contain objects named Manager, UI and
        // Score. Otherwise Find returns null and GetComponent throws.
        ma = manager.GetComponent<Manager>();

        //メニューを取得
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        menuSelected = UI.GetComponent<UI>().menuSelected;

        //スコアを取得
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();


        jiki = GameManager.GetInstance().player;
        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);

        //スクリプトを取得
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        // Setting hp and maxHp to the same value makes Update's ratio start at 1, so no phase
        // change fires before the fight.
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;

        //ゲームの開始をブロック
        while (gameStart == false)
        {
            // Checks once per frame. Nothing below runs until GameStart sets the flag.
            yield return new WaitForEndOfFrame();
        }

        //移動範囲を設定
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);


        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);


        ma.OutputLog2(1, gamenName + "開幕処理開始");
        enemyEnemy.mutekiJikan = 999f;//無敵時間
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);//動きを制限しない(必要)//無敵時間
        // First entrance step: waits nextKaimakuPhaseFlame[0] = 100 frames while the enemy blinks
        // in place, leaving early only if phase is already past 1.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) { break; }
            yield return new WaitForEndOfFrame();

        }
        int schedule = 0;
        int flame = nextKaimakuPhaseFlame[1];
        Vector3 pos = new Vector3(0.0f, 1.7f, 0);
        // Moves to (0, 1.7) over nextKaimakuPhaseFlame[1] = 200 frames. The loop below waits the
        // same 200 frames, so MoveStop runs when the move should be over.
        enemyEnemy.MoveFlame(schedule, pos, 1f, 1f, flame);
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) { break; }
            yield return new WaitForEndOfFrame();

        }
        // Ends any movement left from MoveFlame before the 60-frame pause.
        enemyEnemy.MoveStop();
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) { break; }
            yield return new WaitForEndOfFrame();
        }


        // The timer starts only here, so the 360 entrance frames (100 + 200 + 60) are not counted.
        // mutekiJikan holds 999 for the whole entrance.
        ScoreScore.StartTimer();
        enemyEnemy.mutekiJikan = 0f;//無敵解除
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);//動きを制限
        ma.OutputLog2(1, gamenName + "無敵解除");




        //攻撃方法取得
        shot = enemy.GetComponent<IEnemyShot>();


        shotStartFlame = 0;//phase0のみ。phase1以降は０固定
        //phase0
        workPhase = 0;
        // Each phase coroutine is awaited, so the next step runs only after the coroutine leaves
        // its loop because Update changed phase.
        yield return StartCoroutine(Phase0());




        //退避コルーチン
        yield return StartCoroutine(AddAttackPhase(240));

        //phase1開始
        workPhase = 1;
        // If phase passes 1 during the pause, Phase1 still sets up its rotation, then finds phase
        // != workPhase after its first wait and ends at once.
        yield return StartCoroutine(Phase1());

        //HP半分

        enemyEnemy.ChangeBreakSpriteAndCollisopn();//壊れスプライト&コライダー変更

         //退避コルーチン
       yield return StartCoroutine(AddAttackPhase(240));

        //phase2
        workPhase = 2;
       // Phase2 ends when Update moves phase to 3 at 0 hp, and that also ends Start.
       yield  return StartCoroutine(Phase2());

    }//start

    /// <summary>
    /// Repeats one attack cycle for as long as phase equals workPhase. A full cycle takes 50 + 2×70
    /// + 40 + 60 + 5×70 = 640 frames. A phase check follows every wait, so the cycle stops within a
    /// frame of Update advancing the phase.
    /// </summary>
    IEnumerator Phase0()
    {
        while (true)
        {

            //phase0
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.7f;
            maxY = 1.7f;
            // The target keeps the current y and shifts x by 1.5 to one side, inside [-2, 2]. The
            // y bounds only feed phase0IdouSaki's input check.
            idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);

            // When x is unchanged, for example because no target fitted, the else branch picks the
            // right-hand rotation.
            if (idouSaki.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(100);//よく途中でそれちゃう
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(100);
            }

            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; }


            //移動
            enemyEnemy.MoveFlame(0, idouSaki, 1f,  1f,200);

            //攻撃
            for (int i = 0; i < 2; i++)
            {
                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));
                if (phase != workPhase) { yield break; }


                //攻撃
                shot.Shot(shotStartFlame, 200, phase, enemy, jiki);
            }


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 40));
            if (phase != workPhase) { yield break; }



            //停止
            smoothStopWait = 20;
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);//よく途中でそれちゃう


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; }



            //攻撃
            for (int i = 0; i < 5; i++)
            {

                //攻撃
                shot.Shot(shotStartFlame, 210, phase, enemy, jiki);


                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));
                if (phase != workPhase) { yield break; }
            }//for

        }


    }


    /// <summary>
    /// Chooses a side with Random.Range(0, 2), which gives 0 or 1, tries the distance on that side
    /// and falls back to the other side. The y value is copied from idouMoto. Example with bounds
    /// -2..2 and distance 1.5: from x = 1.0, left gives -0.5 and right gives 2.5, which is
    /// rejected, so both branches end at -0.5. From x = 0.2, both -1.3 and 1.7 fit and the random
    /// value decides. If neither fits, the start point is returned with a warning. Throws when a
    /// max bound is below its min.
    /// </summary>
    private Vector2 phase0IdouSaki(Vector2 idouMoto, float idouKyori, float minX, float maxX, float minY, float maxY)
    {
        if (maxX < minX) { throw new Exception("[Managerr.RanadomHankei()] 入力値不正！ minXよりmaxXが小さいです  minX = " + minX.ToString("##0.000") + " maxX = " + maxX.ToString("##0.000")); }
        if (maxY < minY) { throw new Exception("[Managerr.RanadomHankei()] 入力値不正！ minYよりmaxYが小さいです  minY = " + minY.ToString("##0.000") + " maxY = " + maxY.ToString("##0.000")); }



        //中心から、引数の値分、左右どちらかに引数のない、minXとmaxXの間のうちいずれかに移動する
        idouSaki = idouMoto;
        int zeroOrOne = UnityEngine.Random.Range(0, 2);
        if (zeroOrOne == 0)
        {
            idouSaki.x = idouMoto.x - idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX) { return idouSaki; }
            idouSaki.x = idouMoto.x + idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX) { return idouSaki; }
            Debug.LogWarning("コンソールのみに出力[phase0IdouSaki]にて移動先を出せなかった。今回は取りあえず動かない。zeroOrOne = " + zeroOrOne.ToString("0")
                + "  移動元.x = " + idouMoto.x.ToString("##0.000") + " 移動元.y = " + idouKyori.ToString("##0.000") + " 距離 = " + hankei.ToString("##0.000")
                + " 移動制限minX = " + minX.ToString("##0.000") + " 異動制限maxX" + maxX.ToString("##0.000")
                + " 異動制限 minY" + minY.ToString("##0.000") + " 異動制限maxY = " + maxY.ToString("##0.000"));
            return idouMoto;
        }
        if (zeroOrOne == 1)
        {
            idouSaki.x = idouMoto.x + idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX) { return idouSaki; }
            idouSaki.x = idouMoto.x - idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX) { return idouSaki; }
            Debug.LogWarning("コンソールのみに出力[phase0IdouSaki]にて移動先を出せなかった。今回は取りあえず動かない。zeroOrOne = " + zeroOrOne.ToString("0")
                + "  移動元.x = " + idouMoto.x.ToString("##0.000") + " 移動元.y = " + idouKyori.ToString("##0.000") + " 距離 = " + hankei.ToString("##0.000")
                + " 移動制限minX = " + minX.ToString("##0.000") + " 異動制限maxX" + maxX.ToString("##0.000")
                + " 異動制限 minY" + minY.ToString("##0.000") + " 異動制限maxY = " + maxY.ToString("##0.000"));
            return idouMoto;
        }
        return idouMoto;

    }//移動先を求める

    /// <summary>
    /// Same cycle shape as Phase0, with a shorter 1.1 step inside [-2.3, 2.3] and denser fire. A
    /// full cycle takes 50 + 20 + 14×10 + 20 + 60 + 23×15 = 635 frames.
    /// </summary>
    IEnumerator Phase1()
    {
        while (true)
        {

            hankei = 1.1f;
            minX = -2.3f;
            maxX = 2.3f;
            minY = 1.7f;
            maxY = 1.7f;
            idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);

            if (idouSaki.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(100);//途中で止まるのはよく起きることだから無視
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(100);//途中で止まるのはよく起きることだから無視
            }

            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; }


            //移動
            enemyEnemy.MoveFlame(0, idouSaki, 1f,  1f,200);


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (phase != workPhase) { yield break; }

            //攻撃
            for (int i = 0; i < 14; i++)
            {
                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));
                if (phase != workPhase) { yield break; }


                //攻撃
                shot.Shot(shotStartFlame, 200, phase, enemy, jiki);


            }


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (phase != workPhase) { yield break; }




            //停止
            smoothStopWait = 20;
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);//よく途中でそれちゃう


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; }


            //攻撃
            for (int i = 0; i < 23; i++)
            {

                //攻撃
                shot.Shot(shotStartFlame, 210, phase, enemy, jiki);


                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 15));
                if (phase != workPhase) { yield break; }
            }//for


        }
    }

    /// <summary>
    /// Same cycle again, with a 1.0 step and a slower rotation value of 50. Thirty shots 6 frames
    /// apart start on the same frame as the move, then seventy shots follow 5 frames apart. A full
    /// cycle takes 50 + 180 + 60 + 350 = 640 frames. It ends when phase reaches 3.
    /// </summary>
    IEnumerator Phase2()
    {
        while (true)
        {

            hankei = 1f;
            minX = -2f;
            maxX = 2f;
            minY = 1.7f;
            maxY = 1.7f;
            idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);

            if (idouSaki.x < enemy.transform.position.x)
            {
                //左回転
                enemyEnemy.StartLeftRotation(50);
            }
            else
            {
                //右回転
                enemyEnemy.StartRightRotation(50);
            }

            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; }


            //移動
            enemyEnemy.MoveFlame(0, idouSaki, 1f,  1f,200 );





            //攻撃
            for (int i = 0; i < 30; i++)
            {

                //攻撃
                shot.Shot(shotStartFlame, 200, phase, enemy, jiki);



                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 6));
                if (phase != workPhase) { yield break; }
            }//for


            //停止
            smoothStopWait = 20;
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);//よく途中でそれちゃう


            //待ち
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; }


            //攻撃
            for (int i = 0; i < 70; i++)
            {

                //攻撃
                shot.Shot(shotStartFlame, 210, phase, enemy, jiki);



                //待ち
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 5));
                if (phase != workPhase) { yield break; }
            }//for


        }




    }

    void Update()
    {
        //フェーズの移行
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase])
        {
            // The log is built before the increment, so it prints the old and new phase. phase < 3
            // keeps NextPhaseRatio[phase] inside 0..2. Only one step happens per frame, so a drop
            // from 100% to 40% gives 0→1 on one frame and 1→2 on the next.
            ma.OutputLog2(1, gamenName + "フェーズ進行 " + "Game" + UIComponent.GameNo+",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000")+",被弾=" + ScoreScore.GetBomberd()+",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        //退避時には無限HPにしてしまえば、フェーズは進まない！
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            // The bound reuses NextPhaseRatio.Length - 1 = 3, which equals nextKaimakuPhaseFlame's
            // length, so the index stays 0..2. It reaches 3 and stops after 101 + 201 + 61 frames.
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }

    }

    /// <summary>
    /// Pauses the fight between phases for ExplosionHalf plus stopFlame frames. It then clears
    /// mutekiJikan and waits 20 more frames, so with 240 at least 260 frames pass before Start sets
    /// the next workPhase.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        //動けないように
        enemyEnemy.mutekiJikan = 999f;//無敵時間
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();

        //敵に表示も動きもない状態の時に攻撃してくる初めの球に当たらないための対策
        enemy.SetActive(false);//リソースを食うかもしれない
        // In Unity, deactivating a GameObject stops coroutines on its components, so this toggle
        // also ends any coroutine-driven movement or blink running on the enemy.
        enemy.SetActive(true);

        //球を消して、爆発
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // Not awaited, so all bullets fade in parallel while the explosion plays. Every tagged
            // bullet needs a Bullet2 component, or GetComponent returns null and the call throws.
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
    /// Like AddAttackPhase, but it moves the enemy during the pause and leaves its rotation
    /// running. Example with 60, (0, 1.7), 120, 30: the move starts 60 frames after the explosion,
    /// and mutekiJikan is cleared 150 frames after the move starts.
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
        // The move starts after the first wait. The second wait is the move plus
        // stopFlameAfterInvincibleCancel, so invincibility lasts past the move's end.
        enemyEnemy.MoveFlame(0, MoveTo, 1f,  1f,flameMoveTo);

        //動けるように
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
        enemyEnemy.mutekiJikan = 0f;//無敵解除

        //追撃無敵
        yield return new WaitForFrame(20);


    }



    /// <summary>
    /// Yields once per frame for up to waitFlame frames and ends early when phase differs from
    /// nowPhase. It does not report which case happened, so every caller re-checks phase. A
    /// waitFlame of 0 or less returns without yielding.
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
    /// Releases Start's polling loop. Calling it again changes nothing.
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
