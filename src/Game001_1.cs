/*
 * Runs one boss fight as a coroutine: Start finds the scene's Manager, UI and Score objects, sets
 * the enemy's hp to 20000, then idles until GameStart flips gameStart. After a scripted 360-frame
 * entrance it runs three attack patterns, each a do-while that fires through IEnemyShot and counts
 * frames with WaitForEndOfFrame. Update raises phase whenever the hp ratio falls to the next
 * NextPhaseRatio entry, and the pattern loops read phase to break out early. Between patterns
 * AddAttackPhase fades the enemy bullets and plays the half explosion before the next loop starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユニティちゃんシューター
/// </summary>
public class Game001_1 : MonoBehaviour, IGame
{
    /// <summary>
    /// Start and the pattern loops call its Enemy and IEnemyShot components, so this object needs
    /// both.
    /// </summary>
    [SerializeField]
    public GameObject enemy; // プレハブを入れておく

    /// <summary>
    /// Serves both as the starting hp and as the divisor of Update's phase ratio; GetInitialEnemyHp
    /// returns it unchanged.
    /// </summary>
    private int initialEnemyHp = 20000; 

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
    /// <summary>
    /// Player object taken from GameManager, passed to every Shot call as the target.
    /// </summary>
    GameObject jiki;

    Vector2 moveToPosition;// 地まで移動する座標が確定したらこちらに記録して、少し遅れて地まで移動する。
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
    /// Frame counts for the three entrance steps: a 100-frame hold, a 200-frame move and a 60-frame
    /// hold, 360 frames in all. Update also steps kaimakuPhase through these same counts on its own
    /// counter.
    /// </summary>
    int[] nextKaimakuPhaseFlame = new int[] { 100, 200, 60 };
    int kaimakuPhase; //nextKaimakuPhaseFlameの添え字
    /// <summary>
    /// Frames counted by Update since kaimakuPhase last advanced; reset to 0 on each advance.
    /// </summary>
    int kaimakuPhaseFlameCounter;

    /// <summary>
    /// Unity runs this body up to its first yield before the first Update, so enemyEnemy is set by
    /// the time Update divides its hp. Each WaitForEndOfFrame yield pauses one frame, so every for
    /// loop below counts frames.
    /// </summary>
    IEnumerator Start()
    {
        // GameObject.Find returns null when no active object has the name, and the GetComponent
        // call on the next line would then throw.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();

        // 取得先を親スクリプトに変更
        jiki = GameManager.GetInstance().player;


        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);

        // Hp is written before the start wait, so Update's ratio stays at 1 and phase at 0 until
        // damage arrives.
        enemyEnemy = enemy.GetComponent<Enemy>();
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

        // Reused as the frame count that each Shot call returns.
        int flame = 0;

        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);

        ma.OutputLog2(1, gamenName + "開幕処理開始");
        {
            int wait = 0;
            // Held at 999 for the entrance, with the move limits widened to ±999 from the ±3 just
            // set; both go back to 0 and ±3 once the 360 frames end.
            enemyEnemy.mutekiJikan = 999;
            enemyEnemy.SetMoveLimit(-999, 999, -999, 999);

            // Breaks early only if phase has passed 1, which needs the hp ratio at 0.5 or lower
            // during the entrance.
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
            // Move to (0, 1.7) lasts wait = 200 frames, and the loop below waits the same 200
            // frames before MoveStop halts it.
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

        // Timer starts only after the entrance, so its 360 frames are not part of the recorded
        // time.
        ScoreScore.StartTimer();
        enemyEnemy.mutekiJikan = 0f;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        ma.OutputLog2(1, gamenName + "無敵解除");




        // ----ここから----

        flame = 0;
        // Fetched once here and reused by every pattern; shotA and shotB are the two pattern
        // indices passed to Shot.
        shot = enemy.GetComponent<IEnemyShot>();
        var shotA = 0;
        var shotB = 1;
        // Phase 0 lap: shotA with a 720 right spin, a 20-frame rest that eases the spin out, then
        // shotB with a left spin, repeating while phase is 0.
        do
        {
            flame = 0;
            int wait = 20; //攻撃後小休止
                           //片方を撃ったあと反対を撃つ
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            enemyEnemy.StartRightRotation(720);


            // Waits the frame count Shot returned, breaking as soon as phase rises past 0.
            for (int i = 0; i < flame; i++)
            {
                // 攻撃、移動中にフェーズが上がったら、以後実行しないことで処理時間を減らす
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            // 回転をスムーズに終了させる準備
            enemyEnemy.StartStopRotationSmooth(wait);
            // The 20-frame rest also gives StartStopRotationSmooth its time to ease the spin to a
            // stop.
            for (int i = 0; i < wait; i++)
            {
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            // Checked between the two shots, so a phase rise skips the left-hand shot and leads
            // straight to AddAttackPhase.
            if (phase > 0)
            {
                break;
            }


            flame = 0;
            wait = 20; //攻撃後小休止
            // 左を撃つ
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            enemyEnemy.StartLeftRotation(720);


            for (int i = 0; i < flame; i++)
            {
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            enemyEnemy.StartStopRotationSmooth(wait);
            for (int i = 0; i < wait; i++)
            {
                if (phase > 0)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 0);


        // Reached once phase is 1 or more; this pause runs the explosion plus 240 and 20 frames
        // before the next pattern.
        yield return StartCoroutine(AddAttackPhase(240));


        do
        {
            flame = 0;
            int wait = 20; //攻撃後小休止

            // Move length is fixed at 261 frames, separate from the frame count from Shot that the
            // wait loops use.
            int moveFlame = 261;
            //出来るだけ幅をだす
            //ランダムで画面内好きな場所へいく。
            float kakudai = 1.5f;
            float minXP = -2f;
            float maxXP = 2f;
            float minYP = 1f;
            float maxYP = 1.3f;

            // RanadomHankei picks the target from the enemy's current spot with these bounds; the
            // same values are set again before the lap's second move.
            Vector2 positionRandom = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            // flame is 0 here, so Mathf.FloorToInt(0 / 3) passes 0 as the first argument.
            enemyEnemy.MoveFlame(Mathf.FloorToInt(flame / 3), positionRandom, 1f, 1f, moveFlame);

            // Direction picks the pattern: with the enemy at x 0.5 and a target at x -1, shotB
            // fires with a left spin; equal x falls to the else branch, shotA with a right spin.
            if (positionRandom.x < enemy.transform.position.x)
            {
                flame = shot.Shot(flame, shotB, phase, enemy, jiki);
                enemyEnemy.StartLeftRotation(720);
            }
            else
            {
                flame = shot.Shot(flame, shotA, phase, enemy, jiki);
                enemyEnemy.StartRightRotation(720);
            }


            for (int i = 0; i < flame; i++)
            {
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            // Checked after the shot wait as well as after the rest, so a phase rise never starts
            // another move or shot.
            if (phase > 1)
            {
                break;
            }
            enemyEnemy.StartStopRotationSmooth(wait);
            for (int i = 0; i < wait; i++)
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
            wait = 20; //攻撃後小休止

            kakudai = 1.5f;
            minXP = -2f;
            maxXP = 2f;
            minYP = 1f;
            maxYP = 1.3f;

            positionRandom = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            enemyEnemy.MoveFlame(Mathf.FloorToInt(flame / 3), positionRandom, 1f, 1f, moveFlame);

            if (positionRandom.x < enemy.transform.position.x)
            {
                flame = shot.Shot(flame, shotB, phase, enemy, jiki);
                enemyEnemy.StartLeftRotation(720);
            }
            else
            {
                flame = shot.Shot(flame, shotA, phase, enemy, jiki);
                enemyEnemy.StartRightRotation(720);
            }


            for (int i = 0; i < flame; i++)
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
            enemyEnemy.StartStopRotationSmooth(wait);
            for (int i = 0; i < wait; i++)
            {
                if (phase > 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 1);


        // 白くなってパターン

        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        // ChangeBreakSpriteAndCollisopn runs before this pause, so its change is in place through
        // the explosion and the whole last pattern.
        yield return StartCoroutine(AddAttackPhase(240));

        // Final pattern; the loop exits once phase reaches 3, which Update sets when hp is 0 or
        // below, and Start then ends.
        do
        {
            flame = 0;
            int wait = 20; //攻撃後小休止

            int moveFlame = 261;
            //出来るだけ幅をだす
            //ランダムで画面内好きな場所へいく。
            float kakudai = 1.5f;
            float minXP = -2f;
            float maxXP = 2f;
            float minYP = 1f;
            float maxYP = 1.3f;

            Vector2 positionRandom = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            // Divisor is 4 here, but flame is still 0, so the first argument is again 0.
            enemyEnemy.MoveFlame(Mathf.FloorToInt(flame / 4), positionRandom, 1f, 1f, moveFlame);

            if (positionRandom.x < enemy.transform.position.x)
            {
                flame = shot.Shot(flame, shotB, phase, enemy, jiki);
                enemyEnemy.StartLeftRotation(720);
            }
            else
            {
                flame = shot.Shot(flame, shotA, phase, enemy, jiki);
                enemyEnemy.StartRightRotation(720);
            }


            for (int i = 0; i < flame; i++)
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
            enemyEnemy.StartStopRotationSmooth(wait);
            for (int i = 0; i < wait; i++)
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
            wait = 20; //攻撃後小休止


            kakudai = 1.5f;
            minXP = -2f;
            maxXP = 2f;
            // The lap's second move aims for a higher band, y 1.7 to 2, than the first move's 1 to
            // 1.3.
            minYP = 1.7f;
            maxYP = 2f;

            positionRandom = ma.RanadomHankei(enemy.transform.position, kakudai, minXP, maxXP, minYP, maxYP);
            enemyEnemy.MoveFlame(Mathf.FloorToInt(flame / 4), positionRandom, 1f, 1f, moveFlame);

            if (positionRandom.x < enemy.transform.position.x)
            {
                flame = shot.Shot(flame, shotB, phase, enemy, jiki);
                enemyEnemy.StartLeftRotation(720);
            }
            else
            {
                flame = shot.Shot(flame, shotA, phase, enemy, jiki);
                enemyEnemy.StartRightRotation(720);
            }


            for (int i = 0; i < flame; i++)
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
            enemyEnemy.StartStopRotationSmooth(wait);
            for (int i = 0; i < wait; i++)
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
    /// Runs every frame, before GameStart as well. Example: hp 16000 of 20000 gives 0.8 ≤ 0.8,
    /// phase 0 to 1; 10000 gives 0.5, 1 to 2; 0 gives 2 to 3. phase &lt; 3 keeps the -999 entry
    /// from ever being read, and at most one step happens per frame, so a drop from full hp to 0
    /// takes three frames to reach phase 3.
    /// </summary>
    private void Update()
    {
        // フェーズ進行チェック
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / initialEnemyHp <= NextPhaseRatio[phase])
        {
            // Logged before phase++, so the message shows the old and new phase with the Score
            // getters' values.
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        // The limit 3 also equals nextKaimakuPhaseFlame's length, so the index stays in 0..2. A
        // step advances when the counter exceeds the entry, after 101, 201 and 61 frames.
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
    /// Pause between patterns. Turning the enemy off and on stops coroutines running on its own
    /// components, while the bullet fades start on this object and keep going. Length: the
    /// ExplosionHalf coroutine, then stopFlame frames, then 20 more with mutekiJikan back at 0.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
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

        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        yield return new WaitForFrame(stopFlame);

        enemyEnemy.mutekiJikan = 0f;
        yield return new WaitForFrame(20);
    }


    /// <summary>
    /// This is like AddAttackPhase with a move added. After the explosion, invulnerability covers
    /// stopFlameAfterExplosion, then the move plus stopFlameAfterInvincibleCancel. For example, 60,
    /// a 120-frame move and 30 give 60 + 150 frames.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // Same order as AddAttackPhase except that rotation is left running.
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();

        enemy.SetActive(false);
        enemy.SetActive(true);
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(b.GetComponent<Bullet2>().FadeOut(60));
        }

        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        yield return new WaitForFrame(stopFlameAfterExplosion);

        // The move starts only after the post-explosion wait, and mutekiJikan clears only after
        // the move time and the extra wait have both passed.
        enemyEnemy.MoveFlame(0, MoveTo, 1f, 1f, flameMoveTo);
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
        return this.initialEnemyHp;
    }
}
