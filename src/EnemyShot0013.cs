/*
 * Schedules curtain-like bullet patterns for an enemy. Shot maps a type code to one of eight fixed
 * parameter sets, and each set calls ShotSudareBase to lay a row of evenly spaced muzzles and fire
 * them in waves. Every bullet is queued through the Enemy component's FlameShotNWay_StartCoroutine
 * with a frame number. Each pattern method carries an int frame counter forward and returns the
 * frame after its last wave. Start must run first, because it caches the Enemy and Manager
 * references that the shot methods use, and the ShotA_ methods build bigger grids the same way
 * with random jitter drawn from the Manager.
 */
using UnityEngine;


public class EnemyShot0013 : MonoBehaviour, IEnemyShot {

    /// <summary>
    /// Enemy component on the same GameObject, cached in Start; every bullet in this class is
    /// queued through it.
    /// </summary>
    Enemy enemyEnemy;

    /// <summary>
    /// Manager instance cached in Start; ShotA_Phase1, ShotA_Phase2 and ShotA_PhaseTeriible draw
    /// their random angle and frame offsets from its RandomRange.
    /// </summary>
    Manager ma;

    float HENSA_KAKUDO_HANI;

    float shotHensaKakudo;

    int HENSA_FLAME_HANI;

    int shotHensaFlame;

    /// <summary>
    /// Both references are set only here, so a Shot call before Unity has run Start would reach a
    /// null enemyEnemy.
    /// </summary>
    void Start () {
        enemyEnemy = GetComponent<Enemy> ();
        ma = Manager.GetInstance ().GetComponent<Manager> ();
    }

    /// <summary>
    /// Selects a pattern by type code and returns the frame that pattern reports after its last
    /// wave. The digits follow a scheme: hundreds 1 starts at positive y with angle 180 and 2 at
    /// negative y with angle 0; tens 0 keeps columns fixed and 1 shifts them sideways each wave;
    /// ones 0 is normal and 1 is hard, with a tighter gap and shorter delays. For example, 211
    /// selects fromBackShotMoveHard.
    /// </summary>
    public int Shot (int flame, int type, int phase, GameObject shotFrom, GameObject jiki) {
        if (type == 100) {
            flame = fromFrontShotStopNormal (flame, phase, shotFrom, jiki);
        }
        else if (type == 110) {
            flame = fromFrontShotStopMove (flame, phase, shotFrom, jiki);
        }
        else if (type == 200) {
            flame = fromBackShotStopNormal (flame, phase, shotFrom, jiki);
        }
        else if (type == 210) {
            flame = fromBackShotMoveNormal (flame, phase, shotFrom, jiki);
        }
        else if (type == 101) {
            flame = fromFrontShotStopHard (flame, phase, shotFrom, jiki);
        }
        else if (type == 111) {
            flame = fromFrontShotMoveHard (flame, phase, shotFrom, jiki);
        }
        else if (type == 201) {
            flame = fromBackShotStopHard (flame, phase, shotFrom, jiki);
        }
        else if (type == 211) {
            flame = fromBackShotMoveHard (flame, phase, shotFrom, jiki);
        }
        else {
            // Any code outside the eight listed throws instead of returning, and the message
            // carries the class and method names plus the rejected value.
            throw new System.Exception ("[" + this.GetType ().FullName + "." +
                System.Reflection.MethodBase.GetCurrentMethod ().Name +
                "] typeが不正です type=" + type);
        }
        return flame;
    }

    /// <summary>
    /// Fires a nine-column curtain twelve times, shifting every column toward positive x by 1/12 of
    /// the gap per wave, so the offsets run from 0 to 11/12. With startX 4 and interval 1,
    /// stopCount is ceil(8 / 1) + 1 = 9 columns at x 4, 3, ..., -4, and the returned frame is the
    /// input plus 12 × 30 = 360.
    /// </summary>
    private int ShotA_Phase0 (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        float shotKakudo = 180f;
        float startX = 4f;
        float startInterval = 1f;
        int stopCount = Mathf.CeilToInt (startX * 2 / startInterval) + 1;
        int stopRepeat = 12;
        float stopInterval = startInterval / stopRepeat;
        for (int i = 0; i < stopRepeat; i++) {
            for (int j = 0; j < stopCount; j++) {
                enemyEnemy.FlameShotNWay_StartCoroutine (flame, 710, 1, 10,
                                                         new Vector3 (30f, 30f, 1f), 1f,
                                                         null,
                                                         new Vector3 (startX - (j) * startInterval + (i) * stopInterval, 3.2f, 0f), shotKakudo,
                                                         null, null, null,
                                                         0, 40, 2.5f, 1, 15f,
                                                         1, 6);
            }
            flame += 30;
        }
        return flame;
    }

    /// <summary>
    /// Front, fixed columns, normal: gap 1 gives nine columns from x 4 to -4 at y 3.2, fired 11
    /// times 30 frames apart.
    /// </summary>
    private int fromFrontShotStopNormal (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 1, 10,
            4,
            3.2f,
            180f,
            40, 3f, 1f,
            11, 0, 1,
            30, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Front, moving columns: a stopRepeat of 0 switches ShotSudareBase to 12 sideways steps of
    /// 1/12 of the gap, 25 frames apart.
    /// </summary>
    private int fromFrontShotStopMove (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 1, 10,
            4,
            3.2f,
            180f,
            40, 3f, 1f,
            0, 12, 1,
            25, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Counterpart of the front fixed pattern, starting at y -3.2 with angle 0 instead of 180 and a
    /// second argument of 4 instead of 1; muki -1 only matters when columns move.
    /// </summary>
    private int fromBackShotStopNormal (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 4, 10,
            4,
            -3.2f,
            0f,
            40, 3f, 1f,
            11, 0, -1,
            30, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Counterpart of the front moving pattern at y -3.2; muki -1 makes the columns step toward
    /// negative x.
    /// </summary>
    private int fromBackShotMoveNormal (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 4, 10,
            4,
            -3.2f,
            0f,
            40, 3f, 1f,
            0, 12, -1,
            25, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Hard front fixed: startX 3.95 and gap 0.8 give ceil(7.9 / 0.8) + 1 = 11 columns from x 3.95
    /// to -4.05, fired 11 times 20 frames apart.
    /// </summary>
    private int fromFrontShotStopHard (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 1, 10,
            3.95f,
            3.2f,
            180f,
            40, 3f, 0.8f,
            11, 0, 1,
            20, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Hard front moving: 8 steps of 0.8 / 8 = 0.1, so the offsets run 0 to 0.7, with each wave 15
    /// frames after the last.
    /// </summary>
    private int fromFrontShotMoveHard (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 1, 10,
            3.95f,
            3.2f,
            180f,
            40, 3f, 0.8f,
            0, 8, 1,
            15, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Hard fixed pattern from y -3.2 at angle 0, with the same 11-column spacing as the hard front
    /// pattern.
    /// </summary>
    private int fromBackShotStopHard (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 4, 10,
            3.95f,
            -3.2f,
            0f,
            40, 3f, 0.8f,
            11, 0, -1,
            20, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Hard moving pattern from y -3.2, stepping 0.1 toward negative x per wave over 8 waves.
    /// </summary>
    private int fromBackShotMoveHard (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        return ShotSudareBase (710, 4, 10,
            3.95f,
            -3.2f,
            0f,
            40, 3f, 0.8f,
            0, 8, -1,
            15, 0, phase, shotFrom, jiki);
    }

    /// <summary>
    /// Lays stopCount muzzles from startX toward negative x, spaced sukima apart, and queues one
    /// bullet per muzzle per wave. Each wave starts delay frames after the previous one, and the
    /// method returns flame + repeat × delay. Only these numbers vary between patterns; every other
    /// bullet argument is fixed here.
    /// </summary>
    private int ShotSudareBase (int bulletSyurui, int bulletIro, int bulletOrder,
                                float startX,
                                float startY,
                                float shotKakudo,
                                int reachMaxSpeedFlame, float speed, float sukima,
                                int stopRepeat, int yokogiri, int muki,
                                int delay, int flame,
                                int phase, GameObject shotFrom, GameObject jiki) {
        // Enough columns to reach -startX: with startX 4 and sukima 1 the quotient 8 stays 8, plus
        // one gives 9. A fractional quotient rounds up, so the last column can sit slightly beyond
        // -startX.
        int stopCount = Mathf.CeilToInt (startX * 2 / sukima) + 1;
        float yokoPosi;
        int repeat;
        // A non-zero stopRepeat wins and keeps every wave at the same x. Only when it is 0 does
        // yokogiri set both the wave count and the per-wave shift sukima / yokogiri. If both are
        // 0, the shift is a float division by zero, but repeat is 0, so nothing fires and flame
        // returns unchanged.
        if (stopRepeat != 0) {
            yokoPosi = 0f;
            repeat = stopRepeat;
        }
        else {
            yokoPosi = sukima / yokogiri;
            repeat = yokogiri;
        }
        // muki is checked even in fixed mode, where negating a zero shift changes nothing; any
        // value other than 1 or -1 throws before a bullet is queued.
        if (muki == 1) {
            // なにもしない
        }
        else if (muki == -1) {
            yokoPosi *= -1;
        }
        else {
            throw new System.Exception ("mukiが-1 or 1以外です");
        }
        // The outer loop runs over waves and the inner over columns, so all columns of one wave
        // share a frame. Column j of wave i sits at x = startX - j × sukima + i × yokoPosi; for
        // example, hard moving wave 3, column 2 is 3.95 - 1.6 + 0.3 = 2.65.
        for (int i = 0; i < repeat; i++) {
            for (int j = 0; j < stopCount; j++) {
                enemyEnemy.FlameShotNWay_StartCoroutine (flame, bulletSyurui, bulletIro, bulletOrder,
                                                         new Vector3 (30f, 30f, 1f), 1f,
                                                         null,
                                                         new Vector3 (startX - (j) * sukima + (i) * yokoPosi, startY, 0f), shotKakudo,
                                                         null, null, null,
                                                         0, 40, 2.5f, 1, 15f,
                                                         1, 6);
            }
            // The frame advances only between waves, which makes each row of bullets leave
            // together.
            flame += delay;
        }
        return flame;
    }

    /// <summary>
    /// Four waves of a 12 × 2 grid at x -3.85 to 3.85 in steps of 0.7 and y 2.3 and 1.3. Each
    /// bullet is aimed at 180 plus a random offset within ±20, and gets a random ±20 added to the
    /// 80 in one of its frame arguments. Columns are staggered 5 frames apart and waves 30 more, so
    /// each wave spans 12 × 5 + 30 = 90 frames and the method returns the input plus 360.
    /// </summary>
    private int ShotA_Phase1 (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        float areaKaku = 20;
        float shotKakudo = 180f;
        int areaFlame = 20;
        int fullaFlame = 0;
        for (int j = 0; j < 4; j++) {
            for (int i = 0; i < 12; i++) {
                for (int k = 0; k < 2; k++) {
                    shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    enemyEnemy.FlameShotNWay_StartCoroutine (flame, 720, 4, 10,
                                                             new Vector3 (60f, 60f, 1f), 1f,
                                                             null,
                                                             new Vector3 (-3.85f + (i) * 0.7f,
                                                                             2.3f - (k),
                                                                             0f), shotKakudo,
                                                             null, null, null,
                                                             80 + fullaFlame, 120, 1.2f,
                                                             1, 15f,
                                                             1, 45);
                }
                flame += 5;
            }
            flame += 30;
        }
        return flame;
    }
    private int ShotA_Phase2 (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        int startFlame = flame;
        float areaKaku = 20;
        float shotKakudo = 180f;
        int areaFlame = 20;
        int fullaFlame = 0;
        // First block: 6 waves of an 11 × 3 grid from x 3.5 down to -3.5 at y 2.8, 1.8 and 0.8.
        // Each wave takes 11 × 5 + 40 = 95 frames, so this block runs to startFlame + 570.
        for (int j = 0; j < 6; j++) {
            for (int i = 0; i < 11; i++) {
                for (int k = 0; k < 3; k++) {
                    shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    enemyEnemy.FlameShotNWay_StartCoroutine (flame, 710, 5, 100,
                                                             new Vector3 (20f, 20f, 1f), 1f,
                                                             null,
                                                             new Vector3 (3.5f - (i) * 0.7f,
                                                                             2.8f - (k),
                                                                             0f), shotKakudo,
                                                             null, null, null,
                                                             80 + fullaFlame, 120, 1.3f,
                                                             1, 15f,
                                                             1, 45);
                    // The top row gets a second bullet at the same spot and frame, with a fresh
                    // random angle and offset, a fourth argument of 10 instead of 100, and 1.1
                    // instead of 1.3, so row 0 emits two bullets per column.
                    if (k == 0) {
                        shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                        fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                        enemyEnemy.FlameShotNWay_StartCoroutine (flame, 710, 5, 10,
                                                                 new Vector3 (20f, 20f, 1f), 1f,
                                                                 null,
                                                                 new Vector3 (3.5f - (i) * 0.7f,
                                                                             2.8f - (k),
                                                                             0f), shotKakudo,
                                                                 null, null, null,
                                                                 80 + fullaFlame, 120, 1.1f,
                                                                 1, 15f,
                                                                 1, 45);
                    }
                }
                flame += 5;
            }
            flame += 40;
        }
        // Restarting 50 frames after the start makes the second barrage overlap the first. The
        // returned flame then counts only from this restart.
        flame = startFlame + 50;//時間差攻撃
        // Second block uses ShotA_Phase1's grid but with 40-frame wave gaps: 12 × 5 + 40 = 100
        // frames per wave. It ends at startFlame + 50 + 600 = 650, later than the first block's
        // 570.
        for (int j = 0; j < 6; j++) {
            for (int i = 0; i < 12; i++) {
                for (int k = 0; k < 2; k++) {
                    shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    enemyEnemy.FlameShotNWay_StartCoroutine (flame, 720, 4, 10,
                                                             new Vector3 (60f, 60f, 1f), 1f,
                                                             null,
                                                             new Vector3 (-3.85f + (i) * 0.7f,
                                                                             2.3f - (k),
                                                                             0f), shotKakudo,
                                                             null, null, null,
                                                             80 + fullaFlame, 120, 1f,
                                                             1, 15f,
                                                             1, 45);
                }
                flame += 5;
            }
            flame += 40;
        }
        return flame;
    }

    /// <summary>
    /// Two overlapping blocks like ShotA_Phase2, but each grid row's direction depends on its
    /// index: rows 0 to 2 fire around 180 and rows 3 and below around 0, each within ±20.
    /// </summary>
    private int ShotA_PhaseTeriible (int flame, int phase, GameObject shotFrom, GameObject jiki) {
        int startFlame = flame;
        float areaKaku = 20;
        float shotKakudo = 180f;
        int areaFlame = 20;
        int fullaFlame = 0;
        // First block: 6 waves of an 11 × 7 grid from y 2.8 down to -3.2. Each wave takes 11 × 5 +
        // 20 = 75 frames, reaching startFlame + 450.
        for (int j = 0; j < 6; j++) {
            for (int i = 0; i < 11; i++) {
                for (int k = 0; k < 7; k++) {
                    if (k < 3) {
                        shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    }
                    else {
                        shotKakudo = 0f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    }
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    // Row 3, at y -0.2, fires nothing, which leaves a gap between the rows aimed
                    // toward 180 and those aimed toward 0.
                    if (k != 3) {
                        enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 10,
                                                                 new Vector3 (10f, 10f, 1f), 1f,
                                                                 null,
                                                                 new Vector3 (3.5f - (i) * 0.7f,
                                                                                 2.8f - (k),
                                                                                 0f), shotKakudo,
                                                                 null, null, null,
                                                                 80 + fullaFlame, 120, 0.4f,
                                                                 1, 15f,
                                                                 1, 45);
                    }
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    // Row 0 and row 6 each add a second bullet in their own row's direction, with
                    // 0.7 in place of 0.4.
                    if (k == 0) {
                        shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                        fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                        enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 10,
                                                                 new Vector3 (10f, 10f, 1f), 1f,
                                                                 null,
                                                                 new Vector3 (3.5f - (i) * 0.7f,
                                                                             2.8f - (k),
                                                                             0f), shotKakudo,
                                                                 null, null, null,
                                                                 80 + fullaFlame, 120, 0.7f,
                                                                 1, 15f,
                                                                 1, 45);
                    }
                    fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                    if (k == 6) {
                        shotKakudo = 0f + ma.RandomRange (-1 * areaKaku, areaKaku);
                        fullaFlame = ma.RandomRange (-1 * areaFlame, areaFlame);
                        enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 10,
                                                                 new Vector3 (10f, 10f, 1f), 1f,
                                                                 null,
                                                                 new Vector3 (3.5f - (i) * 0.7f,
                                                                             2.8f - (k),
                                                                             0f), shotKakudo,
                                                                 null, null, null,
                                                                 80 + fullaFlame, 120, 0.7f,
                                                                 1, 15f,
                                                                 1, 45);
                    }
                }
                flame += 5;
            }
            flame += 20;
        }
        // Restarting 50 frames after the start overlaps the second block with the first. Its rows 2 and 3 stay empty
        // so the two directions keep a gap, and the delay spread is narrower at 10.
        flame = startFlame + 50;//時間差攻撃
        // Second block: 6 waves of a 10 × 6 grid at x -3.15 to 3.15 and y 2.3 down to -2.7. At 10
        // × 5 + 30 = 80 frames per wave it ends at startFlame + 530, past the first block's 450.
        for (int j = 0; j < 6; j++) {
            for (int i = 0; i < 10; i++) {
                for (int k = 0; k < 6; k++) {
                    if (k < 3) {
                        shotKakudo = 180f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    }
                    else {
                        shotKakudo = 0f + ma.RandomRange (-1 * areaKaku, areaKaku);
                    }
                    int areaFlameO2 = 10;
                    fullaFlame = ma.RandomRange (-1 * areaFlameO2, areaFlameO2);
                    if (k != 2 && k != 3) {
                        enemyEnemy.FlameShotNWay_StartCoroutine (flame, 20, 4, 10,
                                                                 new Vector3 (15f, 15f, 1f), 1f,
                                                                 null,
                                                                 new Vector3 (-3.15f + (i) * 0.7f,
                                                                                 2.3f - (k),
                                                                                 0f), shotKakudo,
                                                                 null, null, null,
                                                                 80 + fullaFlame, 120, 0.4f,
                                                                 1, 15f,
                                                                 1, 45);
                    }
                }
                flame += 5;
            }
            flame += 30;
        }
        return flame;
    }
}
