/*
 * Queues one bullet pattern for an enemy by handing each timed shot to the Enemy component's
 * FlameShotNWay_StartCoroutine, then returns the frame after the pattern so a caller can chain
 * patterns on one running counter. Shot accepts only the two direction types and forwards both to
 * ShotA. ShotA picks per-phase values and fires three rounds. Each round is a side group near +60
 * degrees, then a centre group, then a side group near -60 degrees. The direction type only flips
 * the sign of every angle. The Enemy reference is looked up in Start, so Start must have run
 * before Shot is called.
 */
using System;
using UnityEngine;

public class Enemy001_1Shot : MonoBehaviour, IEnemyShot
{
    /// <summary>
    /// The two type values that Shot accepts. The same values go on to ShotA as its direction flag,
    /// where MIGI_MAWARI negates every angle.
    /// </summary>
    private const int HIDARI_MAWARI = 0;
    private const int MIGI_MAWARI = 1;

    /// <summary>
    /// Enemy component on the same GameObject, stored by Start. Every shot in this class is queued
    /// through it, so it is null until Start has run.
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
    /// <param name="flame">弾幕発生の順序に使用するフレーム数</param>
    /// <param name="type">撃つ弾幕の型</param>
    /// <param name="phase">発生時点のフェーズ</param>
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        // Both valid types call the same ShotA and differ only in the direction flag passed with
        // them.
        if (type == HIDARI_MAWARI)
        {
            flame = this.ShotA(flame, phase, shotFrom, jiki, HIDARI_MAWARI);
        }
        else if (type == MIGI_MAWARI)
        {
            flame = this.ShotA(flame, phase, shotFrom, jiki, MIGI_MAWARI);
        }
        else
        {
            // Any other type throws before anything is queued. The message carries the class and
            // method name and the bad value.
            throw new Exception($"[{this.GetType().FullName}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}] typeが不正です type={type}");
        }

        // The returned value is the input frame plus every gap ShotA added, which is where a
        // following pattern can start.
        return flame;
    }

    /// <summary>
    /// Lays out the whole pattern on the frame counter: each call is queued at the current flame,
    /// and flame then moves forward by shotGap, groupGap or roundGap. The value returned is the
    /// frame after the last round.
    /// </summary>
    private int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki, int kanitenHoukou)
    {
        // Values shared by all phases: launch speed 2.5, side angles of plus and minus 60 degrees,
        // delay 7, 3 frames between shots in a group and 15 between groups.
        float speed = 2.5f;
        float sideAngleAdd = 60f;
        float sideAngleMinus = -60f;
        int rensya;
        float addAngle;
        int delay = 7;
        int roundGap;
        int shotGap = 3;
        int groupGap = 15;
        // Phases 1 and 2 halve roundGap to 30 and widen addAngle to 10 and 15. Phase 2 also passes
        // rensya 3 instead of 1 on every call. Any phase other than 0 or 1 takes the last branch,
        // but the guard below stops phases outside 0..2 from firing.
        if (phase == 0)
        {
            rensya = 1;
            roundGap = 60;
            addAngle = 5f;
        }
        else if (phase == 1)
        {
            rensya = 1;
            roundGap = 30;
            addAngle = 10f;
        }
        else
        {
            rensya = 3;
            roundGap = 30;
            addAngle = 15f;
        }

        // +1 for HIDARI_MAWARI and -1 for MIGI_MAWARI. Every angle below is multiplied by it, so
        // the first side shot goes to 65 degrees for one type and -65 for the other.
        int shotRotateDirection = 1;
        if (kanitenHoukou == MIGI_MAWARI)
        {
            shotRotateDirection = -1;
        }
        {
            // Phases outside 0..2 queue nothing, and ShotA then returns flame unchanged.
            if (phase == 0 || phase == 1 || phase == 2)
            {
                // Three rounds. In phase 0 one round advances flame by 21 for the first side
                // group, 9 for the centre, 15 between groups, 9 for the second side group and 60
                // for roundGap: 114 frames, 342 in all. Phases 1 and 2 add a fourth centre shot
                // and use roundGap 30, giving 87 per round and 261 in all.
                for (int i = 0; i < 3; i++)
                {
                    // First side group: three shots at 65, 60 and 55 degrees (times the
                    // direction), 3 frames apart. Every call in ShotA passes this component's own
                    // GameObject as the origin, not the shotFrom argument.
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 10,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        ((sideAngleAdd + 5f) * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    flame += shotGap;
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 20,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        (sideAngleAdd * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    flame += shotGap;
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 30,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        ((sideAngleAdd - 5f) * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    // groupGap separates the first side group from the centre group.
                    flame += groupGap;
                    // Phase 0 centre group: three shots at +addAngle, 0 and -addAngle, so 5, 0 and
                    // -5 degrees. Each shot is followed by shotGap, 9 frames for the group.
                    if (phase == 0)
                    {
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 40,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            (addAngle * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 0f,
                            rensya,
                            delay);
                        flame += shotGap;
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 50,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            (0f * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 10f,
                            rensya,
                            delay);
                        flame += shotGap;
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 60,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            ((-1 * addAngle) * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 0f,
                            rensya,
                            delay);
                        flame += shotGap;
                    }
                    // Phase 1 and 2 centre group: four shots at 1.5, 0.5, -0.5 and -1.5 times
                    // addAngle. That is 15, 5, -5 and -15 degrees in phase 1, and 22.5, 7.5, -7.5
                    // and -22.5 in phase 2, taking 12 frames.
                    if (phase == 1 || phase == 2)
                    {
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 40,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            ((1.5f * addAngle) * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 0f,
                            rensya,
                            delay);
                        flame += shotGap;
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 50,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            ((0.5f * addAngle) * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 10f,
                            rensya,
                            delay);
                        flame += shotGap;
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 60,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            ((-0.5f * addAngle) * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 0f,
                            rensya,
                            delay);
                        flame += shotGap;
                        this.enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame,
                            bulletSyurui: 710,
                            bulletIro: 5,
                            bulletOrder: 70,
                            new(40f, 40f, 1f),
                            1f,
                            shotFrom: this.gameObject,
                            null,
                            null,
                            jiki,
                            new Vector3(0f, 0f, 0f),
                            ((-1.5f * addAngle) * shotRotateDirection),
                            frame: 10,
                            reachMaxSpeedFlame: 40,
                            speed,
                            wayKazu: 1,
                            wayHirosa: 0f,
                            rensya,
                            delay);
                        flame += shotGap;
                    }
                    // Second groupGap, then the opposite side group at -55, -60 and -65 degrees
                    // (times the direction), which mirrors the first side group.
                    flame += groupGap;
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 110,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        ((sideAngleMinus + 5f) * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    flame += shotGap;
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 120,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        (sideAngleMinus * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    flame += shotGap;
                    this.enemyEnemy.FlameShotNWay_StartCoroutine(
                        flame,
                        bulletSyurui: 710,
                        bulletIro: 5,
                        bulletOrder: 130,
                        new(40f, 40f, 1f),
                        1f,
                        shotFrom: this.gameObject,
                        null,
                        null,
                        jiki,
                        new Vector3(0f, 0f, 0f),
                        ((sideAngleMinus - 5f) * shotRotateDirection),
                        frame: 10,
                        reachMaxSpeedFlame: 40,
                        speed,
                        wayKazu: 1,
                        wayHirosa: 10f,
                        rensya,
                        delay);
                    flame += shotGap;
                    // roundGap (60 in phase 0, 30 otherwise) is added on top of the last shotGap
                    // before the next round starts.
                    flame += roundGap;
                }
            }
        }
        // Returns the counter after all three rounds: flame + 342 in phase 0, flame + 261 in
        // phases 1 and 2.
        return flame;
    }
}
