/*
 * Drives a three-phase boss fight for one enemy: Start waits for GameStart, plays the opening,
 * then runs Phase0, Phase1 and Phase2 with an explosion break before the second and third. Update
 * advances the shared phase counter as enemy HP falls to 70%, 40% and 0%. Each attack coroutine
 * loops only while phase equals the workPhase Start set for it, and WaitUntilNextPhase cuts waits
 * short on a phase change. Compared with Game0_01, aim turns faster in the first two phases,
 * Phase1 moves between shots, and Phase2 fires both patterns while moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Game0_02 : MonoBehaviour, IGame
{
    int initialEnemyHp = 22000;
    [SerializeField] public GameObject enemy;


    private bool gameStart;
    private GameObject manager;
    private Manager ma;
    private GameObject UI;
    private global::UI UIComponent;
    private string gamenName = "[ウェーブ管理]";
    private GameObject Score;
    private global::Score ScoreScore;
    private Enemy enemyEnemy;
    private Spaceship enemySpaceShip;
     
    private GameObject jiki;
    private Vector2 moveToPosition;

    private IEnemyShot shot;
    private int shotStartFlame = 0;
    /// <summary>
    /// HP-ratio thresholds by phase. The last entry is never read, because Update only compares
    /// while phase is below 3.
    /// </summary>
    float[] NextPhaseRatio = new float[] { 0.7f,0.4f,0,-999 };
    /// <summary>
    /// Only Update raises phase; an attack stops when phase no longer equals its workPhase.
    /// </summary>
    int phase = 0; //organに引っ張られないように2重化
    int workPhase = 0;
    /// <summary>
    /// Opening lengths in frames, read by both Start and Update.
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
        Score = GameObject.Find("Score");
        ScoreScore = Score.GetComponent<global::Score>();

        jiki = GameManager.GetInstance().player;

        ma.OutputLog2(1, gamenName + "敵を取得した " + enemy.name);
        enemyEnemy = enemy.GetComponent<Enemy>();
        enemySpaceShip = enemy.GetComponent<Spaceship>();
        enemyEnemy.hp = initialEnemyHp;
        enemyEnemy.maxHp = initialEnemyHp;
        // Polls each frame until GameStart sets gameStart.
        while (!gameStart)
        {

            yield return new WaitForEndOfFrame();

        }

        enemyEnemy.SetMoveLimit(-3,3,-3,3);
        enemyEnemy.StartSuddenBlink(2);
        enemyEnemy.ChangeEnemyRotation(180);

        #region 開幕イベント
        ma.OutputLog2(1, gamenName + "開幕処理開始");
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.SetMoveLimit(-999,999,-999,999);

        // Opening waits end early once the HP phase passes 1 or 2.
        for (int i = 0; i < nextKaimakuPhaseFlame[0]; i++)
        {
            if (phase > 1) break;
            yield return new WaitForEndOfFrame();
        }


        {
            int MovePattern = 0;
            int MoveToFlame = nextKaimakuPhaseFlame[1];
            Vector3 MoveTo = new Vector3(0, 1.7f, 0);
            // Travel takes 200 frames, matching the wait that follows before MoveStop.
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

        // About 360 frames after GameStart when no opening wait is cut short.
        ScoreScore.StartTimer();
        enemyEnemy.mutekiJikan = 0;
        enemyEnemy.SetMoveLimit(-3, 3, -3, 3);
        ma.OutputLog2(1, gamenName + "無敵解除");

#endregion


        shot = enemy.GetComponent<IEnemyShot>();
        shotStartFlame = 0;
        workPhase = 0;
        // workPhase is set before each attack so its loop condition holds; the breaks run between
        // phases.
        yield return StartCoroutine(Phase0());//攻撃開始

        yield return StartCoroutine(AddAttackPhase(240)); //爆散演出+休憩

        workPhase = 1;
        yield return StartCoroutine(Phase1());//攻撃開始

        enemyEnemy.ChangeBreakSpriteAndCollisopn();
        yield return StartCoroutine(AddAttackPhase(240)); //爆散演出+休憩

        workPhase = 2;
        yield return StartCoroutine(Phase2());
        
    }

    /// <summary>
    /// Aims with a 120-frame lap and waits 50 frames, then cycles. Pattern 1 fires and rotation
    /// freezes at once, so the whole cooldown is spent with a fixed facing. Then the enemy re-aims
    /// for 100 frames. With a 60-frame cooldown, each cycle lasts 160 frames.
    /// </summary>
    IEnumerator Phase0()
    {
        int coolTime = 0;
        int autoAimOfFramePerLap = 120;

        enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);

        int myCoolTime = 50;
        yield return StartCoroutine(WaitUntilNextPhase(workPhase,myCoolTime));

        if (phase != this.workPhase) yield break;

        while (phase == this.workPhase)
        {
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime));

            if (phase != this.workPhase) yield break;

            myCoolTime = 100;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, myCoolTime));
        }
    }
    /// <summary>
    /// Fires pattern 1 with rotation frozen, waits the cooldown, then re-aims while moving. Phase
    /// is checked after each wait.
    /// </summary>
    IEnumerator Phase1()
    {

        int coolTime = 0;
        float hankei = 0.5f;
        float minX = -2;
        float maxX = 2;
        float minY = 1.8f;
        // The loop overwrites these starting values, and hankei becomes 0.3 there.
        float maxY = 1.5f;
        int autoAimOfFramePerLap = 120;

        enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
        int myCoolTime = 50;
        yield return StartCoroutine(WaitUntilNextPhase(workPhase, myCoolTime));
        if (phase != this.workPhase) yield break;

        while (phase == this.workPhase)
        {
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            enemyEnemy.StopAllRotation();
            yield return StartCoroutine(WaitUntilNextPhase(workPhase,  coolTime));
            if (phase != this.workPhase) yield break;

            myCoolTime = 30;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);
            hankei = 0.3f;
            minX = -2;
            maxX = 2;
            minY = 1.5f;
            maxY = 1.8f;
            // Radius 0.3 around the current position, with x in -2..2 and y in 1.5..1.8. Travel
            // takes 30 frames, matching the 30-frame wait; the extra 10 frames give 40 frames
            // between the cooldown and the next shot.
            Vector2 movePoint = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            enemyEnemy.MoveFlame(0, movePoint, 1, 1, (myCoolTime));

            yield return StartCoroutine(WaitUntilNextPhase(workPhase, myCoolTime));
            if (phase != this.workPhase) yield break;

            yield return StartCoroutine(WaitUntilNextPhase(workPhase, 10));

        }
    }
    /// <summary>
    /// A do-while loop, so the first shot fires even if phase already passed workPhase; the wait
    /// that follows then returns at once and the check exits.
    /// </summary>
    IEnumerator Phase2()
    {
        //本体が横移動しながら攻撃
        int coolTime = 0;
        int myCoolTime;
        float hankei = 0.5f;
        float minX = -2;
        float maxX = 2;
        float minY = 1.8f;
        float maxY = 1.5f;

        do
        {
            int autoAimOfFramePerLap = 240;
            enemyEnemy.StartAutoAimToPlayer(autoAimOfFramePerLap);

            hankei = 0.5f;
            minX = -2;
            maxX = 2;
            minY = 1.5f;
            maxY = 1.8f;
            Vector2 movePoint = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            myCoolTime = 20;

            // Travel time equals the cooldown, and the wait adds 20. A 90-frame cooldown gives a
            // 90-frame move inside a 110-frame wait.
            coolTime = shot.Shot(this.shotStartFlame, 0, phase, enemy, jiki);
            enemyEnemy.MoveFlame(0, movePoint, 1, 1, (coolTime));

            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime + myCoolTime));

            if (phase != this.workPhase) yield break;

            hankei = 0.5f;
            minX = -2;
            maxX = 2;
            minY = 1.5f;
            maxY = 1.8f;
            movePoint = ma.RanadomHankei(enemy.transform.position, hankei, minX, maxX, minY, maxY);
            myCoolTime = 100;

            // A fresh random point, then pattern 1 with a cooldown + 100 wait. Here only the loop
            // condition checks phase.
            coolTime = shot.Shot(this.shotStartFlame, 1, phase, enemy, jiki);
            enemyEnemy.MoveFlame(0, movePoint, 1, 1, (coolTime));
            yield return StartCoroutine(WaitUntilNextPhase(workPhase, coolTime + myCoolTime));

        } while (phase == this.workPhase);
    }


    /// <summary>
    /// At most one phase step per frame. Float division gives the ratio; for example, 15400 / 22000
    /// = 0.7 moves phase 0 to 1.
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

        // Steps kaimakuPhase each time the counter exceeds the current opening length. With 100,
        // that happens on frame 101, and the counter resets. The guard value 3 keeps the index
        // inside the array.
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
    /// Sets mutekiJikan to 999, halts the enemy, restarts its object and fades the current enemy
    /// bullets over 60 frames. It then waits for ExplosionHalf and stopFlame, clears mutekiJikan
    /// and pads 20 frames.
    /// </summary>
    private IEnumerator AddAttackPhase(int stopFlame)
    {
        //いったん死んで復活、弾消す演出

        //無敵化
        enemyEnemy.mutekiJikan = 999;
        enemyEnemy.MoveStop();
        enemyEnemy.StopAllRotation();

        // Deactivation stops coroutines running on the enemy's components before reactivation.
        enemy.SetActive(false);
        enemy.SetActive(true);
        GameObject[] enemyBullets;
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
    /// Like AddAttackPhase, but rotation is not stopped, and a move toward MoveTo over flameMoveTo
    /// frames starts after the post-explosion pause.
    /// </summary>
    private IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion,Vector3 MoveTo,int flameMoveTo,int stopFlameAfterInvincibleCancel)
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
            enemyEnemy.MoveFlame(MovePattern, MoveTo, 1, 1, MoveToFlame-0);
        }

        yield return new WaitForFrame(stopFlameAfterExplosion+ stopFlameAfterInvincibleCancel); //弾の挙動寂しいから

        //敵の戦闘再開
        enemyEnemy.mutekiJikan = 0;
        yield return new WaitForFrame(20); //短い待ち時間を挿入

    }

    /// <summary>
    /// Yields once per frame, up to waitFlame times, checking phase before each yield. It ends
    /// without yielding when phase already differs or waitFlame is 0 or less.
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
    /// Lets Start leave its polling loop on the next frame.
    /// </summary>
    public void GameStart()
    {
        gameStart = true;

    }

    public int GetEnemyHp()
    {
        // Current enemy hp, against which callers can compare GetInitialEnemyHp.
        return enemyEnemy.hp;
    }

    public int GetInitialEnemyHp()
    {
        return initialEnemyHp;
    }
}
