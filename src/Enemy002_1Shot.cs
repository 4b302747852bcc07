/*
 * Queues a two-part sweeping pattern for an enemy through the Enemy component and returns the
 * advanced frame counter. Shot accepts only type 0, which it forwards to ShotA, and throws for any
 * other type. ShotA takes the angle from this GameObject to jiki once. It then fires rowCount rows
 * of shots that grow and then shrink in size while the aim turns one way. Next it fires the same
 * rows with another bullet kind and colour while the aim turns back. Start stores the Enemy and
 * Spaceship components, and Shot needs the Enemy one to be set.
 */
using System;
using UnityEngine;

public class Enemy002_1Shot : MonoBehaviour, IEnemyShot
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
        if (type == 0)
        {
            flame = this.ShotA(flame, phase, shotFrom, jiki);
        }
        else
        {
            // Any type other than 0 throws before anything is queued.
            throw new Exception($"[{this.GetType().FullName}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}] typeが不正です type={type}");
        }

        return flame;
    }

    /// <summary>
    /// 弾幕Aを計算・生成する
    /// </summary>
    /// <param name="shotFrom">撃ち出す場所</param>
    /// <param name="jiki">アイカの情報</param>
    private int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        int shotGap;
        float speed;
        int wayKazu;
        int kakudoStep;
        int minOokisa;
        int stepCount;
        float maxOokisa;
        float wayHirosa;
        int rowCount;

        // フェーズごと
        if (phase == 0)
        {
            rowCount = 3;
            wayKazu = 4;
            wayHirosa = 70f;
            shotGap = 3;
            kakudoStep = 20;
            speed = 1.5f;
            stepCount = 15;
            minOokisa = 20;
            maxOokisa = 100;
        }
        else if (phase == 1)
        {
            // Higher phases add rows and ways, narrow wayHirosa, shorten shotGap and raise speed.
            rowCount = 4;
            wayKazu = 5;
            wayHirosa = 60f;
            shotGap = 2;
            kakudoStep = 20;
            speed = 2.5f;
            stepCount = 23;
            minOokisa = 20;
            maxOokisa = 180;
        }
        else
        {
            // Any phase other than 0 or 1 lands here. The size step becomes (100 - 10) / 13 ≈
            // 6.92, against (180 - 20) / 23 ≈ 6.96 in phase 1.
            rowCount = 5;
            wayKazu = 9;
            wayHirosa = 40f;
            shotGap = 1;
            kakudoStep = 12;
            speed = 4.5f;
            stepCount = 13;
            minOokisa = 10;
            maxOokisa = 100;
        }
        // Per-step growth of the size, chosen so that index stepCount reaches
        // maxOokisa. In phase 0 the step is (100-20)/15 ≈ 5.33, giving sizes from 20 up to
        // 100.
        float ookisaPla = (maxOokisa - minOokisa) / stepCount;
        {
            // 弾幕
            float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, jiki);


            // Each row fires sizes rising and then falling, then the aim turns by
            // kakudoStep degrees. One row in phase 0 takes 30 shots * 3 frames = 90
            // frames.
            for (int i = 0; i < rowCount; i++)
            {
                // Each row fires 2 * stepCount shots, shotGap apart: 92 frames per row in phase 1
                // and 26 in phase 2.
                for (int j = 0; j < stepCount; j++)
                {
                    // Every shot starts from this GameObject at the fixed angle toJikiKakudo, with
                    // null in the jiki position. Size is minOokisa + j * ookisaPla, so index 0 is
                    // the smallest, and bulletOrder counts down from 1000.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        bulletIro: 4,
                        bulletOrder: 1000 - j,
                        new((minOokisa) + j * ookisaPla, minOokisa + j * ookisaPla),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo,
                        null,
                        new(0f, 0f, 0f),
                        0f,
                        0,
                        reachMaxSpeedFlame: 30,
                        speed: speed,
                        wayKazu: wayKazu,
                        wayHirosa: wayHirosa,
                        1,
                        30);
                    flame += shotGap;
                }
                // The descending half starts at index stepCount and stops at 1, so the
                // smallest size, index 0, is fired only in the rising half.
                for (int j = stepCount; j > 0; j--)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 720,
                        bulletIro: 4,
                        bulletOrder: 500 + j,
                        new((minOokisa) + j * ookisaPla, minOokisa + j * ookisaPla),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo,
                        null,
                        new(0f, 0f, 0f),
                        0f,
                        0,
                        reachMaxSpeedFlame: 30,
                        speed: speed,
                        wayKazu: wayKazu,
                        wayHirosa: wayHirosa,
                        1,
                        30);
                    flame += shotGap;
                }
                // The aim turns by -kakudoStep after each row, so phase 0 rows go at 0, -20 and
                // -40 degrees from the angle to jiki, and phase 2 rows from 0 down to -48 in steps
                // of 12.
                toJikiKakudo = toJikiKakudo - kakudoStep;
            }

            // Phases 0 and 1 pause 50 frames between the two sweeps. Phase 2 has no pause.
            if (phase == 0 || phase == 1)
            {
                flame += 50;
            }

            // After the loop the aim has turned by count*kakudoStep. Adding back twice the
            // step starts the reverse sweep two steps back from where the first sweep ended, not
            // at the original aim. In phase 0 that is -60+40 = -20 degrees from the player
            // direction.
            toJikiKakudo = toJikiKakudo + kakudoStep * 2;

            // Second sweep: same sizes and timing, but bulletSyurui 710 and bulletIro 5 in place
            // of 720 and 4, and the aim turns by +kakudoStep per row. In phase 0 the rows go at
            // -20, 0 and +20 degrees; in phase 2 at -36 up to +12.
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < stepCount; j++)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame, bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: (1000 - j),
                        new((minOokisa) + j * ookisaPla, minOokisa + j * ookisaPla),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo,
                        null,
                        new(0f, 0f, 0f),
                        0f,
                        0,
                        reachMaxSpeedFlame: 30,
                        speed: speed,
                        wayKazu: wayKazu,
                        wayHirosa: wayHirosa,
                        1,
                        30);
                    flame += shotGap;
                }
                for (int j = stepCount; j > 0; j--)
                {
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: (500 + j),
                        new((minOokisa) + j * ookisaPla, minOokisa + j * ookisaPla),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        toJikiKakudo,
                        null,
                        new(0f, 0f, 0f),
                        0f,
                        0,
                        reachMaxSpeedFlame: 30,
                        speed: speed,
                        wayKazu: wayKazu,
                        wayHirosa: wayHirosa,
                        1,
                        30);
                    flame += shotGap;
                }
                toJikiKakudo = toJikiKakudo + kakudoStep;
            }

        }
        // Total frames added: phase 0 2 * 270 + 50 = 590, phase 1 2 * 368 + 50 = 786, phase 2 2 *
        // 130 = 260.
        return flame;
    }
}
