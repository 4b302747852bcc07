using UnityEngine;

/// <summary>
/// Attack routine that picks its pattern by phase. For phases 0 to 2 the type argument is ignored.
/// Other phases use a rotating stream whose direction comes from type.
/// </summary>
public class Enemy002_2Shot : MonoBehaviour, IEnemyShot
{

    Enemy enemyEnemy;

    Spaceship enemySpaceship;
    void Start()
    {
        this.enemyEnemy = this.GetComponent<Enemy>();
        this.enemySpaceship = this.GetComponent<Spaceship>();
    }

    /// <summary>
    /// 敵の弾幕生成用関数
    /// </summary>
    /// <param name="shotFrom">撃ち出す場所</param>
    /// <param name="flame">弾幕発生の順序に使用するフレーム数</param>
    /// <param name="jiki">アイカ</param>
    /// <param name="type">撃つ弾幕の型。この敵には0か1の2パターンが存在する</param>
    /// <param name="phase">発生時点のフェーズ。0～2が存在</param>
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        // Every phase from 0 to 2 takes ShotA regardless of type. Only other phase values reach
        // ShotA_phase2.
        if (phase == 0 || phase == 1 || phase == 2)
        {
            flame = this.ShotA(flame, phase, shotFrom, jiki);
        }
        else if (type == 0)
        {
            flame = this.ShotA_phase2(flame, phase, shotFrom, jiki, true);
        }
        else
        {
            flame = this.ShotA_phase2(flame, phase, shotFrom, jiki, false);
        }
        return flame;
    }
    /// <summary>
    /// rank is the phase. Each group fires one sweep of 30 shots one frame apart and one fan of 31
    /// shots all on the same frame, then waits exitComplexCost frames.
    /// </summary>
    public int ShotA(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {

        float stateProxyPlus;
        int enCodeProxyPlus = 1;
        int failedEventPlus = 0;
        int lastUDALastBlock;
        float rweAddHeadRank, kiyohimiTohoKakudoFPlus, cowDownLag, toJikiKakudoPlus;
        int bbfClearPlus, exitComplexCost;
        if (rank == 0)
        {
            stateProxyPlus = 1.0f;
            lastUDALastBlock = 30;
            rweAddHeadRank = 165f;
            kiyohimiTohoKakudoFPlus = 220f;
            cowDownLag = 20f;
            toJikiKakudoPlus = 80f;
            bbfClearPlus = 6;
            exitComplexCost = 70;
        }
        else if (rank == 1)
        {
            stateProxyPlus = 1.4f;
            lastUDALastBlock = 30;
            rweAddHeadRank = 150f;
            kiyohimiTohoKakudoFPlus = 190f;
            cowDownLag = 20f;
            toJikiKakudoPlus = 150f;
            bbfClearPlus = 3;
            exitComplexCost = 50;
        }
        else
        {
            stateProxyPlus = 1.0f;
            lastUDALastBlock = 30;
            rweAddHeadRank = 130f;
            kiyohimiTohoKakudoFPlus = 210f;
            cowDownLag = 15f;
            toJikiKakudoPlus = 300f;
            bbfClearPlus = 4;
            exitComplexCost = 115;
        }
        // Angle step per shot across the sweep. In rank 0 it is (220-165)/30 ≈ 1.83 degrees.
        float D = (kiyohimiTohoKakudoFPlus - rweAddHeadRank) / lastUDALastBlock;
        // Size step per shot. In rank 0 it is (80-20)/30 = 2, so sizes run from 20 to 78 in the
        // sweep and up to 80 in the fan.
        float toJikiKakudoType = (toJikiKakudoPlus - cowDownLag) / lastUDALastBlock;
        // Ranks 0 and 2 use fixed angles that are mirrored after each group. Rank 1 aims relative
        // to the player.
        if (rank == 0 || rank == 2)
        {
            for (int i = 0; i < bbfClearPlus; i++)
            {
                for (int j = 0; j < lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        500 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        rweAddHeadRank + 30 * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        30 - j,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                    flame++;
                }
                // The bound is inclusive, so the fan has 31 shots, one more than the sweep. The
                // fan does not advance flame, so all its shots share one frame.
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                                        flame,
                                        bulletSyurui: 720,
                                        4,
                                        1000 - j,
                                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                                        1f,
                                        shotFrom: this.gameObject,
                                        null,
                                        rweAddHeadRank + j * D,
                                        jiki,
                                        new(0f, 0f, 0f),
                                        0,
                                        0,
                                        30,
                                        stateProxyPlus,
                                        1,
                                        10f,
                                        enCodeProxyPlus,
                                        failedEventPlus);
                }
                flame += exitComplexCost;
                // Mirror about 180 degrees for the next group. In rank 0 the range 165..220
                // becomes 195..140. The end angle must be computed before rweAddHeadRank is
                // overwritten, and D is negated so the sweep runs back.
                kiyohimiTohoKakudoFPlus = 180f - rweAddHeadRank + 180f;
                rweAddHeadRank = 180f - rweAddHeadRank + 180f;
                D = D * (-1f);
            }
        }
        if (rank == 1)
        {
            // Read once. Every group in rank 1 is placed relative to the player's position at the
            // moment of scheduling.
            float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, jiki);
            // Each of the three groups shifts 30 degrees further around. It adds four extra fans
            // at -70, -140, +70 and +140 degrees from the main one.
            for (int i = 0; i < bbfClearPlus; i++)
            {
                for (int j = 0; j < lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        500 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + i * 30 + 30f * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        30 - j,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                    flame++;
                }
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + i * 30 + j * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                }
                // The extra fans share the frame of the main fan because flame is not advanced
                // between them.
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f - 70 + i * 30 + j * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                }
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f - 140 + i * 30 + j * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                }
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + 70 + i * 30 + j * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                }
                for (int j = 0; j <= lastUDALastBlock; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + 140 + i * 30 + j * D,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        stateProxyPlus,
                        1,
                        10f,
                        enCodeProxyPlus,
                        failedEventPlus);
                }
                flame += exitComplexCost;
            }
        }
        return flame;
    }
    /// <summary>
    /// Rotating stream: five runs of ten shots three frames apart, 150 frames in total. The aim
    /// turns by 2 degrees per shot, clockwise when isTokeimawari is set, and keeps turning across
    /// runs. toJikiKakudo is not read in this routine.
    /// </summary>
    public int ShotA_phase2(int flame, int phase, GameObject shotFrom, GameObject jiki, bool isTokeimawari)
    {
        float cowDownLag = 20.0f;
        float toJikiKakudoType = 5;
        float toJikiKakudo = 180;
        float kiyohimiTohoIndexSimMed = 2f;
        // それぞれの速度を揃える
        float stateProxyPlus = 1.5f;
        float toJikiKakudoPlus = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, jiki);
        for (int i = 0; i < 5; i++)
        {
            // Speed resets at the start of each run and rises by 0.1 per shot, so each run goes
            // from 1.5 to about 2.4.
            stateProxyPlus = 1.5f;
            for (int j = 0; j < 10; j++)
            {

                // Logs once per shot, 50 lines per call.
                Debug.Log("i=" + j + " toJikiKakudo=" + toJikiKakudoPlus.ToString("0.000"));
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    bulletSyurui: 710,
                    4,
                    500 - j,
                    new((cowDownLag + j * toJikiKakudoType), cowDownLag + j * toJikiKakudoType, 1f),
                    1f,
                    shotFrom: this.gameObject,
                    null,
                    toJikiKakudoPlus,
                    null,
                    null,
                    0,
                    0,
                    0,
                    stateProxyPlus,
                    12,
                    30f,
                    1,
                    10);
                stateProxyPlus += 0.1f;
                toJikiKakudo = toJikiKakudo + kiyohimiTohoIndexSimMed;
                toJikiKakudoPlus = toJikiKakudoPlus + (isTokeimawari ? -2f : 2f);
                flame += 3;
            }
        }
        return flame;
    }
}
