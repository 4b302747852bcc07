/*
 * Runs one boss fight as a coroutine. Start gathers the Manager, UI, Score and player objects and
 * the enemy's components, sets the enemy's HP to 25000, then idles until GameStart sets the flag
 * from outside. After an invincible opening of scripted waits and movement, it loops through shot
 * patterns for each of three attack phases. Update moves the fight along: each frame it compares
 * remaining HP against NextPhaseRatio and bumps the shared phase field. Every wait loop in Start
 * polls that field, so the current pattern aborts as soon as a threshold is crossed. Between
 * phases, AddAttackPhase makes the enemy invincible, clears bullets, plays a half explosion and
 * pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game003_2 : MonoBehaviour, IGame {

    //パブリックメソッド
    public int GetEnemyHp() {
        // enemyEnemy is only assigned inside Start, so calling this before Start has run fails
        // with a null reference.
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp() {
        // Update divides the enemy's current hp by this value to decide phase changes.
        return this.initialEnemyHp;
    }

    //ゲームシーケンスの外からゲーム開始する
    public void GameStart() { gameStart = true; }

    // Start is called before the first frame update
    [SerializeField] GameObject enemy;

    /// <summary>
    /// Starting HP, maximum HP and the denominator of the phase ratio; for example, 20000 remaining
    /// gives 0.8, the first threshold.
    /// </summary>
    int initialEnemyHp = 25000;

    /// <summary>
    /// Set only by GameStart; Start spins on it one frame at a time before the opening begins.
    /// </summary>
    bool gameStart = false;                 //ゲームスタートのフラグtrue=ゲーム中
    GameObject manager;                     //フラグ管理
    Manager ma;
    GameObject UI;                          //Game-Managerの紐づけ
    UI UIComponent;
    int menuSelected = 0;
    GameObject Score;                           //ハイスコア管理
    Score ScoreScore;
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;
    Enemy1Shot1 enemyEnemy1Shot1;
    EnemyShotPractice EnemyShotPractice;
    int enemyNo;
    int enemyFirstHp;
    GameObject jiki;                    //自機=ゲームパッド
    int level;

    string gamenName = "[ウェーブ管理]";
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the whole fight lives here. Everything
    /// before the first yield runs before the first Update, which is why Update already sees
    /// enemyEnemy assigned and hp at the full 25000.
    /// </summary>
    IEnumerator Start() {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        menuSelected = UI.GetComponent<UI>().menuSelected;
        enemyNo = UIComponent.GetEmemySelected();

        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();
        
        // The player object is passed to every Shot call as the aiming target.
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);

        //敵オブジェクトのスクリプトを取得
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        enemyEnemy1Shot1 = enemy.GetComponent<Enemy1Shot1>();
        EnemyShotPractice = enemy.GetComponent<EnemyShotPractice>();

        //敵味方HPを初期化する
        enemyEnemy.hp = initialEnemyHp;
        // Setting both hp and maxHp here keeps the ratio at 1.0, which is phase 0, until damage
        // lands.
        enemyEnemy.maxHp = initialEnemyHp;

        //ゲームスタート待機(開始処理中に時間経過しないように)
        while (gameStart == false) {
            // Each WaitForEndOfFrame yield is one rendered frame, so loop counts throughout this
            // method are frame counts.
            yield return new WaitForEndOfFrame();   //1フレーム経つまで待機
        }

        //敵の移動制限
        enemyEnemy.SetMoveLimit(-3.0f, 3.0f, -3.0f, 3.0f);

        //攻撃パターン
        //攻撃をフェーズごとに
        //開幕=開始して攻撃が始まるまでの演出

        attackPhase = 1;
        int flame = 0;

        //不死アニメーション
        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);
        enemyEnemy.ChangeEnemyRotation(180);

        ma.OutputLog2(1, gamenName + "開幕処理開始");

        //開幕前は無敵
        int wait = 0;
        // The enemy stays invincible through the whole opening; Start resets this to 0 only after
        // the score timer starts.
        enemyEnemy.mutekiJikan = 999;
        // Waits nextKaimakuPhaseFlame[0] = 100 frames. The early exit fires only if phase has
        // already passed 1.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++) {
            if (phase > 1) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        //無敵中は動かす
        flame = 0;
        // The move is given nextKaimakuPhaseFlame[1] = 200 frames, the same length as the wait
        // loop that follows, so the enemy should settle near (0, 1.7) as that wait ends.
        wait = nextKaimakuPhaseFlame[1];
        //0位置で方向転換する、ー＞前進になる。
        Vector3 localMoveReverse1 = new Vector3(0, 1.7f, 0);
        enemyEnemy.MoveFlame(flame, localMoveReverse1, 1, 1, wait);

        //無敵中は待機
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++) {
            if (phase > 2) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        //VERY IMPORTANT!isMoveToを削除しないとMoveStopが効かない
        enemyEnemy.MoveStop();

        //無敵中は待機
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++) {
            // Final 60-frame hold. The opening totals 100 + 200 + 60 = 360 frames before the timer
            // starts and invincibility ends.
            if (phase > 2) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        //カウントダウン後にタイマー起動
        ScoreScore.StartTimer();

        //無敵解除
        enemyEnemy.mutekiJikan = 0;
        flame = 0;
        ma.OutputLog2(1, gamenName + this.name + "開始");

        // The shot component is fetched once and drives every pattern in all three phases.
        shot = enemy.GetComponent<IEnemyShot>();

        // Pattern ids passed to Shot: shotA opens each round of a phase loop, and shotB is used
        // for the second and third attacks.
        int shotA = 12;
        int shotB = 22;
        int smoothStopWait;
        float hankei;
        float minX;
        float maxX;
        float minY;
        float maxY;

        //フェーズ1
        do {
            //自機狙い弾幕1
            flame = 0;
            wait = 100;
            smoothStopWait = 0;
            // Shot starts from flame = 0 and returns a frame count. That count is then used both
            // as the move duration and as the length of the attack wait loop.
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            //移動
            hankei = 1f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            // Picks a target within hankei of the current position, limited to x in [-2, 2] and y
            // in [1.5, 1.8], so the boss keeps drifting near the top of the area.
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            // The random move gets the same frame count as the attack loop below, tying the drift
            // to the pattern's length.
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(1080);//1080＝360×3
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame; i++) {
                // Polled every frame, so reaching 80% HP ends the pattern within one frame.
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            // The break inside the for loop only leaves that loop. This one leaves the do loop, so
            // no further Shot is fired once the phase has changed.
            if (phase > 0) {
                break;
            }

            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 0) {
                break;
            }

            //自機狙い弾幕2
            flame = 0;
            wait = 100;
            // The last 20 frames of this pattern go to the smooth rotation stop. If Shot returns
            // 200, the loop below waits 180 frames, and StartStopRotationSmooth(20) runs during
            // the start of the rest period. If flame is 20 or less, the loop runs zero times.
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(81);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            // This block has no check between the attack loop and the smooth stop. After a phase
            // change, the stop is still started and the rest loop exits at once, then this check
            // leaves the do loop.
            if (phase > 0) {
                break;
            }

            //自機狙い弾幕3
            flame = 0;
            wait = 130;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(81);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 0) {
                break;
            }

            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 0) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 0);

        //フェーズ2
        yield return StartCoroutine(AddAttackPhase(240));

        // Phase 2 repeats the three-attack round with exits at phase > 1; the rest after the shotA
        // attack is shortened to 50 frames.
        do {
            //自機狙い3wayと全方位弾幕
            flame = 0;
            wait = 50;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            //移動
            hankei = 1.0f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(1080);//1080＝360×3
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 1) {
                break;
            }

            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 1) {
                break;
            }

            //自機狙い弾幕2
            flame = 0;
            wait = 100;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            // From here on, StartLeftRotation is passed the pattern's frame count instead of a
            // fixed 81 or 1080.
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(flame);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 1) {
                break;
            }

            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 1) {
                break;
            }
            //自機狙い弾幕3
            flame = 0;
            wait = 130;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(flame);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 1) {
                break;
            }

            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 1) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 1);

        //バリアブレイク
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        //フェーズ3
        yield return StartCoroutine(AddAttackPhase(240));

        // Phase 3 runs after the barrier break with 180-frame rests. It ends when phase reaches 3,
        // meaning the HP ratio is at or below 0, and with it the Start coroutine finishes.
        do {
            //自機狙い3wayと全方位弾幕
            flame = 0;
            wait = 50;
            flame = shot.Shot(flame, shotA, phase, enemy, jiki);
            //移動
            hankei = 1.0f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(1080);//1080＝360×3
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 2) {
                break;
            }
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 2) {
                break;
            }

            //自機狙い弾幕2
            flame = 0;
            wait = 180;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(flame);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 2) {
                break;
            }

            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 2) {
                break;
            }

            //自機狙い弾幕3
            flame = 0;
            wait = 180;
            smoothStopWait = 20;
            flame = shot.Shot(flame, shotB, phase, enemy, jiki);
            //移動
            hankei = 0.3f;
            minX = -2.0f;
            maxX = 2.0f;
            minY = 1.5f;
            maxY = 1.8f;
            moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, moveToPosition, 1, 1, flame);
            //回転開始
            enemyEnemy.StartLeftRotation(flame);
            //攻撃フェーズ=攻撃開始
            for (int i = 0; i < flame - smoothStopWait; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            if (phase > 2) {
                break;
            }

            //回転を停止
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);
            //攻撃完了木→小休止
            for (int i = 0; i < wait; i++) {
                if (phase > 2) {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        } while (phase <= 2);
    }

    /// <summary>
    /// Transition between phases. It runs invincibility and stop, bullet fade, the half explosion,
    /// stopFlame frames of wait, then clears invincibility and holds 20 more frames. Start resumes
    /// its next loop only after all of this, because it yields on this coroutine.
    /// </summary>
    IEnumerator AddAttackPhase(int stopFlame) {
        //追加攻撃への移動
        //t0
        //無敵&停止
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();
        // Deactivating and reactivating the enemy in the same frame stops coroutines its
        // components were running and fires their OnDisable and OnEnable.
        enemy.SetActive(false);
        enemy.SetActive(true);
        //弾幕を隠す
        foreach (GameObject otherBullet in GameObject.FindGameObjectsWithTag("EnemyBullet")) {
            // Each fade is started on this component and runs alongside the explosion. Every
            // object tagged EnemyBullet must carry Bullet2, or GetComponent returns null here.
            StartCoroutine(otherBullet.GetComponent<Bullet2>().FadeOut(60));
        }
        //爆発アニメーション
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        //t1t1待ち時間
        yield return new WaitForFrame(stopFlame);
        //t2
        //無敵解除
        enemyEnemy.mutekiJikan = 0;
        //t3無敵解除後待ち時間
        yield return new WaitForFrame(20);
    }

    /// <summary>
    /// Like AddAttackPhase, but it moves the enemy after the post-explosion wait and does not call
    /// StopAllRotation.
    /// </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel) {
        //追加攻撃への移動
        //t0
        //無敵&停止
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemy.SetActive(false);
        enemy.SetActive(true);
        //弾幕を隠す
        foreach (GameObject otherBullet in GameObject.FindGameObjectsWithTag("EnemyBullet")) {
            StartCoroutine(otherBullet.GetComponent<Bullet2>().FadeOut(60));
        }
        //爆発アニメーション
        yield return StartCoroutine(enemyEnemy.ExplosionHalf());
        //t1t1待ち時間
        yield return new WaitForFrame(stopFlameAfterExplosion);
        //移動
        enemyEnemy.MoveFlame(0, MoveTo, 1, 1, flameMoveTo);
        //t2
        //無敵解除
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
        // The wait covers the move and then the extra hold. With flameMoveTo 120 and
        // stopFlameAfterInvincibleCancel 30, invincibility ends 150 frames after the move starts,
        // i.e. 30 frames after its frame count elapses.
        enemyEnemy.mutekiJikan = 0;
        //t3無敵解除後待ち時間
        yield return new WaitForFrame(20);
    }

    // Update is called once per frame
    void Update() {
        //ゲームフェーズ監視
        if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase]) {
            // Advances when remaining HP falls to the current threshold. With 25000 max, hp 20000
            // gives 0.8 (phase 0 to 1), 12500 gives 0.5 (1 to 2), and 0 gives 0 (2 to 3). Phase
            // stops at 3 because of the Length - 1 bound.
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            // Only one step per frame. A single hit that crosses two thresholds advances phase
            // over two consecutive frames.
            phase++;
        }

        //開幕フェーズ監視
        if (kaimakuPhase < NextPhaseRatio.Length - 1) {
            // This counter runs from the first Update, including the frames spent waiting for
            // GameStart, so it is not aligned with the opening waits in Start.
            kaimakuPhaseFlameCounter++;
            // The comparison is strict, so entry 100 advances on the 101st counted frame; the
            // counter then restarts from 0 for the next entry.
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter) {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    //フェーズ
    float[] NextPhaseRatio = { 0.8f, 0.5f, 0f, -999 };   //フェーズthの最小比率。フェーズを増やす際はnext***Flameも増やす。
    /// <summary>
    /// Update indexes this array with kaimakuPhase up to NextPhaseRatio.Length - 2, so it needs at
    /// least NextPhaseRatio.Length - 1 entries. Start uses the same values as the three opening
    /// waits. In NextPhaseRatio, the -999 entry is never compared; it only makes Length 4 so phase
    /// can reach 3.
    /// </summary>
    int[] nextKaimakuPhaseFlame = { 100, 200, 60 };     //ゲームスタートからの経過時間

    //開幕用移動
    Vector2 moveToPosition;
    //攻撃フェーズ数
    int attackPhase = 0;
    //引用符エラー
    GameObject err;

    /// <summary>
    /// Assigned in Start after the opening; before that it is null.
    /// </summary>
    IEnemyShot shot;
    /// <summary>
    /// Written only by Update and read by every wait loop in Start. It runs from 0 to 3 and never
    /// decreases.
    /// </summary>
    int phase = 0;
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;
}
