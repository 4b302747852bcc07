/*
 * Queues one of two bullet patterns for an enemy through the Enemy component and returns the frame
 * counter moved past it, so patterns can be chained. Shot picks ShotA for type 0 and ShotB for
 * type 1, and throws for any other type. ShotA fires three bursts of four shots whose spacing,
 * speeds and size depend on phase. ShotB fires a run of shots that grow in size and speed, adds
 * extra shots in phases 1 and 2, and adds a shrinking tail in phase 2. Both use the Enemy
 * reference that Start stores, so Start must run before Shot.
 */
using System;
using UnityEngine;

public class Enemy001_2Shot : MonoBehaviour, IEnemyShot
{
    Enemy enemyEnemy;
    // Start is called before the first frame update
    void Start()
    {
        this.enemyEnemy = this.GetComponent<Enemy>();
    }

    /// <summary>
    /// 敵の弾幕生成用関数
    /// </summary>
    /// <param name="shotFrom">撃ち出す場所</param>
    /// <param name="flame">弾幕発生の順序に使用するフレーム数</param>
    /// <param name="jiki">アイカ</param>
    /// <param name="type">撃つ弾幕の型。この敵には0か1の2パターンが存在する</param>
    /// <param name="phase">発生時点のフェーズ</param>
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        if (type == 0)
        {
            flame = this.ShotA(flame, phase, shotFrom, jiki);
        }
        else if (type == 1)
        {
            flame = this.ShotB(flame, phase, shotFrom, jiki);
        }
        else
        {
            // Any type other than 0 or 1 throws before anything is queued, naming the class, the
            // method and the bad value.
            throw new Exception($"[{this.GetType().FullName}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}] typeが不正です type={type}");
        }

        return flame;
    }

    /// <summary>
    /// Schedules four-shot bursts whose speed grows by speedPla per shot. In phase 0
    /// the burst values are 2.0, 2.3, 2.6 and 2.9.
    /// </summary>
    private int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float speed = 2f;
        float speedPla;
        int burstGap, shotLoop;
        int rensya = 1;
        int delay = 10;
        int shotCount;
        // Any phase other than 0 or 1 takes the last branch here and the final else block below,
        // so it behaves like phase 2.
        if (phase == 0)
        {
            shotCount = 4;
            speed = 2f;
            speedPla = 0.3f;
            burstGap = 70;
            shotLoop = 1;
        }
        else if (phase == 1)
        {
            shotCount = 4;
            speed = 2f;
            speedPla = 0.2f;
            burstGap = 30;
            shotLoop = 1;
        }
        else
        {
            shotCount = 4;
            speed = 2f;
            speedPla = 0.4f;
            burstGap = 20;
            shotLoop = 2;
        }
        if (phase == 0)
        {
            // Phase 0 runs once (shotLoop 1): three bursts of four shots nine frames apart. Each
            // burst is followed by 70 frames, then 50 more at the end, so 3*(36+70)+50 = 368
            // frames.
            for(int i = 0; i < shotLoop; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < shotCount; k++)
                    {
                        // bulletOrder counts down from 100 to 97 within a burst. Phase 0 shoots
                        // from this component's own GameObject, while phases 1 and 2 pass the
                        // shotFrom argument.
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 1,
                        bulletOrder: (100 - k),
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new(0f, 0f, 0f),
                        0f,
                        frame: 0,
                        reachMaxSpeedFlame: 30,
                        speed + k * speedPla,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                        flame += 9;
                    }
                    flame += burstGap;
                }
                flame += 50;
            }
        }
        else if (phase == 1)
        {
            // Phase 1: speeds 2.0, 2.2, 2.4 and 2.6, seven frames apart. Each burst takes 28 + 30
            // frames, so 3 * 58 + 40 = 214 frames in all.
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < shotCount; k++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    bulletSyurui: 710,
                    bulletIro: 1,
                    bulletOrder: (100 - k),
                    new(40f, 40f, 1f),
                    1f,
                    shotFrom: shotFrom,
                    null,
                    null,
                    jiki,
                    new(0f, 0f, 0f),
                    0f,
                    frame: 0,
                    reachMaxSpeedFlame: 15,
                    speed + k * speedPla,
                    wayKazu: 1,
                    wayHirosa: 10f,
                    rensya,
                    delay);
                    flame += 7;
                }
                flame += burstGap;
            }
            flame += 40;
        }
        else
        {
            float ookisa;
            // Phase 2 reads shotFrom.name, so shotFrom must not be null here. The point named
            // shotPoint11 gets size 50, and any other point gets 30.
            if (shotFrom.name == "shotPoint11")
            {
                ookisa = 50f;
            }
            else
            {
                ookisa = 30f;
            }
            for (int j = 0; j < 3; j++)
            {

                for (int k = 0; k < shotCount; k++)
                {
                    // Every phase-2 shot uses a fixed speed of 3 rather than speed + k * speedPla,
                    // with wayKazu 3 and wayHirosa 60. Each burst takes 4 * 15 + 20 frames, so 3 *
                    // 80 + 40 = 280 in all.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    bulletSyurui: 710,
                    bulletIro: 1,
                    bulletOrder: (100 - k),
                    new(ookisa, ookisa, 1f),
                    1f,
                    shotFrom: shotFrom,
                    null,
                    null,
                    jiki,
                    new(0f, 0f, 0f),
                    0f,
                    frame: 0,
                    reachMaxSpeedFlame: 15,
                    speed: 3f,
                    wayKazu: 3,
                    wayHirosa: 60f,
                    rensya,
                    delay);
                    flame += 15;
                }
                flame += burstGap;
            }
            flame += 40;
        }

        // Returns flame + 368, + 214 or + 280 for phases 0, 1 and 2.
        return flame;

    }

    /// <summary>
    /// Fires shotCount shots from this GameObject, 8 frames apart, each one 3 larger and 0.4 faster
    /// than the last. Phase 0 fires 10 shots, sizes 43 to 70 and speeds 1.5 to 5.1, over 80 frames.
    /// Phases 1 and 2 fire 15, reaching size 85 and speed 7.1 over 120 frames. The totals are 80
    /// frames in phase 0, 144 in phase 1 and 289 in phase 2.
    /// </summary>
    private int ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float speed = 1.5f;
        float speedPla = 1.5f;
        int wayKazu = 1;
        float wayHirosa = 72f;
        int rensya = 1;
        int delay = 10;
        int shotCount;
        // Phases differ here only in shotCount and wayKazu: the last branch, taken by any phase
        // other than 0 or 1, fires five ways per shot.
        if (phase == 0)
        {
            shotCount = 10;
            speed = 1.5f;
            speedPla = 0.4f;
            wayKazu = 1;
            wayHirosa = 72f;
        }
        else if (phase == 1)
        {
            shotCount = 15;
            speed = 1.5f;
            speedPla = 0.4f;
            wayKazu = 1;
            wayHirosa = 72f;
        }
        else
        {
            shotCount = 15;
            speed = 1.5f;
            speedPla = 0.4f;
            wayKazu = 5;
            wayHirosa = 72f;
        }
        float ookisa = 40f;
        float ookisaPla = 3f;
        for (int i = 0; i < shotCount; i++)
        {
            // Size grows before each shot is queued, so the first shot is 43 rather than 40.
            // ookisa keeps its final value after the loop for the blocks below.
            ookisa = ookisa + ookisaPla;
            this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            bulletSyurui: 710,
            bulletIro: 4,
            bulletOrder: (300 - i),
            new(ookisa, ookisa, 1f),
            1f,
            shotFrom: this.gameObject,
            null,
            null,
            jiki,
            new(0f, 0f, 0f),
            0f,
            frame: 0,
            reachMaxSpeedFlame: 20,
            speed + i * speedPla,
            wayKazu,
            wayHirosa,
            rensya,
            delay);
            flame += 8;
        }
        // Phases 1 and 2 add three shots at the final size 85 and speed 1.5 + 15 * 0.4 = 7.5, 8
        // frames apart, which adds 24 frames. bulletOrder here counts up from 200.
        if (phase == 1 || phase == 2)
        {
            for (int i = 0; i < 3; i++)
            {

                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (200 + i),
                new(ookisa, ookisa, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                speed + shotCount * speedPla,
                wayKazu,
                wayHirosa,
                rensya,
                delay);
                flame += 8;
            }
        }
        // Phase 2 then shrinks the size in steps. Four shots lose 6 each, going from 85 down to
        // 61. Three more lose 9 each, reaching 34. The per-shot value meanwhile drops by 1.5 per
        // shot. This relies on ookisa still holding its value from the loops above.
        if(phase == 2)
        {
            // Speeds in this loop are 7.5 - 1.5 * i: 7.5, 6.0, 4.5 and 3.0. The three later shots
            // all use 7.5 - 3 * 1.5 = 3.0. The tail adds 4 * 10 + 15 + 3 * 30 = 145 frames.
            for (int i = 0; i < 4; i++)
            {
                ookisa = ookisa - ookisaPla * 2;
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (100 - i),
                new(ookisa, ookisa, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                speed + shotCount * speedPla - i * speed,
                wayKazu,
                wayHirosa,
                rensya,
                delay);
                flame += 10;
            }
            flame += 15;
            for (int i = 0; i < 3; i++)
            {
                ookisa = ookisa - ookisaPla * 3;
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (100 + i),
                new(ookisa, ookisa, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                speed + shotCount * speedPla - 3f * speed,
                wayKazu,
                wayHirosa,
                rensya,
                delay);
                flame += 30;
            }
        }
        return flame;
    }
}
