/*
 * Runs a second boss fight with 35000 hp in the same shape: Start finds the Manager, UI and Score
 * objects, waits for GameStart, plays a 360-frame entrance, then loops three attack patterns
 * chosen by phase. Update raises phase from the hp ratio, and each loop breaks as soon as phase
 * passes its limit. These patterns aim the enemy at the player and fire from named shot-point
 * objects as well as from the enemy, moving to random or fixed spots for as many frames as the
 * shots take. AddAttackPhase fades bullets and plays the half explosion between patterns.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ユニティちゃんシューター
/// </summary>
public class Game001_2 : MonoBehaviour, IGame
{
    [SerializeField]
    GameObject enemy; // プレハブを入れておく

    /// <summary>
    /// With NextPhaseRatio, phase steps come at hp 28000, 17500 and 0.
    /// </summary>
    private int initialEnemyHp = 35000;

    // マネージャー
    private bool gameStart = false;//マネージャー制御で敵が動作を開始するまでここで待機する
    GameObject manager;
    Manager ma;
    GameObject UI;
    UI UIComponent;

    GameObject Score;
    Score ScoreScore;

    // ----共通----
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;
    Enemy1Shot1 enemyEnemy1Shot1;
    EnemyShotPractice EnemyShotPractice;
    GameObject jiki;

    int level;

    Vector2 moveToPosition;// 地まで移動する座標が確定したらこちらに記録して、少し遅れて地まで移動する。
    int attackPhase; //攻撃フェーズ。攻撃のフェーズという意味
    GameObject err;
    IEnemyShot shot;
    /// <summary>
    /// Fight stage from 0 to 3, raised only by Update; each pattern loop runs while phase is at
    /// most its own number.
    /// </summary>
    int phase;

    string gamenName = "[ウェーブ管理]";

    // フェーズ移行表。敵HPの割合がこの値以下になると次のフェーズへ進む。
    //1 0.8 (80%)
    //2 0.5 (50%)
    //3 0 
    //4 -999 最終フェーズから先へは進まない
    float[] NextPhaseRatio = new float[] { 0.8f, 0.5f, 0, -999f };
    /// <summary>
    /// Entrance frame counts, 100 + 200 + 60 = 360; Update also steps kaimakuPhase through them.
    /// </summary>
    int[] nextKaimakuPhaseFlame = new int[] { 100, 200, 60 };
    int kaimakuPhase; //nextKaimakuPhaseFlameの添え字
    int kaimakuPhaseFlameCounter;

    /// <summary>
    /// The body up to the first yield runs before the first Update, so enemyEnemy and its hp are
    /// set when Update reads them.
    /// </summary>
    IEnumerator Start()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();

        // 取得先を親スクリプトに変更
        jiki = GameManager.GetInstance().player;


        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);

        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        enemyEnemy1Shot1 = enemy.GetComponent<Enemy1Shot1>();
        EnemyShotPractice = enemy.GetComponent<EnemyShotPractice>();
        enemyEnemy.hp = this.initialEnemyHp;
        enemyEnemy.maxHp = this.initialEnemyHp;

        // マネージャーの指示があるまで待機
        while (gameStart == false)
        {
            //指示が無いうちは、「フレームの終わりまで処理を中断する」を無限に繰りかえす
            yield return new WaitForEndOfFrame();
        }

        //戦闘パート開始
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);

        attackPhase = 1;
        int flame = 0;


        // This entrance uses StartSuddenBlink(2) and turns the enemy to 180 before the frame
        // counting begins.
        enemyEnemy.StartSuddenBlink(2);
        enemyEnemy.ChangeEnemyRotation(180f);


        ma.OutputLog2(1, gamenName + "開幕処理開始");
        {
            int wait = 0;
            // Held at 999 through the entrance with the move limits widened to ±999; both return
            // to 0 and ±3 once the 360 frames end.
            enemyEnemy.mutekiJikan = 999;
            enemyEnemy.SetMoveLimit(-999, 999, -999, 999);

            for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
            {
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            flame = 0;
            wait = nextKaimakuPhaseFlame[1];
            // Move to (0, 1.7) runs for the same 200 frames the loop below waits, and MoveStop
            // then halts it.
            enemyEnemy.MoveFlame(0, new Vector3(0f, 1.7f, 0f), 1f, 1f, wait);
            for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            enemyEnemy.MoveStop();

            for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        }

        // Score timer starts only after the entrance, so those frames are not counted.
        ScoreScore.StartTimer();
        enemyEnemy.mutekiJikan = 0f;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        flame = 0;
        // Passed to every StartAutoAimToPlayer call in the patterns below.
        var autoAimOfFramePerLap = 240;
        ma.OutputLog2(1, gamenName + this.name + "開始");

        // Fetched once and reused by every pattern; shotA and shotB are the pattern indices passed
        // to Shot.
        shot = enemy.GetComponent<IEnemyShot>();
        var shotA = 0;
        var shotB = 1;
        do
        {
            flame = 0;
            int wait = 20; //攻撃後小休止

            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            // ランダム化の最大最小表を作る
            float kakudai = 0.5f;
            float minXP = -0.5f;
            float maxXP = 0.5f;
            float minYP = 1.5f;
            float maxYP = 1.8f;

            // Target is picked near the current spot, x offset -0.5..0.5 and y 1.5..1.8 with
            // kakudai 0.5. MoveFlame spreads the move over flame frames, so the move lasts as long
            // as the shot's pattern.
            moveToPosition = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            enemyEnemy.MoveFlame(0, moveToPosition, 1f, 1f, flame);
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);


            // Waits the shot's frames and then wait = 20, each loop breaking once phase passes 0;
            // the check after them skips the second shot.
            for (int i = 0; i < flame; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            for (int i = 0; i < wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 0)
            {
                break;
            }

            flame = 0;
            // The lap's second shot fires from the enemy with no move and a longer 100-frame rest.
            wait = 100; //攻撃後小休止
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            for (int i = 0; i < flame; i++)
            {
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            for (int i = 0; i < wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 0);


        // Runs the explosion, 240 frames and 20 more before the next pattern.
        yield return StartCoroutine(AddAttackPhase(240));

        // GameObject.Find returns null if no active object has the name; these points are passed
        // to Shot as the firing origin in place of enemy.
        var shotPoint01 = GameObject.Find("shotPoint01");
        var shotPoint02 = GameObject.Find("shotPoint02");

        do
        {
            flame = 0;
            int wait = 20; //攻撃後小休止

            // The first point's return is fed to the second call as its flame, and only the second
            // result sets the wait.
            flame = shot.Shot(flame, shotA, phase, shotPoint01, jiki);
            flame = shot.Shot(flame, shotA, phase, shotPoint02, jiki);


            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            float kakudai = 0.5f;
            float minXP = -0.5f;
            float maxXP = 1.5f;
            float minYP = 1.7f;
            float maxYP = 2f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            enemyEnemy.MoveFlame(0, moveToPosition, 1f, 1f, flame);

            // Shot frames and the rest are waited in a single loop of flame + wait frames.
            for (int i = 0; i < flame + wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1)
            {
                break;
            }
            flame = 0;
            // This call's result is not kept, so both calls get flame 0 and only shotPoint02's
            // return is used.
            shot.Shot(flame, shotA, phase, shotPoint01, jiki);
            flame = shot.Shot(flame, shotA, phase, shotPoint02, jiki);
            kakudai = 0.3f;
            minXP = -0.5f;
            maxXP = 1.5f;
            minYP = 1.7f;
            maxYP = 2f;

            moveToPosition = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            enemyEnemy.MoveFlame(0, moveToPosition, 1f, 1f, flame);
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 1)
            {
                break;
            }
            flame = 0;
            wait = 100; //攻撃後小休止
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);


            for (int i = 0; i < flame + wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 1);




        // Looked up before ChangeBreakSpriteAndCollisopn and AddAttackPhase run.
        var shotPoint11 = GameObject.Find("shotPoint11");
        var shotPoint12 = GameObject.Find("shotPoint12");
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        yield return StartCoroutine(AddAttackPhase(240));


        do
        {
            flame = 0;
            // A lap visits three fixed spots in order, (2, 0.4), (-2, 0.4) and (0, 1.7). Each is
            // reached over the shot-point frames and followed by a 100-frame rest, with a shotB
            // burst from the enemy and a 70-frame rest after each.
            int wait = 100;
            // Pattern index 0 is the same value as shotA.
            flame = shot.Shot(flame, 0, phase, shotPoint11, jiki);
            flame = shot.Shot(flame, 0, phase, shotPoint12, jiki);


            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);


            enemyEnemy.MoveFlame(0, new Vector2(2f, 0.4f), 1f, 1f, flame);
            for (int i = 0; i < flame + wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2)
            {
                break;
            }
            flame = 0;
            wait = 70; //攻撃後小休止
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);

            for (int i = 0; i < flame + wait; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2)
            {
                break;
            }
            flame = 0;
            wait = 100;
            flame = shot.Shot(flame, 0, phase, shotPoint11, jiki);
            flame = shot.Shot(flame, 0, phase, shotPoint12, jiki);
            // This block fires four times; the third call's return is dropped, so it and the
            // fourth both receive the second call's result as flame.
            shot.Shot(flame, 0, phase, shotPoint11, jiki);
            flame = shot.Shot(flame, 0, phase, shotPoint12, jiki);



            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);


            enemyEnemy.MoveFlame(0, new Vector2(-2f, 0.4f), 1f, 1f, flame);
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2)
            {
                break;
            }
            flame = 0;
            wait = 70; //攻撃後小休止
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2)
            {
                break;
            }
            flame = 0;
            wait = 100;
            flame = shot.Shot(flame, 0, phase, shotPoint11, jiki);
            flame = shot.Shot(flame, 0, phase, shotPoint12, jiki);

            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);


            enemyEnemy.MoveFlame(0, new Vector2(0f, 1.7f), 1f, 1f, flame);
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            if (phase > 2)
            {
                break;
            }
            flame = 0;
            wait = 70; //攻撃後小休止
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 2)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 2);
    }

    /// <summary>
    /// Runs every frame. Example with 35000 hp: 28000 gives 0.8 ≤ 0.8, phase 0 to 1; 17500 gives 1
    /// to 2; 0 or below gives 2 to 3. At most one step happens per frame, and phase &lt; 3 keeps
    /// the -999 entry from being read.
    /// </summary>
    private void Update()
    {
        // フェーズ進行チェック
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / initialEnemyHp <= NextPhaseRatio[phase])
        {
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        // A step advances once the counter exceeds the entry, after 101, 201 and 61 frames, and
        // stops at kaimakuPhase 3.
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary>
    /// Turning the enemy off and on stops coroutines running on its own components, while the
    /// bullet fades start on this object and keep running. Length: ExplosionHalf, then stopFlame,
    /// then 20 frames with mutekiJikan at 0.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        // 移動を止める
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();

        enemy.SetActive(false);
        enemy.SetActive(true);
        // FindGameObjectsWithTag returns only active objects; each must carry Bullet2, or
        // GetComponent returns null and the FadeOut call throws.
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }

        //敵1を爆発
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        //画面中央で止まるための猶予
        yield return new WaitForFrame(stopFlame);

        enemyEnemy.mutekiJikan = 0f;
        yield return new WaitForFrame(20);
    }


    /// <summary>
    /// Unlike AddAttackPhase, rotation is left running. With 100, a 90-frame move and 40, the order
    /// is the explosion, 100 frames, then 130 frames covering the move, then mutekiJikan clears and
    /// 20 more frames pass.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // 移動を止める
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();

        enemy.SetActive(false);
        enemy.SetActive(true);
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }

        //敵1を爆発
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        //画面中央で止まるための猶予
        yield return new WaitForFrame(stopFlameAfterExplosion);

        //この秒数かけて実際に中央へまで行く
        enemyEnemy.MoveFlame(0, MoveTo, 1f, 1f, flameMoveTo);

        //移動後に解除するまでの猶予
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);

        enemyEnemy.mutekiJikan = 0f;
        yield return new WaitForFrame(20);
    }




    /// <summary>
    /// マネージャーからゲームスタート指示を受け取ることで、敵が動作を開始する
    /// </summary>
    public void GameStart()
    {
        // Start polls this flag once per frame, so the fight begins at the first frame end after
        // this call.
        this.gameStart = true;
    }

    public int GetEnemyHp()
    {
        // Live hp from the Enemy component set in Start, the same value Update divides by
        // initialEnemyHp.
        return this.enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        // Fixed 35000, the divisor of Update's phase ratio.
        return this.initialEnemyHp;
    }
}
