using System;
using UnityEngine;

/// <summary>
/// Attack routine with two patterns. Type 0 fires repeated single-shot bursts. Type 1 fires a
/// growing ring sequence.
/// </summary>
public class Enemy001_2Shot : MonoBehaviour, IEnemyShot
{
    /// <summary>
    /// Assigned in Start. Shot must not be called before Start has run.
    /// </summary>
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
        // Only types 0 and 1 are accepted. Any other value throws before anything is scheduled.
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
            throw new Exception($"[{this.GetType().FullName}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}] typeが不正です type={type}");
        }

        return flame;
    }

    /// <summary>
    /// Schedules four-shot bursts whose per-shot value grows by fFactionType per shot. In phase 0
    /// the burst values are 2.0, 2.3, 2.6 and 2.9.
    /// </summary>
    private int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float kiyohimiTohoIndexSimMed = 2f;
        float fFactionType;
        int fFactionProgress, swingType;
        int fExplodePageDirectionEffectType = 1;
        int fFactionClass = 10;
        int continueAndExperienceListBackground;
        if (phase == 0)
        {
            continueAndExperienceListBackground = 4;
            kiyohimiTohoIndexSimMed = 2f;
            fFactionType = 0.3f;
            fFactionProgress = 70;
            swingType = 1;
        }
        else if (phase == 1)
        {
            continueAndExperienceListBackground = 4;
            kiyohimiTohoIndexSimMed = 2f;
            fFactionType = 0.2f;
            fFactionProgress = 30;
            swingType = 1;
        }
        else
        {
            continueAndExperienceListBackground = 4;
            kiyohimiTohoIndexSimMed = 2f;
            fFactionType = 0.4f;
            fFactionProgress = 20;
            swingType = 2;
        }
        // Phase 0 uses this component's own object as the origin. Phases 1 and 2 use the shotFrom
        // passed in. Swapping them moves where the bullets appear.
        if (phase == 0)
        {
            // Phase 0 runs once (swingType 1): three bursts of four shots nine frames apart. Each
            // burst is followed by 70 frames, then 50 more at the end, so 3*(36+70)+50 = 368
            // frames.
            for(int i = 0; i < swingType; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < continueAndExperienceListBackground; k++)
                    {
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
                        kiyohimiTohoIndexSimMed + k * fFactionType,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        fExplodePageDirectionEffectType,
                        fFactionClass);
                        flame += 9;
                    }
                    flame += fFactionProgress;
                }
                flame += 50;
            }
        }
        else if (phase == 1)
        {
            // Phase 1 runs three bursts with shots seven frames apart and 30-frame rests, then 40
            // frames: 3*(28+30)+40 = 214.
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < continueAndExperienceListBackground; k++)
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
                    kiyohimiTohoIndexSimMed + k * fFactionType,
                    wayKazu: 1,
                    wayHirosa: 10f,
                    fExplodePageDirectionEffectType,
                    fFactionClass);
                    flame += 7;
                }
                flame += fFactionProgress;
            }
            flame += 40;
        }
        else
        {
            // In phase 2 the value of the first size components depends on the launch object's
            // name. An object named "shotPoint11" gets 50, every other one gets 30. Renaming that
            // object in the scene changes the pattern.
            float imageInadePostRate;
            if (shotFrom.name == "shotPoint11")
            {
                imageInadePostRate = 50f;
            }
            else
            {
                imageInadePostRate = 30f;
            }
            for (int j = 0; j < 3; j++)
            {

                // Phase 2 gives every shot a fixed 3 instead of the growing value. The shots are
                // 15 frames apart with 20-frame rests: 3*(60+20)+40 = 280.
                for (int k = 0; k < continueAndExperienceListBackground; k++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,
                    bulletSyurui: 710,
                    bulletIro: 1,
                    bulletOrder: (100 - k),
                    new(imageInadePostRate, imageInadePostRate, 1f),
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
                    fExplodePageDirectionEffectType,
                    fFactionClass);
                    flame += 15;
                }
                flame += fFactionProgress;
            }
            flame += 40;
        }

        return flame;

    }

    /// <summary>
    /// Fires a sequence whose size components grow by 3 per shot, starting at 43. After ten shots
    /// in phase 0 they reach 70, and after fifteen shots in phases 1 and 2 they reach 85.
    /// </summary>
    private int ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float kiyohimiTohoIndexSimMed = 1.5f;
        float fFactionType = 1.5f;
        int swingType = 1;
        float kiyohimiTohoIndexProgress = 72f;
        int fExplodePageDirectionEffectType = 1;
        int fFactionClass = 10;
        int continueAndExperienceListBackground;
        if (phase == 0)
        {
            continueAndExperienceListBackground = 10;
            kiyohimiTohoIndexSimMed = 1.5f;
            fFactionType = 0.4f;
            swingType = 1;
            kiyohimiTohoIndexProgress = 72f;
        }
        else if (phase == 1)
        {
            continueAndExperienceListBackground = 15;
            kiyohimiTohoIndexSimMed = 1.5f;
            fFactionType = 0.4f;
            swingType = 1;
            kiyohimiTohoIndexProgress = 72f;
        }
        else
        {
            continueAndExperienceListBackground = 15;
            kiyohimiTohoIndexSimMed = 1.5f;
            fFactionType = 0.4f;
            swingType = 5;
            kiyohimiTohoIndexProgress = 72f;
        }
        float imageInadePostRate = 40f;
        float imageInadePostProgress = 3f;
        // The size increment happens before the call, so the first shot already uses 43, not 40.
        for (int i = 0; i < continueAndExperienceListBackground; i++)
        {
            imageInadePostRate = imageInadePostRate + imageInadePostProgress;
            this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            bulletSyurui: 710,
            bulletIro: 4,
            bulletOrder: (300 - i),
            new(imageInadePostRate, imageInadePostRate, 1f),
            1f,
            shotFrom: this.gameObject,
            null,
            null,
            jiki,
            new(0f, 0f, 0f),
            0f,
            frame: 0,
            reachMaxSpeedFlame: 20,
            kiyohimiTohoIndexSimMed + i * fFactionType,
            swingType,
            kiyohimiTohoIndexProgress,
            fExplodePageDirectionEffectType,
            fFactionClass);
            flame += 8;
        }
        // Three more shots at the final size and final per-shot value. In phases 1 and 2 that
        // value is 1.5 + 15*0.4 = 7.5.
        if (phase == 1 || phase == 2)
        {
            for (int i = 0; i < 3; i++)
            {

                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (200 + i),
                new(imageInadePostRate, imageInadePostRate, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                kiyohimiTohoIndexSimMed + continueAndExperienceListBackground * fFactionType,
                swingType,
                kiyohimiTohoIndexProgress,
                fExplodePageDirectionEffectType,
                fFactionClass);
                flame += 8;
            }
        }
        // Phase 2 then shrinks the size in steps. Four shots lose 6 each, going from 85 down to
        // 61. Three more lose 9 each, reaching 34. The per-shot value meanwhile drops by 1.5 per
        // shot. This relies on imageInadePostRate still holding its value from the loops above.
        if(phase == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                imageInadePostRate = imageInadePostRate - imageInadePostProgress * 2;
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (100 - i),
                new(imageInadePostRate, imageInadePostRate, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                kiyohimiTohoIndexSimMed + continueAndExperienceListBackground * fFactionType - i * kiyohimiTohoIndexSimMed,
                swingType,
                kiyohimiTohoIndexProgress,
                fExplodePageDirectionEffectType,
                fFactionClass);
                flame += 10;
            }
            // Short pause between the two shrinking stages.
            flame += 15;
            for (int i = 0; i < 3; i++)
            {
                imageInadePostRate = imageInadePostRate - imageInadePostProgress * 3;
                this.enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                bulletSyurui: 710,
                bulletIro: 4,
                bulletOrder: (100 + i),
                new(imageInadePostRate, imageInadePostRate, 1f),
                1f,
                shotFrom: this.gameObject,
                null,
                null,
                jiki,
                new(0f, 0f, 0f),
                0f,
                frame: 0,
                reachMaxSpeedFlame: 20,
                kiyohimiTohoIndexSimMed + continueAndExperienceListBackground * fFactionType - 3f * kiyohimiTohoIndexSimMed,
                swingType,
                kiyohimiTohoIndexProgress,
                fExplodePageDirectionEffectType,
                fFactionClass);
                flame += 30;
            }
        }
        return flame;
    }
}
