/*
 * Queues bullet patterns from grids of fixed spawn points for one enemy. Shot maps type 0 with
 * phase 0, 1 or 2 to a routine. Each routine schedules shots through the Enemy component, starting
 * from the frame it is given and returning the frame after its pattern. Most shots aim near 180,
 * some rows of ShotA_PhaseTeriible near 0. Each angle is jittered within ±20 and each timing
 * argument within ±20 via Manager's RandomRange. Start must run before Shot so that enemyEnemy and
 * ma are set.
 */
using UnityEngine;
using System.Reflection;

/*
 * 竹林.
 * 水
 */
public class EnemyShot0009 : MonoBehaviour, IEnemyShot
{
    private Enemy enemyEnemy;
    private Manager ma;

    /*
     * 扇形振り幅
     */
    float HENSA_KAKUDO_HANI;
    float shotHensaKakudo;
    int HENSA_FLAME_HANI;
    int shotHensaFlame;

    void Start()
    {
        // Shot depends on both references set here; calling it before Start leaves them null.
        enemyEnemy = GetComponent<Enemy>();
        ma = Manager.GetInstance().GetComponent<Manager>();
    }
    /*
     * 事前にOn,Offしておいてもよい.
     */
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        // Unsupported type or phase combinations throw instead of returning, so callers must keep
        // type at 0 and phase within 0 to 2.
        if (type == 0 && phase == 0)
        {
            flame = ShotA_Phase0(flame, phase, shotFrom, jiki);
        }
        else if (type == 0 && phase == 1)
        {
            flame = ShotA_Phase1(flame, phase, shotFrom, jiki);
        }
        else if (type == 0 && phase == 2)
        {
            flame = ShotA_Phase2(flame, phase, shotFrom, jiki);
        }
        else
        {
            throw new System.Exception("[" + this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
        }
        return flame;
    }

    private int ShotA_Phase0(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {


        float HENSA_KAKUDO_HANI = 20;
        float shotHensaKakudo = 180;

        int HENSA_FLAME_HANI = 20;
        int shotHensaFlame = 0;
        // Three waves of 11 columns by 3 rows. x runs 3.5, 2.8, ... -3.5 as i goes from 0 to 10,
        // and y is 2.8, 1.8 and 0.8 for k from 0 to 2.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 11; i++)
            {

                for (int k = 0; k < 3; k++)
                {
                    //とびだす中心とびだす中心

                    shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(20, 20, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.5f, 1, 15, 1, 45);
                    // The top row also queues a second shot 35 frames later with fresh angle and
                    // timing jitter, so that row fires twice per column.
                    if (k == 0)
                    {
                        shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                        shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame + 35, 710, 5, 10, new Vector3(20, 20, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.5f, 1, 15, 1, 45);
                    }
                }
                flame = flame + 5;
            }
            // Columns are 5 frames apart, so one wave spans 55 frames plus a 200-frame pause;
            // three waves make the routine return flame + 765.
            flame = flame + 200;
        }
        return flame;
    }
    private int ShotA_Phase1(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float HENSA_KAKUDO_HANI = 20;
        float shotHensaKakudo = 180;

        int HENSA_FLAME_HANI = 20;
        int shotHensaFlame = 0;
        //状態2段階目
        for (int j = 0; j < 4; j++)
        {
            // Four waves of 12 columns by 2 rows. x rises from -3.85 to 3.85 in steps of 0.7, and
            // y sits at 2.3 and 1.3. Each wave takes 60 + 30 frames, so the routine returns flame
            // + 360.
            for (int i = 0; i < 12; i++)
            {
                for (int k = 0; k < 2; k++)
                {
                    //とびだす中心とびだす中心

                    shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 10, new Vector3(60, 60, 1), 1.0f, null, new Vector3(-3.85f + i * 0.7f, 2.3f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.2f, 1, 15, 1, 45);
                }
                flame = flame + 5;
            }
            flame = flame + 30;
        }


        return flame;
    }

    /// <summary>
    /// A right-to-left phase and a left-to-right phase that starts 50 frames after it, each with
    /// six waves.
    /// </summary>
    private int ShotA_Phase2(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        int startFlame = flame;
        float HENSA_KAKUDO_HANI = 20;
        float shotHensaKakudo = 180;

        int HENSA_FLAME_HANI = 20;
        int shotHensaFlame = 0;
        //初期霧雨奇数並びタイミング撃ち
        for (int j = 0; j < 6; j++)
        {
            // First sweep: six waves of 11 columns by 3 rows, each 55 frames of columns plus 40,
            // ending at startFlame + 570. In the top row both shots share the same frame and
            // differ only in speed, 1.3 and 1.1.
            for (int i = 0; i < 11; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    //とびだす中心とびだす中心
                    shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 100, new Vector3(20, 20, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.3f, 1, 15, 1, 45);
                    if (k == 0)
                    {
                        shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                        shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(20, 20, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.1f, 1, 15, 1, 45);
                    }
                }
                flame = flame + 5;
            }
            flame = flame + 40;
        }

        //風体切替え
        flame = startFlame + 50;
        // The second sweep restarts from startFlame + 50 rather than where the first one ended, so
        // the two sweeps overlap in time. Its six 100-frame waves end at startFlame + 650, the
        // value returned.
        for (int j = 0; j < 6; j++)
        {
            for (int i = 0; i < 12; i++)
            {
                for (int k = 0; k < 2; k++)
                {
                    //とびだす中心とびだす中心
                    shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 10, new Vector3(60, 60, 1), 1.0f, null, new Vector3(-3.85f + i * 0.7f, 2.3f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 1.0f, 1, 15, 1, 45);
                }
                flame = flame + 5;
            }
            flame = flame + 40;
        }
        return flame;
    }
    private int ShotA_PhaseTeriible(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        // Works like ShotA_Phase2, with two overlapping sweeps, but uses more rows, aims some rows
        // the other way, and uses slower main shots at speed 0.4.
        int startFlame = flame;
        float HENSA_KAKUDO_HANI = 20;
        float shotHensaKakudo = 180;

        int HENSA_FLAME_HANI = 20;
        int shotHensaFlame = 0;
        //初期霧雨奇数並びタイミングずらし撃ち
        for (int j = 0; j < 6; j++)
        {
            // Each column has seven rows, with y from 2.8 down to -3.2. Rows 0 to 2 aim near 180
            // and rows 3 to 6 near 0, and row 3 queues no main shot.
            for (int i = 0; i < 11; i++)
            {
                //とびだす位置
                for (int k = 0; k < 7; k++)
                {
                    //とびだす中心とびだす中心
                    if (k < 3)
                    {
                        shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    }
                    else
                    {
                        shotHensaKakudo = 0 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    }
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    if (k != 3)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 10, new Vector3(10, 10, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 0.4f, 1, 15, 1, 45);
                    }
                    //とびだす中心
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    // Row 0 adds an extra shot near 180, and row 6 adds one whose angle is jitter
                    // alone, so near 0. Both extra shots use speed 0.7.
                    if (k == 0)
                    {
                        shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                        shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 10, new Vector3(10, 10, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 0.7f, 1, 15, 1, 45);
                    }
                    shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                    if (k == 6)
                    {
                        shotHensaKakudo = ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                        shotHensaFlame = ma.RandomRange(-1 * HENSA_FLAME_HANI, HENSA_FLAME_HANI);
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 10, new Vector3(10, 10, 1), 1.0f, null, new Vector3(3.5f - i * 0.7f, 2.8f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 0.7f, 1, 15, 1, 45);
                    }
                }
                flame = flame + 5;
            }
            // Each wave is 55 frames of columns plus 20, so the first sweep ends at startFlame +
            // 450.
            flame = flame + 20;
        }

        //風体切替え
        flame = startFlame + 50;
        // The second sweep starts at startFlame + 50 with 10 columns, x from -3.15 to 3.15, and
        // six rows from y 2.3 down to -2.7. Rows 2 and 3 queue nothing.
        for (int j = 0; j < 6; j++)
        {
            for (int i = 0; i < 10; i++)
            {
                //とびだす位置
                for (int k = 0; k < 6; k++)
                {
                    //とびだす中心とびだす中心
                    if (k < 3)
                    {
                        shotHensaKakudo = 180 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    }
                    else
                    {
                        shotHensaKakudo = 0 + ma.RandomRange(-1 * HENSA_KAKUDO_HANI, HENSA_KAKUDO_HANI);
                    }
                    int hensaIro = 10;
                    // In this sweep the timing jitter is limited to ±10 frames instead of ±20.
                    shotHensaFlame = ma.RandomRange(-1 * hensaIro, hensaIro);
                    if (k != 2 && k != 3)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 20, 4, 10, new Vector3(15, 15, 1), 1.0f, null, new Vector3(-3.15f + i * 0.7f, 2.3f - k, 0), shotHensaKakudo, null, null, null, 80 + shotHensaFlame, 120, 0.4f, 1, 15, 1, 45);
                    }
                }
                flame = flame + 5;
            }
            // Each wave is 50 + 30 frames, so the routine returns startFlame + 50 + 6*80 =
            // startFlame + 530.
            flame = flame + 30;
        }
        return flame;
    }

}
