/*
 * Scripts one boss fight. Start is a coroutine: it sets the enemy's HP to 27000, waits for
 * GameStart, plays an invincible opening move to (0, 1.7), then runs one attack loop for each
 * phase. Update turns the enemy's HP fraction into the shared phase counter. Each attack loop
 * polls phase every frame and exits once phase passes the loop's own number. Between loops,
 * AddAttackPhase makes the enemy invincible, stops it, fades enemy bullets and plays an explosion.
 * The enemy's IEnemyShot component fires the pattern, and the frame count Shot returns sets how
 * long each move and wait lasts.
 */
using System.Collections;
using UnityEngine;

public class Game0008 : MonoBehaviour, IGame
{
    /// <summary>
    /// Enemy object whose Enemy, Spaceship and IEnemyShot components the fight drives; it must be
    /// assigned in the Inspector, because Start reads its name and components before its first
    /// yield.
    /// </summary>
    [SerializeField]
    public GameObject enemy;
    /// <summary>
    /// Set only by GameStart and read only by the wait loop at the top of Start.
    /// </summary>
    private bool gameStart = false;
    /// <summary>
    /// Written into both hp and maxHp in Start, and used as the denominator of the HP fraction that
    /// Update compares with NextPhaseRatio.
    /// </summary>
    private int initialEnemyHp = 27000;
    GameObject manager;
    Manager ma;
    GameObject UI;
    UI UIComponent;
    GameObject Score;
    Score ScoreScore;
    /// <summary>
    /// Prefix for every log line this class writes through OutputLog2.
    /// </summary>
    string gamenName = "[ウェーブ管理]";
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;
    int enemyNo = 0;
    GameObject jiki;
    Vector2 moveToPosition;
    IEnemyShot shot;

    // フェイズ進行比率
    float[] NextPhaseRatio = { 0.8f, 0.5f, 0f, -999f };
    // 開幕フェイズは敵のZ進行移動中とみなす 進行移動中は弾を打たない これは各ゲーム固有動作になる (動作安定性のため)
    int phase = 0;
    /// <summary>
    /// Frame lengths of the three opening stages. Start uses entry 0 as the first wait, entry 1 as
    /// both the move duration and the second wait, and entry 2 as the last wait; Update also counts
    /// through these entries.
    /// </summary>
    int[] nextKaimakuPhaseFlame = { 100, 200, 60 };
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;
    /// <summary>
    /// The lines before the first yield run before the first Update, so enemyEnemy is set when
    /// Update reads its hp. When phase jumps mid-pass, the frame loops break, the do-while exits
    /// and control goes straight to the next transition.
    /// </summary>
    IEnumerator Start()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        enemyNo = UIComponent.GetEmemySelected();
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2((int)Manager.LogLevel.Gameplay, gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;
        // Idles one frame at a time until GameStart sets the flag; HP is already in place while
        // waiting.
        while (gameStart == false)
        {
            yield return new WaitForEndOfFrame();
            // ゲーム開始
        }
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        int flame = 0;
        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);
        ma.OutputLog2((int)Manager.LogLevel.Gameplay, gamenName + "開幕処理開始");
        int wait = 0;
        // 敵の移動制限を開放＆無敵を設定無効に
        enemyEnemy.mutekiJikan = 999;
        // Together with mutekiJikan 999 above, this widens the limit to ±999 for the opening; both
        // revert to 0 and ±3 after the last opening wait.
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);
        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1)
            {
                break;
            } // ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        } // ループ
        // 敵の移動
        int MoveIndex = 0;
        // The move gets the same 200 frames as the wait loop that follows, so MoveStop lands when
        // the move is due to end.
        int MoveToFlame = nextKaimakuPhaseFlame[1];
        Vector3 MoveToAbsPostion = new Vector3(0, 1.7f, 0);
        enemyEnemy.MoveFlame(MoveIndex, MoveToAbsPostion, 1f, 1f, MoveToFlame);

        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2)
            {
                break;
            } // ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        } // ループ
        // If phase exceeds 2 the wait above ends early, and this call cuts the move short.
        enemyEnemy.MoveStop();

        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2)
            {
                break;
            } // ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        } // ループ
        // The score timer starts only here, after 100 + 200 + 60 opening frames unless a phase
        // change shortens them.
        ScoreScore.StartTimer();
        // 敵の移動制限を戻す 無敵解除
        enemyEnemy.mutekiJikan = 0;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);

        flame = 0;
        ma.OutputLog2((int)Manager.LogLevel.Gameplay, gamenName + this.name + "開始");

        //インターフェイスで取得
        shot = enemy.GetComponent<IEnemyShot>();
        // shotA stays 0 for every Shot call; each call also receives the current phase, the enemy
        // and the player.
        int shotA = 0;

        int smoothStopWait;
        do
        {
            flame = 0;
            wait = 150;
            smoothStopWait = 20;
            // Shot is given 0 and returns the frame count for this pass. The move lasts flame
            // frames and the first wait lasts flame - 20, so the smooth rotation stop begins 20
            // frames before arrival. For example, a return of 120 gives a 100-frame wait, then the
            // smooth stop and a 150-frame wait.
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            Debug.Log("phase0 flame=" + flame);

            float hankei = 1f; // 半径
            float minX = -2; // 移動制限minX
            float maxX = 2f; // 移動制限maxX
            float minY = 1f; // 移動制限minY
            float maxY = 1.3f; // 移動制限maxY
            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            // The target comes from RanadomHankei with radius 1 inside x -2..2, y 1..1.3. The x
            // test below turns left for a target to the left, and right otherwise, including an
            // equal x.
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame);
            // 移動の向きに合わせて機体を回転
            if (MoveToPos.x < enemy.transform.position.x)
            {
                enemyEnemy.StartLeftRotation(50);
            }
            else
            {
                enemyEnemy.StartRightRotation(50);
            }

            // 移動終了前に回転を開始すればスムーズに停止する
            for (int i = 0; i < flame - smoothStopWait; i++)
            {
                if (phase > 0)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
            // 途中フェイズ変更になったらストップ
            if (phase > 0)
            {
                // Leaving here skips StartStopRotationSmooth; StopAllRotation inside
                // AddAttackPhase stops the spin instead.
                break;
            }
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait; i++)
            {
                if (phase > 0)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
              // 途中フェイズ変更になったらストップ
        } while (phase <= 0);
        // ループ判定
        // ビルド爆破 形態変化
        yield return StartCoroutine(AddAttackPhase((60 * 4)));

        // フェイズ変更になったらブレイク
        int moveCounter = 0;
        // Each phase-1 pass fires twice under one move of flame*2 + 60 frames. It waits flame +
        // 60, fires again, waits the second result, then waits 180 + 20. With both returns at 100,
        // the move spans 260 frames and the pass lasts 160 + 100 + 200 = 460.
        do
        {
            flame = 0;
            wait = 60;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            float hankei = 1f; // 半径
            float minX = -2; // 移動制限minX
            float maxX = 2f; // 移動制限maxX
            float minY = 1f; // 移動制限minY
            float maxY = 1.3f; // 移動制限maxY
            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame * 2 + wait);
            // 移動は２回に分けて実施する
            // １回目の移動の向きに合わせて機体を回転
            if (moveCounter == 0)
            {
                if (MoveToPos.x < enemy.transform.position.x)
                {
                    enemyEnemy.StartLeftRotation(50);
                }
                else
                {
                    enemyEnemy.StartRightRotation(50);
                }
            }

            // 移動終了までウェイトを掛ける(1回目)
            for (int i = 0; i < flame + wait; i++)
            {
                if (phase > 1)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
            // 途中フェイズ変更になったらストップ
            if (phase > 1)
            {
                break;
            }
            wait = 180;
            // The first result is passed back in as flame; the returned value replaces it and sets
            // the next wait.
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            // 移動終了までウェイトを掛ける(2回目)
            for (int i = 0; i < flame; i++)
            {
                if (phase > 1)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
            // 途中フェイズ変更になったらストップ
            if (phase > 1)
            {
                break;
            }
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait + smoothStopWait; i++)
            {
                if (phase > 1)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
              // 途中フェイズ変更になったらストップ
        } while (phase <= 1);
        // 耐久を削り切ると敵の形態が変わる
        // 画像を差し替え、ボックスコライダ２Dを追加し左右に耐久力が別れる
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        // Phase2開始
        // ビルド爆破 形態変化
        yield return StartCoroutine(AddAttackPhase((60 * 4)));

        // フェイズ変更になったらブレイク
        do
        {
            // With wait 170 the move is given flame - 170 frames, so it ends 150 frames before the
            // first wait (flame - 20). For example, a return of 300 moves over 130 frames, waits
            // 280, then waits 190. Targets lie in x -1.5..1.5, y 1.5..1.8.
            flame = 0;
            wait = 170;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            float hankei = 1f; // 半径
            float minX = -1.5f; // 移動制限minX
            float maxX = 1.5f; // 移動制限maxX
            float minY = 1.5f; // 移動制限minY
            float maxY = 1.8f; // 移動制限maxY
            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);

            // nFlame移動量が少ない →　敵移動先を1秒減らし+機体角度変換で対応する
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame - wait);
            Debug.Log("Rank2 flame=" + flame);
            // 移動の向きに合わせて機体を回転
            if (MoveToPos.x < enemy.transform.position.x)
            {
                enemyEnemy.StartLeftRotation(50);
            }
            else
            {
                enemyEnemy.StartRightRotation(50);
            }

            // 移動終了前に回転を開始すればスムーズに停止する
            for (int i = 0; i < flame - smoothStopWait; i++)
            {
                if (phase > 2)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
              // 途中フェイズ変更になったらストップ
            if (phase > 2)
            {
                break;
            }
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait + smoothStopWait; i++)
            {
                if (phase > 2)
                {
                    break;
                } // ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            } // ループ
              // 途中フェイズ変更になったらストップ
        } while (phase <= 2);
    }

    /// <summary>
    /// Advances phase by at most one step per frame, comparing hp/initialEnemyHp as floats with
    /// NextPhaseRatio[phase]. The bound phase &lt; 3 keeps the -999 entry from being read, so phase
    /// stops at 3. With 27000 HP the steps fall at 21600 (0.8), 13500 (0.5) and 0; a hit that
    /// crosses two thresholds advances over two frames.
    /// </summary>
    void Update()
    {
        // 現フェイズの終了条件を満たしたら次フェイズに進行する
        if ((phase < (NextPhaseRatio.Length - 1)) && (((float)enemyEnemy.hp / (float)initialEnemyHp) <= NextPhaseRatio[phase]))
        {
            ma.OutputLog2((int)Manager.LogLevel.Gameplay, gamenName + "フェーズ進行 " + "Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        // 開幕フェイズの場合進行処理を行う
        if (kaimakuPhase < (NextPhaseRatio.Length - 1))
        {
            // Counts from the first Update, whether or not gameStart is set. A stage ends when the
            // counter exceeds its entry, so the stages last 101, 201 and 61 frames; the bound
            // NextPhaseRatio.Length - 1 stops kaimakuPhase at 3.
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary>
    /// Start awaits this coroutine, so the next loop begins only after it returns. Toggling the
    /// enemy inactive and active stops coroutines running on its components. Every
    /// EnemyBullet-tagged object must carry Bullet2 for its 60-frame fade. The explosion is
    /// awaited, then a WaitForFrame of stopFlame (240 from Start), invincibility ends, and a
    /// further WaitForFrame of 20 follows.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        // 敵無敵 + 移動停止+回転停止+爆破演出+爆破処理終了待機+無敵解除
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();
        enemy.SetActive(false);
        enemy.SetActive(true);
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(bullet.GetComponent<Bullet2>().FadeOut(60));
        }
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        yield return new WaitForFrame(stopFlame); // 敵の形態変化の世界観の盛り上げを狙った待機
        enemyEnemy.mutekiJikan = 0; //無敵解除
        yield return new WaitForFrame(20); // 無敵解除後20フレーム待機しないと人の指の反応速度と反射神経で弾を撃ててしまう不具合を回避
    }

    // ビルド爆破アニメ + 送迎移動 + 無敵
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // 敵無敵 + 移動停止+爆破演出+爆破処理終了待機+無敵解除
        enemyEnemy.mutekiJikan = 999;
        // Unlike AddAttackPhase, this leaves rotation running. After the post-explosion wait, it
        // moves the enemy to MoveTo over flameMoveTo frames while the enemy is still invincible.
        enemyEnemy.MoveStop();
        enemy.SetActive(false);
        enemy.SetActive(true);
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            StartCoroutine(bullet.GetComponent<Bullet2>().FadeOut(60));
        }
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        yield return new WaitForFrame(stopFlameAfterExplosion); // 敵の形態変化の世界観の盛り上げを狙った待機
        // 規定位置に移動開始
        enemyEnemy.MoveFlame(0, MoveTo, 1f, 1f, flameMoveTo);
        // This wait starts with the move, so invincibility ends stopFlameAfterInvincibleCancel
        // frames after the move is due to finish.
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel); // 敵の形態変化の世界観の盛り上げを狙った待機
        enemyEnemy.mutekiJikan = 0; //無敵解除
        yield return new WaitForFrame(20); // 無敵解除後20フレーム待機しないと人の指の反応速度と反射神経で弾を撃ててしまう不具合を回避
    }

    //ゲーム開始処理
    public void GameStart()
    {
        // Only the loop in Start reads this flag, so a call made before Start runs lets that loop
        // exit at once.
        gameStart = true;
    }
 
    //敵のHP取得
    public int GetEnemyHp()
    {
        // Returns the live hp of the component fetched in Start, so Start must have run first.
        return enemyEnemy.hp;
    }

    //敵の初期HP取得
    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
