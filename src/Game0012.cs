/*
 * Runs one boss stage. Start gathers scene objects, sets the enemy's HP, waits for GameStart,
 * plays an invincible opening move, then runs Phase0, Phase1 and Phase2 in turn, with an
 * AddAttackPhase transition after each of the first two. Update is the only code that advances
 * phase, by comparing the enemy's remaining HP ratio with NextPhaseRatio every frame. Each phase
 * coroutine repeats a move-and-shoot cycle forever and leaves only when phase no longer equals
 * workPhase; that check follows every WaitUntilNextPhase, which itself ends early on a phase
 * change.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Implements IGame through GameStart, GetEnemyHp and GetInitialEnemyHp, which is how outside code
/// starts the fight and reads boss HP.
/// </summary>
public class Game0012 : MonoBehaviour, IGame
{
    // 敵Hp
    int initialEnemyHp = 22000; // プレイヤーHpの3相当、ちょっと多めか？
    [SerializeField]
    public GameObject enemy; // 敵

    /// <summary>
    /// Written only by GameStart; Start polls it once per frame before anything in the fight
    /// begins.
    /// </summary>
    bool gameStart = false; // trueになったらゲーム本編を開始する
    GameObject manager; // マネージャ取得
    Manager ma;
    GameObject UI; // UI取得
    UI UIComponent;
    int menuSelected; // publicオブジェクトのgetterで取得したかった
    GameObject Score; // スコア取得
    Score ScoreScore;
    /// <summary>
    /// Holds the HP that Update reads every frame, and receives every move, rotation and
    /// invincibility call made by the phases.
    /// </summary>
    Enemy enemyEnemy;
    Spaceship enemySpaceShip;
    GameObject jiki; // 自機取得

    private string gamenName = "[ウェーブ管理]"; // ログ用
    Vector2 moveToPosition = new Vector2(); // 移動量などを計算して自ら設定する。
    /// <summary>
    /// Fetched only once the opening has finished, so no Shot call can happen before that point.
    /// </summary>
    IEnemyShot shot; // 弾幕


    //　ひとまず0から1.0未満で考える
    float[] NextPhaseRatio = {
        0.80f, // フェーズ0の敵体力の必須ラインの割合。例：0.5ならば、初期HPの半分以下にしないとフェーズ1に行かない。
        0.50f, // フェーズ1の敵体力の必須ラインの割合。例：0.5ならば、初期HPの半分以下にしないとフェーズ1に行かない。
        0.00f, // フェーズ2の敵体力の必須ラインの割合。例：0.5ならば、初期HPの半分以下にしないとフェーズ1に行かない。
        -999f, // フェーズ3の敵体力の必須ラインの割合。例：0.5ならば、初期HPの半分以下にしないとフェーズ1に行かない。ダミーなのでいくら大きく減らしても構わない。
    };
    /// <summary>
    /// Advanced only by Update, one step per frame at most, and never past 3; the coroutines
    /// compare it against workPhase to know when to leave.
    /// </summary>
    public int phase = 0; // 合計3？ フェーズ。ボスの攻撃パターンが変わる。0から
    /// <summary>
    /// Set by Start just before each phase coroutine starts, and passed to WaitUntilNextPhase as
    /// the phase that must still hold.
    /// </summary>
    private int workPhase = 0; // 行動を始めた時のフェーズ
    /// <summary>
    /// Start sets it to 0, and it is passed unchanged as the first argument of every Shot call.
    /// </summary>
    int shotStartFlame = 0; // 被弾中は弾を撃たない（弾は作らない）初回フレームを格納する。
    float hankei; // 何か移動するときの半径。

    // 異動制限
    float minX; // 異動制限minX
    float maxX; // 異動制限maxX
    float minY; // 異動制限 minY
    float maxY; // 異動制限maxY
    int smoothStopWait;    // スムースに止まるときのフレーム数ふPhase1.cs参考
    /// <summary>
    /// Written by phase0IdouSaki; the phase coroutines read their own local of the same name, which
    /// holds that method's return value.
    /// </summary>
    Vector2 idouSaki; // 移動先

    // 開幕フェーズ
    int kaimakuPhase;
    /// <summary>
    /// Counts frames within the current kaimakuPhase step; Update resets it to 0 whenever the step
    /// advances.
    /// </summary>
    int kaimakuPhaseFlameCounter;
    /// <summary>
    /// Update indexes this array with kaimakuPhase only while kaimakuPhase is below
    /// NextPhaseRatio.Length - 1, which is 3, so the index stays within 0 to 2.
    /// </summary>
    int[] nextKaimakuPhaseFlame = { 100, 200, 60 }; // 開幕フェーズごとのフレーム数

    /// <summary>
    /// Everything up to the first yield runs before the first Update, so enemyEnemy, UIComponent
    /// and ScoreScore are already assigned when Update first reads them.
    /// </summary>
    private IEnumerator Start()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<UI>();
        menuSelected = UI.GetComponent<UI>().menuSelected; // 選んだ面がこの面かどうか確認に使おうとした。

        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<Score>();

        jiki = GameManager.GetInstance().player; // プレイヤーキャラクタ取得

        // 敵を取得、HPなど設定
        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>(); // 敵のHPを設定
        enemySpaceShip = enemy.GetComponent<Spaceship>(); // 敵の移動情報を格納

        // Both values start at 22000; Update divides by initialEnemyHp, not by maxHp.
        enemyEnemy.hp = initialEnemyHp; // HP
        enemyEnemy.maxHp = initialEnemyHp; // 初期HP


        // ゲーム開始前の処理
        // スタートタッチを押したら抜けるwhile
        while (!gameStart)
        {
            // Holds the coroutine here one frame at a time until GameStart sets gameStart.
            yield return new WaitForEndOfFrame();
        }

        // ゲームスタート !! ここからゲーム本編
        // 移動制限
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f);


        // ゲーム開始時の演出
        enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60); // 点滅させる

        ma.OutputLog2(1, gamenName + "開幕処理開始");

        // 無敵にする
        enemyEnemy.mutekiJikan = 999f;
        // Replaces the ±3 limit set just above, so nothing limits the opening move; the ±3 limit
        // is put back once the opening ends.
        enemyEnemy.SetMoveLimit(-999f, 999f, -999f, 999f); // 移動制限を解除
        // A hold of 100 frames before the opening move, cut short only if phase has already gone
        // past 1.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) { break; } // 超えていいならBreakする。

            yield return new WaitForEndOfFrame();
        }
        int phase0Type = 0; // [0]直線 [1]放物線
        int phase0Flame = nextKaimakuPhaseFlame[1]; // 移動にかけるフレーム数
        float dumpingAmount = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
        float postsmoothDelayTime = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
        // The opening move goes to x 0, y 1.7, the same height that every later cycle keeps.
        Vector3 MoveTo = new Vector3(0, +1.7f, 0);
        // Starts a 200-frame straight move, taken from nextKaimakuPhaseFlame[1]; the loop below
        // waits for the same count, so MoveStop comes once that time is up.
        enemyEnemy.MoveFlame(phase0Type, MoveTo, dumpingAmount, postsmoothDelayTime, phase0Flame); // sp
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) { break; } // 超えていいならBreakする。
            yield return new WaitForEndOfFrame();
        }

        enemyEnemy.MoveStop();
        // A further 60-frame pause before the fight proper, cut short only if phase has gone past
        // 2.
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) { break; } // 超えていいならBreakする。
            yield return new WaitForEndOfFrame();
        }
        // The score timer starts only now, so time spent waiting and in the opening is not
        // counted.
        ScoreScore.StartTimer();
        // 無敵解除
        enemyEnemy.mutekiJikan = 0.0f;
        enemyEnemy.SetMoveLimit(-3f, 3f, -3f, 3f); // 最初になったときも反映されるように設定
        ma.OutputLog2(1, gamenName + "無敵解除");

        shot = enemy.GetComponent<IEnemyShot>();
        shotStartFlame = 0;

        // ゲーム中の処理
        // ちなみに1秒60フレームで計算。適当に増やす
        workPhase = 0;
        // Each yield return StartCoroutine blocks until that phase coroutine exits, which happens
        // only after Update changes phase.
        yield return StartCoroutine(Phase0());

        // While the transition runs, the enemy is set invincible, stopped, reset and made to
        // explode, and the bullets on screen fade out.
        yield return StartCoroutine(AddAttackPhase(240));

        workPhase = 1;
        // If phase already moved past 1 during the transition, Phase1 leaves at its first check,
        // after starting one rotation.
        yield return StartCoroutine(Phase1());
        enemyEnemy.ChangeBreakSpriteAndCollisopn();

        yield return StartCoroutine(AddAttackPhase(240));
        workPhase = 2;
        // Phase2 leaves when Update moves phase to 3, which happens once HP reaches 0 or less;
        // Start then ends.
        yield return StartCoroutine(Phase2());
    }

    /// <summary>
    /// A single cycle lasts 640 frames when phase does not change: 50 rotating, 2 × 70 for the
    /// aimed shots, 40, 60 standing still, then 5 × 70 for the radial shots.
    /// </summary>
    IEnumerator Phase0()
    {
        while (true)
        {
            // minY and maxY are used only by phase0IdouSaki's input check; the target keeps the
            // enemy's current y.
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.7f;
            maxY = 1.7f;
            // 移動先を決める。
            Vector2 idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);
            // The rotation turns toward the chosen destination; if no destination could be found,
            // idouSaki equals the current x and the right turn is chosen.
            if (idouSaki.x < enemy.transform.position.x)
            {
                // 左回転
                enemyEnemy.StartLeftRotation(100);
            }
            else
            {
                // 右回転
                enemyEnemy.StartRightRotation(100);
            }
            // 回転しながら待つ
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // 移動する
            int phase0Type = 0; // [0]直線 [1]放物線
            int phase0Flame = 200; // 約200フレームで移動（下のsp）
            float dumpingAmount = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            float postsmoothDelayTime = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            // The move is started without waiting, so the two shots below fire while the enemy is
            // still travelling.
            enemyEnemy.MoveFlame(phase0Type, idouSaki, dumpingAmount, postsmoothDelayTime, phase0Flame); // sp

            // 2回攻撃

            for (int i = 0; i < 2; i++)
            {
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

                int shotType = 100;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            }

            //ボスを止める・なめらかに止まる
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 40));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            // Rotation winds down over 20 frames and overlaps the 60-frame still wait below.
            smoothStopWait = 20;
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);

            // 静止 1秒待つ。
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // Each radial shot (type 110) is followed by a 70-frame wait, so five shots take 350
            // frames.
            for (int i = 0; i < 5; i++) // これから放射攻撃５回やる


            {
                int shotType = 110;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);

                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            }
        }
    }


    // 移動先を決める関数
    Vector2 phase0IdouSaki(Vector2 idouMoto, float idouKyori, float minX, float maxX, float minY, float maxY)
    {
        // 左右どちらかに idouKyori だけ移動した先のうち、移動制限（min～max）の内側にあるものを返す

        //　以下エラーメッセージ
        if (maxX < minX)
        {
            // The phase coroutines always pass -2 and 2 for x and 1.7 for both y limits, so
            // neither exception is raised by them.
            throw new System.Exception("[Managerr.RanadomHankei()] 入力値不正！ minXよりmaxXが小さいです  minX = "
             + minX.ToString("##0.000") + " maxX = " + maxX.ToString("##0.000")
            );
        }
        if (maxY < minY)
        {
            throw new System.Exception("[Managerr.RanadomHankei()] 入力値不正！ minYよりmaxYが小さいです  minY = "
             + minY.ToString("##0.000") + " maxY = " + maxY.ToString("##0.000")
            );
        }
        // Copies the origin so that y, and anything other than x, stays unchanged in the result.
        idouSaki = idouMoto; // 初期化 ここから変更する。ほかは元のまま
        // The int overload of Random.Range excludes its upper bound, so the result is 0 or 1 and
        // each direction is tried first half the time.
        int zeroOrOne = Random.Range(0, 2); // マジックナンバー
        if (zeroOrOne == 0)
        {
            // 左に移動
            idouSaki.x = idouMoto.x - idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX)
            {
                return idouSaki;
            }
            else
            {
                // Fallback to the other side. Example: from x = -1.5 with distance 1.5, the left
                // target -3 falls outside -2 to 2, so the right target 0 is returned.
                idouSaki.x = idouMoto.x + idouKyori;
                if (minX <= idouSaki.x && idouSaki.x <= maxX)
                {
                    return idouSaki;
                }
                else
                {
                    Debug.LogWarning("コンソールのみに出力[phase0IdouSaki]にて移動先を出せなかった。今回は取りあえず動かない。"
                    + "zeroOrOne = " + zeroOrOne.ToString("0")
                    + "  移動元.x = " + idouMoto.x.ToString("##0.000") + " 移動元.y = " + idouKyori.ToString("##0.000")
                    + " 距離 = " + hankei.ToString("##0.000")
                    + " 移動制限minX = " + minX.ToString("##0.000") + " 異動制限maxX" + maxX.ToString("##0.000")
                    + " 異動制限 minY" + minY.ToString("##0.000") + " 異動制限maxY = " + maxY.ToString("##0.000")
                    );
                    // Neither side fits, which with limits -2 to 2 and distance 1.5 happens only
                    // for x above -0.5 and below 0.5; returning the origin means no move this
                    // cycle.
                    return idouMoto;
                }
            }
        }
        else if (zeroOrOne == 1)
        {
            // 右に移動
            idouSaki.x = idouMoto.x + idouKyori;
            if (minX <= idouSaki.x && idouSaki.x <= maxX)
            {
                return idouSaki;
            }
            else
            {
                idouSaki.x = idouMoto.x - idouKyori;
                if (minX <= idouSaki.x && idouSaki.x <= maxX)
                {
                    return idouSaki;
                }
                else
                {
                    Debug.LogWarning("コンソールのみに出力[phase0IdouSaki]にて移動先を出せなかった。今回は取りあえず動かない。"
                      + "zeroOrOne = " + zeroOrOne.ToString("0")
                      + "  移動元.x = " + idouMoto.x.ToString("##0.000") + " 移動元.y = " + idouKyori.ToString("##0.000")
                      + " 距離 = " + hankei.ToString("##0.000")
                      + " 移動制限minX = " + minX.ToString("##0.000") + " 異動制限maxX" + maxX.ToString("##0.000")
                      + " 異動制限 minY" + minY.ToString("##0.000") + " 異動制限maxY = " + maxY.ToString("##0.000")
                    );
                    return idouMoto;
                }
            }
        }
        // Both branches above cover 0 and 1 and every path in them returns, so this line is
        // reached by no value.
        return idouMoto; // ここにはこないが念のため。
    }

    /// <summary>
    /// Same shape as Phase0 with a denser pattern: 20 frames after the move starts, 14 aimed shots
    /// with 10 frames before each, a 20-frame pause, then 10 radial shots each followed by 35
    /// frames.
    /// </summary>
    IEnumerator Phase1()
    {
        while (true)
        {
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.7f;
            maxY = 1.7f;
            // 移動先を決める。
            Vector2 idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);
            if (idouSaki.x < enemy.transform.position.x)
            {
                // 左回転
                enemyEnemy.StartLeftRotation(100);
            }
            else
            {
                // 右回転
                enemyEnemy.StartRightRotation(100);
            }
            // 回転しながら待つ
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // 移動する
            int phase0Type = 0; // [0]直線 [1]放物線
            int phase0Flame = 200; // 約200フレームで移動（下のsp）
            float dumpingAmount = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            float postsmoothDelayTime = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            enemyEnemy.MoveFlame(phase0Type, idouSaki, dumpingAmount, postsmoothDelayTime, phase0Flame); // sp

            // 少し待つ
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // Declared outside the loops so both shot loops below reuse it.
            int i = 0;
            for (i = 0; i < 14; i++) // 左右へジグザグ弾
            {// これからジグザグ攻撃１４回やる
                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

                int shotType = 100;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);
            }

            // ボスを止める・なめらかに止まる
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 20));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            smoothStopWait = 20;
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);

            // 静止 1秒待つ。
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // Fire first, then wait; the exit check follows the wait, so the last shot still fires
            // before the coroutine leaves.
            for (i = 0; i < 10; i++) // 左右へジグザグ弾
            {// これからジグザグ攻撃１０回やる
                int shotType = 110;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);

                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 35));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            }
        }
    }

    /// <summary>
    /// Rotation speed is 50 instead of 100, shots start at once with the move, and the radial burst
    /// is 30 shots spaced 10 frames apart.
    /// </summary>
    IEnumerator Phase2()
    {
        while (true)
        {
            hankei = 1.5f;
            minX = -2f;
            maxX = 2f;
            minY = 1.7f;
            maxY = 1.7f;
            // 移動先を決める。
            Vector2 idouSaki = phase0IdouSaki(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            Debug.Log("[Wave]idouSaki = " + idouSaki);
            if (idouSaki.x < enemy.transform.position.x)
            {
                // 左回転
                enemyEnemy.StartLeftRotation(50);
            }
            else
            {
                // 右回転
                enemyEnemy.StartRightRotation(50);
            }
            // 回転しながら待つ
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 50));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            // 移動する
            int phase0Type = 0; // [0]直線 [1]放物線
            int phase0Flame = 200; // 約200フレームで移動（下のsp）
            float dumpingAmount = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            float postsmoothDelayTime = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
            enemyEnemy.MoveFlame(phase0Type, idouSaki, dumpingAmount, postsmoothDelayTime, phase0Flame); // sp

            // 移動しながら１８回射撃

            for (int i = 0; i < 18; i++)
            {
                // Shot first, then wait, so all 18 aimed shots happen during the 200-frame move;
                // 18 × 10 = 180 frames.
                int shotType = 100;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);

                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            }

            //ボスを止める・なめらかに止まる
            smoothStopWait = 20;
            // Unlike Phase0 and Phase1, there is no wait before this stop, so the rotation winds
            // down right after the 18th shot.
            enemyEnemy.StartStopRotationSmooth(smoothStopWait);

            // 静止 1秒待つ。
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 60));
            if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。

            for (int i = 0; i < 30; i++) // これから放射攻撃３０回やる
            {
                int shotType = 110;
                shot.Shot(shotStartFlame, shotType, phase, enemy, jiki);

                yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));
                if (phase != workPhase) { yield break; } // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            }
        }
    }

    /// <summary>
    /// Runs every frame and is the only place that changes phase and kaimakuPhase.
    /// </summary>
    void Update()
    {
        // HP is cast to float before dividing, so the ratio is not cut off by integer division.
        // Example: at phase 0, hp 17600 gives 17600 / 22000 = 0.8 ≤ 0.80, so phase becomes 1; hp
        // 10000 gives 0.4545, which moves to phase 1 this frame and phase 2 on the next.
        if (phase < NextPhaseRatio.Length - 1 && ((float)enemyEnemy.hp / initialEnemyHp) <= NextPhaseRatio[phase])
        {
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) + ",タイム=" +
            ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
            // At most one step per frame. Phase stops at 3 because the guard needs phase < 3, so
            // the -999 entry is never read.
            phase = phase + 1; // フェーズを1進める。１個次のコルーチンへ。
        }

        // 開幕更新
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            kaimakuPhaseFlameCounter++;
            // The step changes once the counter goes above the limit. Example: with limit 100, the
            // counter reaches 101 and kaimakuPhase moves from 0 to 1.
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
    }

    /// <summary> フェーズ終了時のボス攻撃追加段階や移動段階。（爆発して、攻撃地点に移動する） </summary>
    IEnumerator AddAttackPhase(int stopFlame)
    {
        // Set before the reset and explosion, and cleared only after stopFlame frames.
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();
        // キャラを再度アクティブにして、プレハブの子スクリプトを初期化する。
        enemy.SetActive(false);
        // Toggling active off then on happens before the explosion coroutine is started on the
        // reactivated enemy.
        enemy.SetActive(true);
        // Each fade is started without waiting, so all bullets fade at the same time while the
        // explosion runs.
        foreach (var tamaBl in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // 敵弾をフェードアウトさせる
            StartCoroutine(tamaBl.GetComponent<Bullet2> ().FadeOut(60));
        }
        // Blocks until ExplosionHalf finishes before the stopFlame wait begins.
        yield return  StartCoroutine (enemyEnemy.ExplosionHalf ());
        yield return new WaitForFrame(stopFlame);
        // Invincibility ends 20 frames before control returns to Start, so the enemy can be hit in
        // the last part of the transition.
        enemyEnemy.mutekiJikan = 0;
        yield return new WaitForFrame(20);
    }

    /// <summary> フェーズ終了時のボス攻撃追加段階や移動段階。（爆発して、攻撃地点に移動する） </summary>
    IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        // Unlike AddAttackPhase, this version does not call StopAllRotation.
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();    // キャラを再度アクティブにして、プレハブの子スクリプトを初期化する。
        enemy.SetActive(false);
        enemy.SetActive(true);
        foreach (var tamaBl in GameObject.FindGameObjectsWithTag("EnemyBullet"))
        {
            // 敵弾をフェードアウトさせる
            StartCoroutine(tamaBl.GetComponent<Bullet2> ().FadeOut(60));
        }
        yield return  StartCoroutine (enemyEnemy.ExplosionHalf ());
        yield return new WaitForFrame(stopFlameAfterExplosion);
        int startFlame = 0;
        float dumpingAmount = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
        float postsmoothDelayTime = 1.0f; // Dampingを使ったMovePatternのパラメータ、とりあえず極大。今回使わない。
        // The first argument, 0, is the same value the other MoveFlame calls pass as their move
        // type.
        enemyEnemy.MoveFlame(startFlame, MoveTo, dumpingAmount, postsmoothDelayTime, flameMoveTo);
        // The move was started without waiting, so this single wait covers both the move and the
        // hold after it.
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel); // stopFlameAfterExplosionと同系列のパラメータにする。
        enemyEnemy.mutekiJikan = 0;
        yield return new WaitForFrame(20);
    }

    // フェーズが変わるまで指定したフレーム数の間待つ。必要以上に時間をとらない。
    IEnumerator WaitUntilNextPhase(int nowPhase, int waitFlame)
    {
        // A waitFlame of 0 or less returns at once. Phase is checked before each yield, so a phase
        // change ends the wait within one frame.
        for (int i = 0; i < waitFlame; i++)
        {
            // 被弾して、ゲーム進行した経過を見て、このフェーズを抜ける。
            if (phase != nowPhase) { break; }

            yield return new WaitForEndOfFrame();
        }
    }

    // interface群で使うので、そのメソッドの中身を書く。
    public void GameStart()
    {
        // Releases the wait loop in Start on its next frame.
        gameStart = true;
    }

    public int GetEnemyHp()
    {
        // Reads the enemy's current HP, the same value Update compares against NextPhaseRatio.
        return enemyEnemy.hp;
    }
    public int GetInitialEnemyHp()
    {
        // Always returns the constant 22000, which is also the divisor Update uses.
        return initialEnemyHp;
    }
}
