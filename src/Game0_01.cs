/*
 * Runs a three-phase boss fight for one enemy as a chain of coroutines. Start waits for GameStart,
 * plays a scripted opening, then runs Phase0, Phase1 and Phase2 in turn, with an explosion break
 * before the second and the third. Update turns falling enemy HP into the shared phase counter.
 * Each attack coroutine loops only while phase equals the workPhase that Start set before
 * launching it. WaitUntilNextPhase is the common pause and cuts any wait short once phase moves
 * on, so an HP threshold ends the running attack within a frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Game0_01 : MonoBehaviour, IGame
{
    /// <summary>
    /// Becomes both hp and maxHp of the enemy in Start, and is the divisor of the HP ratio that
    /// Update compares with NextPhaseRatio.
    /// </summary>
    int initialEnemyHp = 22000;
    [SerializeField] public GameObject enemy;


    private bool gameStart;
    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private global::UI UIComponent;
    private string gamenName = "[ウェーブ管理]";
    private int menuSelected;
    private GameObject Score;
    private global::Score ScoreScore;
    private Enemy enemyEnemy;
    private Spaceship enemySpaceShip;
     
    private GameObject jiki;
    private Vector2 moveToPosition;

    private IEnemyShot shot;
    private int shotStartFlame = 0;
    /// <summary>
    /// HP-ratio thresholds indexed by phase: 0.7 and 0.4 end phases 0 and 1, and 0 moves to phase 3
    /// once hp reaches zero or below. The last entry is never compared, because Update stops
    /// advancing at index 2.
    /// </summary>
    float[] NextPhaseRatio = new float[] { 0.7f,0.4f,0,-999 };
    /// <summary>
    /// Only Update raises phase. workPhase names the phase an attack coroutine belongs to, and the
    /// two differing is the signal for that coroutine to stop.
    /// </summary>
    int phase = 0; //organに引っ張られないように2重化
    int workPhase = 0;
    /// <summary>
    /// Frame lengths of the opening steps: a 100-frame pause, a 200-frame move and a 60-frame hold.
    /// Both Start and Update read these.
    /// </summary>
    int[] nextKaimakuPhaseFlame = new int[] { 100, 200,60 };
    int kaimakuPhase = 0;
    int kaimakuPhaseFlameCounter = 0;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        //参照渡し
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
        UI = GameObject.Find("UI");
        UIComponent = UI.GetComponent<global::UI>();
        menuSelected = UI.GetComponent<global::UI>().menuSelected;
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<global::Score>();

        // The player object, passed to every Shot call as its target.
        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;
        // Polls once per frame until GameStart sets gameStart; the opening, the score timer and
        // all attacks wait on this.
        while (!gameStart)
        {

            yield return new WaitForEndOfFrame();

        }

        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        enemyEnemy.StartSuddenBlink(2);
        enemyEnemy.ChangeEnemyRotation(180);

        #region 開幕イベント
        ma.OutputLog2(1, gamenName + "開幕処理開始");
        enemyEnemy.mutekiJikan = 999;
        // The wide box holds for the whole opening and goes back to ±3 just before attacks begin.
        enemyEnemy.SetMoveLimit(-999, 999, -999, 999);

        // The opening waits end early if the HP phase has already passed 1 (this wait) or 2 (the
        // later two), so the opening can be cut short.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) break;
            yield return new WaitForEndOfFrame();
        }


        {
            int MovePattern = 0;
            int MoveToFlame = nextKaimakuPhaseFlame[1];
            Vector3 MoveTo = new Vector3(0, 1.7f, 0);
            // Travel to (0, 1.7, 0) takes nextKaimakuPhaseFlame[1] = 200 frames, and the next wait
            // spans the same 200 frames before MoveStop.
            enemyEnemy.MoveFlame(MovePattern, MoveTo, 1, 1, MoveToFlame);
        }
        for (int i = 0; i < nextKaimakuPhaseFlame[1]; i++)
        {
            if (phase > 2) break;
            yield return new WaitForEndOfFrame();
        }

        enemyEnemy.MoveStop();
        for (int i = 0; i < nextKaimakuPhaseFlame[2]; i++)
        {
            if (phase > 2) break;
            yield return new WaitForEndOfFrame();
        }

        // When no wait is cut short, this runs about 100 + 200 + 60 = 360 frames after GameStart.
        ScoreScore.StartTimer();
        enemyEnemy.mutekiJikan = 0;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        ma.OutputLog2(1, gamenName + "無敵解除");

#endregion


        // Shot returns a frame count that the phases use as the cooldown to wait after firing.
        shot = enemy.GetComponent<IEnemyShot>();
        shotStartFlame = 0;
        workPhase = 0;
        // Each attack coroutine returns once phase passes workPhase. workPhase must be set before
        // each launch, or the new loop would exit at once.
        yield return StartCoroutine(Phase0());//攻撃開始

        yield return StartCoroutine(AddAttackPhase(240)); //爆散演出+休憩

        workPhase = 1;
        yield return StartCoroutine(Phase1());//攻撃開始

        enemyEnemy.ChangeBreakSpriteAndCollisopn();
        yield return StartCoroutine(AddAttackPhase(240)); //爆散演出+休憩

        workPhase = 2;
        // Phase2 runs until phase becomes 3, at an HP ratio of 0 or below, and then Start
        // finishes.
        yield return StartCoroutine(Phase2());

    }

    /// <summary>
    /// Aims with a 240-frame lap and waits 30 frames, then cycles: pattern 0 plus 20 extra frames,
    /// pattern 1, 70 frames with rotation stopped, and 30 frames of re-aim. Phase is checked after
    /// every wait, so a threshold crossed mid-cycle stops it before the next action.
    /// </summary>
    IEnumerator Phase0()
    {

        int coolTime = 0;
        int autoAimOfFramePerLap = 240;

        enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
        yield return StartCoroutine(WaitUntilNextPhase(workPhase,30));

        if (phase != this.workPhase) yield break;

        while (phase == this.workPhase)
        {
            int myCoolTime = 20;
            coolTime = shot.Shot(this.shotStartFlame, 0, phase, enemy, jiki);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime + myCoolTime));

            if (phase != this.workPhase) yield break;
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 30));

        }
    }
    IEnumerator Phase1()
    {
        //本体が横移動しながら攻撃
        int coolTime = 0;
        // These starting values are overwritten in the loop before use, where minY and maxY become
        // 1.5 and 1.8.
        float hankei = 0.5f;
        float minX = -2;
        float maxX = 2;
        float minY = 1.8f;
        float maxY = 1.5f;
        int autoAimOfFramePerLap = 240;

        enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
        yield return StartCoroutine(WaitUntilNextPhase(workPhase, 30));
        if (phase != this.workPhase) yield break;

        while (phase == this.workPhase)
        {
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            hankei = 0.5f;
            minX = -2;
            maxX = 2;
            minY = 1.5f;
            maxY = 1.8f;
            

            // A random point within radius 0.5 of the current position, bounded by the box. Its
            // travel time is coolTime - 100, so a 180-frame cooldown gives 80 frames of travel
            // inside the 180-frame wait.
            Vector2 movePoint = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            coolTime = shot.Shot(this.shotStartFlame, 0, phase, enemy, jiki);
            enemyEnemy.MoveFlame(0,movePoint, 1, 1, (coolTime - 100));

            yield return StartCoroutine(WaitUntilNextPhase(workPhase,coolTime));

            if (phase != this.workPhase) yield break;
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 30));
        }
    }
    /// <summary>
    /// Same cycle as Phase1, but travel time is coolTime - 70, so a 180-frame cooldown gives 110
    /// frames of travel.
    /// </summary>
    IEnumerator Phase2()
    {
        //本体が横移動しながら攻撃
        int coolTime = 0;
        float hankei = 0.5f;
        float minX = -2;
        float maxX = 2;
        float minY = 1.8f;
        float maxY = 1.5f;
        int autoAimOfFramePerLap = 240;

        enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
        yield return StartCoroutine(WaitUntilNextPhase(workPhase, 30));
        if (phase != this.workPhase) yield break;

        while (phase == this.workPhase)
        {
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            hankei = 0.5f;
            minX = -2;
            maxX = 2;
            minY = 1.5f;
            maxY = 1.8f;


            Vector2 movePoint = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            coolTime = shot.Shot(this.shotStartFlame, 0, phase, enemy, jiki);
            enemyEnemy.MoveFlame(0, movePoint, 1, 1, (coolTime - 70));

            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime));

            if (phase != this.workPhase) yield break;
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase,  coolTime));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 70));

            if (phase != this.workPhase) yield break;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 30));
        }
    }


    /// <summary>
    /// Advances phase at most one step per frame. If hp drops from full to 8000 at once, the ratio
    /// is 0.36: the first frame moves 0 to 1 (0.36 ≤ 0.7) and the next moves 1 to 2 (0.36 ≤ 0.4).
    /// The float casts avoid integer division, which would give 0 for any hp below 22000.
    /// </summary>
    void Update()
    {

        #region フェーズ移行処理

        if (phase < NextPhaseRatio.Length-1 && ((float)enemyEnemy.hp/ (float)initialEnemyHp) <= NextPhaseRatio[phase])
        {
            ma.OutputLog2(1, gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1) +
                ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd()+ ",プレイヤー名" + ScoreScore.GetPlayerName());
            phase++;
        }

        // Counts frames through the opening. When the counter reaches 101 it exceeds 100, so
        // kaimakuPhase becomes 1 and the counter resets. The guard is NextPhaseRatio.Length - 1 =
        // 3, so the index stays within the three opening lengths.
        if (kaimakuPhase < NextPhaseRatio.Length - 1)
        {
            kaimakuPhaseFlameCounter++;
            if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
            {
                //フェーズを進めて
                kaimakuPhase++;
                kaimakuPhaseFlameCounter = 0;
            }
        }
        #endregion


    }


    /// <summary>
    /// Sets mutekiJikan to 999, stops motion and rotation, restarts the enemy object and fades
    /// every enemy bullet. It then waits for ExplosionHalf, then stopFlame, clears mutekiJikan and
    /// pads 20 more. With 240, the pause after the explosion is 240 + 20.
    /// </summary>
    private IEnumerator AddAttackPhase(int stopFlame)
    {
        //いったん死んで復活、弾消す演出

        //無敵化
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();

        // Deactivating the object makes Unity stop coroutines running on the enemy's own
        // components before it is switched back on.
        enemy.SetActive(false);
        enemy.SetActive(true);
        GameObject[] enemyBullets;
        // Only bullets present now are faded, each over 60 frames; the fades run on this
        // component.
        enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject enemyBullet in enemyBullets)
        {
            StartCoroutine(enemyBullet.GetComponent<Bullet2>().FadeOut(60));
        }

        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        yield return new WaitForFrame(stopFlame); //弾の挙動寂しいから

        //敵の戦闘再開
        enemyEnemy.mutekiJikan = 0;
        yield return new WaitForFrame(20); //短い待ち時間を挿入

    }
    /// <summary>
    /// Same break as AddAttackPhase, but without StopAllRotation, and with a move to MoveTo after
    /// the post-explosion pause.
    /// </summary>
    private IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
    {
        //いったん死んで復活、移動して、弾けす演出

        //無敵化
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemy.SetActive(false);
        enemy.SetActive(true);
        GameObject[] enemyBullets;
        enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject enemyBullet in enemyBullets)
        {
            StartCoroutine(enemyBullet.GetComponent<Bullet2>().FadeOut(60));
        }

        yield return StartCoroutine(enemyEnemy.ExplosionHalf());

        yield return new WaitForFrame(stopFlameAfterExplosion); //爆発したあとちょっと間を開けて

        //移動開始
        {
            int MovePattern = 0;
            int MoveToFlame = flameMoveTo;
            enemyEnemy.MoveFlame(MovePattern, MoveTo, 1, 1, MoveToFlame - 0);
        }

        // Waits for the move and then stopFlameAfterInvincibleCancel. For example a 30-frame move
        // and 60 give 90 frames after the move starts.
        yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel); //弾の挙動寂しいから

        //敵の戦闘再開
        enemyEnemy.mutekiJikan = 0;
        yield return new WaitForFrame(20); //短い待ち時間を挿入

    }

    /// <summary>
    /// Yields once per frame, up to waitFlame times. The check comes before each yield, so if phase
    /// already differs from nowPhase, or waitFlame is 0 or less, it ends without yielding.
    /// </summary>
    private IEnumerator WaitUntilNextPhase(int nowPhase,int waitFlame)
    {
        for (int i = 0; i < waitFlame; i++)
        {
            if (phase != nowPhase)
            {
                //待ってる最中にフェーズ進行したら移行。
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Releases the polling loop in Start on its next frame.
    /// </summary>
    public void GameStart()
    {
        gameStart = true;

    }

    public int GetEnemyHp()
    {
        // Live enemy hp, which drops during play, unlike GetInitialEnemyHp.
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
