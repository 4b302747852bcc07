/*
 * Queues a fan-and-sweep pattern or a rotating stream for an enemy through the Enemy component and
 * returns the advanced frame counter. For phases 0 to 2, Shot picks by phase alone and calls
 * ShotA. For any other phase it calls ShotA_phase2 and sets the turning direction from type, so no
 * type value is rejected. ShotA builds groups, each a sweep of growing shots one frame apart
 * followed by wide fans queued on a single frame. Fan angles are either mirrored between groups or
 * offset from the direction to jiki. Start stores the Enemy and Spaceship components, and every
 * shot goes through the Enemy one.
 */
using UnityEngine;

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
        // type is read only when phase is outside 0..2: type 0 passes true for isTokeimawari, and
        // every other type passes false.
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
    /// shots all on the same frame, then waits groupGap frames.
    /// </summary>
    public int ShotA(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {

        float speed;
        int rensya = 1;
        int delay = 0;
        int shotCount;
        float startKakudo, endKakudo, minOokisa, maxOokisa;
        int groupCount, groupGap;
        // Any rank other than 0 or 1 takes the last settings. Only ranks 0, 1 and 2 reach a firing
        // loop below, so a direct call with another rank queues nothing and returns flame
        // unchanged.
        if (rank == 0)
        {
            speed = 1.0f;
            shotCount = 30;
            startKakudo = 165f;
            endKakudo = 220f;
            minOokisa = 20f;
            maxOokisa = 80f;
            groupCount = 6;
            groupGap = 70;
        }
        else if (rank == 1)
        {
            speed = 1.4f;
            shotCount = 30;
            startKakudo = 150f;
            endKakudo = 190f;
            minOokisa = 20f;
            maxOokisa = 150f;
            groupCount = 3;
            groupGap = 50;
        }
        else
        {
            speed = 1.0f;
            shotCount = 30;
            startKakudo = 130f;
            endKakudo = 210f;
            minOokisa = 15f;
            maxOokisa = 300f;
            groupCount = 4;
            groupGap = 115;
        }
        // Per-shot angle and size steps across shotCount. Rank 0 gives 55/30 ≈ 1.83 degrees and
        // 60/30 = 2 size, rank 1 gives 40/30 ≈ 1.33 and 130/30 ≈ 4.33, and rank 2 gives 80/30 ≈
        // 2.67 and 285/30 = 9.5.
        float kakudoStep = (endKakudo - startKakudo) / shotCount;
        float ookisaPla = (maxOokisa - minOokisa) / shotCount;
        // Ranks 0 and 2 use fixed angles. Each group takes 30 frames of sweep plus groupGap, so
        // rank 0 adds 6 * 100 = 600 frames and rank 2 adds 4 * 145 = 580.
        if (rank == 0 || rank == 2)
        {
            for (int i = 0; i < groupCount; i++)
            {
                for (int j = 0; j < shotCount; j++)
                {
                    // The sweep angle startKakudo + 30 * kakudoStep equals endKakudo because
                    // shotCount is 30 in every rank, so all 30 shots take one angle. The frame
                    // argument 30 - j falls from 30 to 1 as flame rises by one per shot, and sizes
                    // grow from minOokisa by ookisaPla.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        500 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        startKakudo + 30 * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        30 - j,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                    flame++;
                }
                // Fan: j runs from 0 to shotCount inclusive, so 31 shots are queued on the same
                // flame. Angles go from startKakudo to startKakudo + 30 * kakudoStep, and sizes
                // from minOokisa up to maxOokisa.
                for (int j = 0; j <= shotCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                                        flame,
                                        bulletSyurui: 720,
                                        4,
                                        1000 - j,
                                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                                        1f,
                                        shotFrom: this.gameObject,
                                        null,
                                        startKakudo + j * kakudoStep,
                                        jiki,
                                        new(0f, 0f, 0f),
                                        0,
                                        0,
                                        30,
                                        speed,
                                        1,
                                        10f,
                                        rensya,
                                        delay);
                }
                flame += groupGap;
                // Mirror about 180 degrees for the next group. In rank 0 the range 165..220
                // becomes 195..140. The end angle must be computed before startKakudo is
                // overwritten, and kakudoStep is negated so the sweep runs back.
                endKakudo = 180f - startKakudo + 180f;
                startKakudo = 180f - startKakudo + 180f;
                // With the step negated each group, rank 0 alternates between a fan of 165 to 220
                // with its sweep at 220 and a fan of 195 down to 140 with its sweep at 140.
                kakudoStep = kakudoStep * (-1f);
            }
        }
        if (rank == 1)
        {
            // Rank 1 aims relative to the direction from this GameObject to jiki, taken once. The
            // i * 30 term turns the whole pattern by 30 degrees per group.
            float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, jiki);
            for (int i = 0; i < groupCount; i++)
            {
                for (int j = 0; j < shotCount; j++)
                {
                    // The sweep angle toJikiKakudo - 40 + i * 30 + 30 * kakudoStep works out to
                    // toJikiKakudo + i * 30, since 30 * kakudoStep is 40 in rank 1.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        500 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + i * 30 + 30f * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        30 - j,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                    flame++;
                }
                for (int j = 0; j <= shotCount; j++)
                {
                    // Five fans of 31 shots, all on the same flame, each spanning 40 degrees.
                    // Relative to toJikiKakudo + i * 30 they start at -40, -110, -180, +30 and
                    // +100, which puts 70 degrees between fan starts.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + i * 30 + j * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                }
                for (int j = 0; j <= shotCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f - 70 + i * 30 + j * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                }
                for (int j = 0; j <= shotCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f - 140 + i * 30 + j * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                }
                for (int j = 0; j <= shotCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + 70 + i * 30 + j * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                }
                for (int j = 0; j <= shotCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        4,
                        1000 - j,
                        new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo - 40f + 140 + i * 30 + j * kakudoStep,
                        jiki,
                        new(0f, 0f, 0f),
                        0,
                        0,
                        30,
                        speed,
                        1,
                        10f,
                        rensya,
                        delay);
                }
                // Each rank-1 group takes 30 + 50 frames, 240 in all.
                flame += groupGap;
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
        float minOokisa = 20.0f;
        float ookisaPla = 5;
        float toJikiKakudo = 180;
        float kakudoStep = 2f;
        // それぞれの速度を揃える
        float speed = 1.5f;
        // The aim starts at the direction from this GameObject to jiki and turns 2 degrees after
        // every shot. Across 50 shots the last one is 98 degrees from the start.
        float toJikiKakudoPlus = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, jiki);
        for (int i = 0; i < 5; i++)
        {
            // Speed resets at the start of each run and rises 0.1 per shot, from 1.5 to 2.4. Size
            // rises 5 per shot, from 20 to 65.
            speed = 1.5f;
            for (int j = 0; j < 10; j++)
            {

                // Writes the inner index and the current angle to the Unity console for every
                // shot.
                Debug.Log("i=" + j + " toJikiKakudo=" + toJikiKakudoPlus.ToString("0.000"));
                // Each call queues 12 ways with a spread value of 30 at the current angle, with
                // null in the jiki position.
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    bulletSyurui: 710,
                    4,
                    500 - j,
                    new((minOokisa + j * ookisaPla), minOokisa + j * ookisaPla, 1f),
                    1f,
                    shotFrom: this.gameObject,
                    null,
                    toJikiKakudoPlus,
                    null,
                    null,
                    0,
                    0,
                    0,
                    speed,
                    12,
                    30f,
                    1,
                    10);
                speed += 0.1f;
                toJikiKakudo = toJikiKakudo + kakudoStep;
                toJikiKakudoPlus = toJikiKakudoPlus + (isTokeimawari ? -2f : 2f);
                flame += 3;
            }
        }
        // Returns flame + 150, because 50 shots each add 3 frames.
        return flame;
    }
}
