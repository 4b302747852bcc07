/*
 * Builds two timed bullet patterns for an enemy. Shot picks one by type, and each pattern hands a
 * series of shots to FlameShotNWay_StartCoroutine on the Enemy component of the same object,
 * giving each shot its start frame, jiki, a fourth argument of 100 plus a counter and a speed
 * value. Each pattern advances flame past its last shot and returns it, so a caller can chain the
 * next pattern after it. Start must run first to fetch the Enemy component.
 */
using UnityEngine;

/// <summary>
/// 0_01で使われるショットたち。
/// </summary>
public class EnemyShot0_01 : MonoBehaviour, IEnemyShot
{
    Enemy enemyEnemy;
    Manager ma;
    // Start is called before the first frame update
    void Start()
    {
        enemyEnemy = this.GetComponent<Enemy>();
        ma = Manager.GetInstance().GetComponent<Manager>();
    }

    /// <summary>
    /// ショットを撃つ
    /// </summary>
    /// <param name="flame">*タイミング</param>
    /// <param name="type">使用するショットの種類</param>
    /// <param name="phase">*フェイズ情報</param>
    /// <param name="shotFrom">*ショット出所</param>
    /// <param name="jiki">*自機情報</param>
    /// <returns>*次のタイミング向けに足して更新</returns>
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        if (type == 0)
        {
            flame = Shot02A(flame, phase, shotFrom, jiki);
        }
        else if (type == 1)
        {
            flame = Shot02B(flame, phase, shotFrom, jiki);
        }
        else
        {
            // Any type other than 0 or 1 throws an exception whose message names this class, the
            // method and the rejected type.
            throw new System.Exception("[" + GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
        }

        return flame;
    }

    /// <summary>
    /// ショット0_01_A
    /// </summary>
    int Shot02A(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float speed = 2.00f;

        float speedPla;
        int ookisa;
        int stayBefore;
        int rensya = 1;
        int delay = 10;

        int shotCount;
        int shotLoop;
        // Phases 0 and 1 have their own settings. Every other phase value uses the last branch,
        // which also repeats the whole pattern twice.
        if (phase == 0)
        {
            shotCount = 4;

            speed = 1.6f;

            speedPla = 0.3f;
            stayBefore = 8;
            ookisa = 90;

            shotLoop = 1;
        }
        else if (phase == 1)
        {
            shotCount = 7;

            speed = 1.2f;

            speedPla = 0.3f;
            stayBefore = 6;
            ookisa = 70;

            shotLoop = 1;
        }
        else
        {
            shotCount = 4;

            speed = 2.0f;

            speedPla = 0.4f;
            stayBefore = 6;
            ookisa = 20;

            shotLoop = 2;
        }

        // Each batch fires shotCount shots stayBefore frames apart, with speeds rising by
        // speedPla, then waits ookisa frames. Three batches plus 50 frames make one loop. Phase 0:
        // 4 shots at 1.6, 1.9, 2.2 and 2.5 span 32 frames plus 90, so one loop advances flame by
        // 416. Phase 1 gives 386, and phase 2 gives 2 × 182 = 364.
        for (int shotLoopCounter = 0; shotLoopCounter < shotLoop; shotLoopCounter++)
        {
            for (int bulletImageMaxMinCounter = 0; bulletImageMaxMinCounter < 3; bulletImageMaxMinCounter++)
            {
                for (int bulletImageCounter = 0; bulletImageCounter < shotCount; bulletImageCounter++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    710,
                    4,
                    100 + bulletImageCounter,
                    new Vector3(40.0f, 40.0f, 1.0f),
                    1.0f,
                    this.gameObject,
                    null,
                    null,
                    jiki, new Vector3(0, 0, 0), 0.0f, 0,
                    10,
                    speed + bulletImageCounter * speedPla,
                    1, 10.0f, rensya, delay);
                    flame = flame + stayBefore;
                }
                flame = flame + ookisa;
            }
            flame = flame + 50;
        }

        return flame;
    }
    public int Shot02B(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float speed = 1.5f;

        float subSpeed = 1.5f;
        int rensya = 1;
        int delay = 10;

        int shotLoop;
        // Phase 0 fires 10 shots and every other phase fires 15. All start at speed 1.5 and rise
        // by 0.4 per shot.
        if (phase == 0)
        {
            shotLoop = 10;

            speed = 1.5f;

            subSpeed = 0.4f;
        }
        else if (phase == 1)
        {
            shotLoop = 15;

            speed = 1.5f;

            subSpeed = 0.4f;
        }
        else
        {
            shotLoop = 15;

            speed = 1.5f;

            subSpeed = 0.4f;
        }

        // Shots are 8 frames apart with speed 1.5 + 0.4 × counter. Phase 0 ends at 5.1 after 80
        // frames; the 15-shot phases end at 7.1 after 120 frames.
        for (int shotLoopCounter = 0; shotLoopCounter < shotLoop; shotLoopCounter++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            5,
            100 + shotLoopCounter,
            new Vector3(40.0f, 40.0f, 1.0f),
            1.0f,
            this.gameObject,
            null,
            null,
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            20,
            speed + (shotLoopCounter * subSpeed),
            1, 10.0f, rensya, delay);
            flame = flame + 8;
        }

        // Phases 1 and 2 add three shots at the next speed, 1.5 + 15 × 0.4 = 7.5, taking 24 more
        // frames. A phase value above 2 gets only the 15-shot run.
        if (phase == 1 || phase == 2)
        {
            for (int counter = 0; counter < 3; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                5,
                100 + counter,
                new Vector3(40.0f, 40.0f, 1.0f),
                1.0f,
                this.gameObject,
                null,
                null,
                jiki, new Vector3(0, 0, 0), 0.0f, 0,
                20,
                speed + (shotLoop * subSpeed),
                1, 10.0f, rensya, delay);
                flame = flame + 8;
            }
        }

        if (phase == 2)
        {
            // Four shots, each slower than the last by speed: 7.5, 6.0, 4.5 and 3.0 over 32
            // frames, then a 10-frame gap.
            for (int counter = 0; counter < 4; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                5,
                100 + counter,
                new Vector3(40.0f, 40.0f, 1.0f),
                1.0f,
                this.gameObject,
                null,
                null,
                jiki, new Vector3(0, 0, 0), 0.0f, 0,
                20,
                speed + (shotLoop * subSpeed) - (counter * speed),
                1, 10.0f, rensya, delay);
                flame = flame + 8;
            }
            flame = flame + 10;

            // Three closing shots at 2.65, 2.4 and 2.15, with gaps of 16, 21 and 26 frames. Phase
            // 2 therefore advances flame by 120 + 24 + 42 + 63 = 249 in total.
            for (int counter = 0; counter < 3; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                5,
                100 + counter,
                new Vector3(40.0f, 40.0f, 1.0f),
                1.0f,
                this.gameObject,
                null,
                null,
                jiki, new Vector3(0, 0, 0), 0.0f, 0,
                20,
                2.65f - (0.25f * counter),
                1, 10.0f, rensya, delay);
                flame = flame + 16 + counter * 5;
            }
        }

        return flame;
    }
}
