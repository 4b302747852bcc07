/*
 * Scripts one boss fight. Start is a coroutine: it sets the enemy's HP to 30000, waits for
 * GameStart, plays an invincible opening move to (0, 1.7), then runs one attack loop for each
 * phase. Update raises the shared phase counter from the HP fraction; each loop checks phase every
 * frame and exits once phase passes its own number. AddAttackPhase runs between loops as an
 * invincible explosion pause that also fades enemy bullets. Each pass fires one IEnemyShot
 * pattern, and the frame count it returns times the move and the waits.
 */
using System.Collections;
using UnityEngine;

public class Game0009 : MonoBehaviour, IGame
{
    /// <summary>
    /// Enemy object whose Enemy, Spaceship and IEnemyShot components the fight uses; Start reads it
    /// before its first yield, so it must be assigned.
    /// </summary>
    [SerializeField]
    public GameObject enemy;
    private bool gameStart = false;

    /// <summary>
    /// Copied into hp and maxHp in Start and used by Update as the denominator, so phases step at
    /// 25500 (0.85), 18000 (0.6) and 0 HP.
    /// </summary>
    private int initialEnemyHp = 30000;
    GameObject manager;
    Manager ma;
    GameObject UI;
    UI UIComponent;
    GameObject Score;
    Score ScoreScore;
    /// <summary>
    /// Prefix for every log line written through OutputLog2 here.
    /// </summary>
    string gamenName = "[ウェーブ管理]";
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;
    int enemyNo = 0;
    GameObject jiki;
    Vector2 moveToPosition;
    IEnemyShot shot;

    // フェイズ進行比率
    float[] NextPhaseRatio = { 0.85f, 0.6f, 0f, -999f };
    // 開幕フェイズは敵のZ進行移動中とみなす 進行移動中は弾を打たない これは各ゲーム固有動作になる (動作安定性のため)
    int phase = 0;
    /// <summary>
    /// Opening stage lengths: entry 0 is the first wait, entry 1 is both the move duration and the
    /// second wait, and entry 2 is the last wait; Update counts through the same entries.
    /// </summary>
    int[] nextKaimakuPhaseFlame = { 100, 200, 60 };
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;

    /// <summary>
    /// Setup before the first yield runs before the first Update, so Update can read enemyEnemy.hp.
    /// A phase change mid-pass breaks the frame loops and the do-while, then the next transition
    /// runs.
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
        // Polls once per frame until GameStart sets the flag.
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
        // The opening runs invincible with the limit widened to ±999; both revert to 0 and ±3
        // after the third wait.
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);
        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) { break; }//ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        }//ループ
         // 敵の移動
        int MoveIndex = 0;
        // The move to (0, 1.7) takes 200 frames, matching the next wait, so MoveStop below falls
        // at its end.
        int MoveToFlame = nextKaimakuPhaseFlame[1];
        Vector3 MoveToAbsPostion = new Vector3(0, 1.7f, 0);
        enemyEnemy.MoveFlame(MoveIndex, MoveToAbsPostion, 1f, 1f, MoveToFlame);

        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) { break; }//ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        }//ループ
        enemyEnemy.MoveStop();

        // 開幕処理 途中フェイズ変更になったらストップ
        // ループ判定
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) { break; }//ブレイク条件
            yield return new WaitForEndOfFrame(); // 待機
        }//ループ
        // The timer starts only after the 100 + 200 + 60 opening frames.
        ScoreScore.StartTimer();
        // 敵の移動制限を戻す 無敵解除
        enemyEnemy.mutekiJikan = 0;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);


        flame = 0;
        ma.OutputLog2((int)Manager.LogLevel.Gameplay, gamenName + this.name + "開始");

        //インターフェイスで取得
        shot = enemy.GetComponent<IEnemyShot>();
        int shotA = 0;
        // Used for every left and right rotation in all three loops.
        int rotarionSpeed = 720;

        int smoothStopWait;
        do
        {
            flame = 0;
            wait = 100;
            smoothStopWait = 20;
            // Shot is given 0 and returns this pass's frame count. The move lasts that many
            // frames, and the first wait ends 20 earlier so the smooth stop overlaps arrival. A
            // return of 120 waits 100, starts the stop, then waits 100 more. Targets use radius 2
            // inside x -2..2, y 1..1.3.
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            float hankei = 2f; // 半径
            float minX = -2; // 移動制限minX
            float maxX = 2f; // 移動制限maxX
            float minY = 1f; // 移動制限minY
            float maxY = 1.3f; // 移動制限maxY
            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            // The x comparison below turns left for a target to the left, and right otherwise,
            // including an equal x.
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame);
            // 移動の向きに合わせて機体を回転
            if (MoveToPos.x < enemy.transform.position.x)
            {
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            // 移動終了前に回転を開始すればスムーズに停止する
            for (int i = 0; i < flame - smoothStopWait; i++)
            {
                if (phase > 0) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
             // 途中フェイズ変更になったらストップ
            if (phase > 0) { break; }
            // Reached only while phase is unchanged; after an early exit, StopAllRotation in
            // AddAttackPhase halts the spin.
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait; i++)
            {
                if (phase > 0) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
             // 途中フェイズ変更になったらストップ
        } while (phase <= 0);
        // ループ判定
        // ビルド爆破 形態変化
        yield return StartCoroutine(AddAttackPhase((60 * 4)));

        // フェイズ変更になったらブレイク
        do
        {
            // Phase 1 fires once per pass with radius 1.5. It waits flame - 20, starts the smooth
            // stop, then waits 140 + 20; a return of 100 gives a 240-frame pass.
            flame = 0;
            wait = 140;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            float hankei = 1.5f; // 半径
            float minX = -2; // 移動制限minX
            float maxX = 2f; // 移動制限maxX
            float minY = -0.2f; // 移動制限minY
            // The negative minY and small maxY keep the phase-1 moves short.
            float maxY = 0.1f; // 移動制限maxY

            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame);
            // 移動の向きに合わせて機体を回転
            if (MoveToPos.x < enemy.transform.position.x)
            {
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            // 移動終了前に回転を開始すればスムーズに停止する
            for (int i = 0; i < flame - smoothStopWait; i++)
            {
                if (phase > 1) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
             // 途中フェイズ変更になったらストップ
            if (phase > 1) { break; }
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait + smoothStopWait; i++)
            {
                if (phase > 1) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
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
            // Phase 2 has the same shape with wait 170, radius 1.5 and targets in x -1.5..1.5, y
            // 0..0.3; a return of 100 gives 80 + 190 = 270 frames.
            flame = 0;
            wait = 170;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);

            float hankei = 1.5f; // 半径
            float minX = -1.5f; // 移動制限minX
            float maxX = 1.5f; // 移動制限maxX
            float minY = 0f; // 移動制限minY
            float maxY = 0.3f;  // 移動制限maxY

            Vector2 MoveToPos = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, MoveToPos, 1f, 1f, flame);
            // 移動の向きに合わせて機体を回転
            if (MoveToPos.x < enemy.transform.position.x)
            {
                enemyEnemy.StartLeftRotation(rotarionSpeed);
            }
            else
            {
                enemyEnemy.StartRightRotation(rotarionSpeed);
            }

            // 移動終了前に回転を開始すればスムーズに停止する
            for (int i = 0; i < flame - smoothStopWait; i++)
            {
                if (phase > 2) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
             // 途中フェイズ変更になったらストップ
            if (phase > 2) { break; }
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            // 時間稼ぎ wait
            // ループ判定
            for (int i = 0; i < wait + smoothStopWait; i++)
            {
                if (phase > 2) { break; }//ブレイク条件
                yield return new WaitForEndOfFrame(); // 待機
            }//ループ
             // 途中フェイズ変更になったらストップ
        } while (phase <= 2);
    }

    /// <summary>
    /// Moves phase up by at most one per frame; the phase &lt; 3 bound keeps the -999 entry unread,
    /// and a large hit crossing two ratios advances over two frames.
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
            // Counts from the first Update regardless of gameStart; stages end after 101, 201 and
            // 61 frames, and kaimakuPhase stops at 3.
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary>
    /// Awaited by Start between loops. The enemy is made invincible and its movement and rotation
    /// are stopped. Toggling its active state stops coroutines on its components, and every
    /// EnemyBullet-tagged object, which must have Bullet2, fades over 60 frames. After the
    /// explosion and a WaitForFrame of stopFlame, invincibility ends, and a WaitForFrame of 20
    /// follows.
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
        // This variant keeps rotation running and, after the explosion pause, moves to MoveTo
        // while still invincible.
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
        // This wait starts when the move starts and lasts the move plus
        // stopFlameAfterInvincibleCancel frames.
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel); // 敵の形態変化の世界観の盛り上げを狙った待機
        enemyEnemy.mutekiJikan = 0; //無敵解除
        yield return new WaitForFrame(20); // 無敵解除後20フレーム待機しないと人の指の反応速度と反射神経で弾を撃ててしまう不具合を回避
    }

    //ゲーム開始処理
    public void GameStart()
    {
        // Only Start's wait loop reads this flag, so calling before Start lets that loop pass
        // immediately.
        gameStart = true;
    }

    //敵のHP取得
    public int GetEnemyHp()
    {
        // Reads the component fetched in Start, so Start must have run.
        return enemyEnemy.hp;
    }

    //敵の初期HP取得
    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
