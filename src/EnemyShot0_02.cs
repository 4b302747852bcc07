/*
 * Holds bullet patterns for an enemy, each built from calls to FlameShotNWay_StartCoroutine on
 * this object's Enemy component, each call given a start frame and jiki. Shot maps type 0 to
 * Shot02A and type 1 to Shot02D, and throws for any other type. Shot02A to Shot02D each measure
 * the angle from this object to jiki once, through
 * Manager.GetInstance().GetGameobjectToGameobjectKakudo, and derive every shot's angle argument
 * from that single value. Patterns return the frame after their last shot, except Shot02A, whose
 * shots all start at the incoming frame.
 */
using UnityEngine;

/// <summary>
/// 0_02で使われるショットたち。
/// </summary>
public class EnemyShot0_02 : MonoBehaviour, IEnemyShot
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
            flame = Shot02D(flame, phase, shotFrom, jiki);
        }
        else
        {
            // The message names this class, the method and the rejected type.
            throw new System.Exception("[" + GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
        }

        return flame;
    }

    /// <summary>
    /// ショット0_02_A
    /// </summary>
    int Shot02A(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        GameObject targetJiki = jiki;
        // The angle is read once here and used for the whole volley.
        float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, targetJiki);

        float ookisa = 20; //大きさ default = 20
        float sentouSpeed = 2; //先頭の敵弾のスピード　default = 2
        float gensoku = 0.07f; //先頭の弾から1つ後ろの弾に対する減速量
        float zurashiKakudo = 0.8f; //ずらし角度 default = 0.8

        int order = 1000; //描画順：default1000
        int tamasuu = 6; //片側の弾数
        int rensya = 3; //default = 3
        int delay = 15; //x1発射後の休憩時間 default = 15

        SankakuDan(flame, tamasuu, ookisa, order, toJikiKakudo, zurashiKakudo, targetJiki, sentouSpeed, gensoku, rensya, delay);

        // SankakuDan fires everything at flame itself, so the value returned is the same one that
        // came in.
        return flame;
    }

    /// <summary>
    /// 三角形に敵弾を発射する。
    /// </summary>
    /// <param name="flame"></param>
    /// <param name="tamasuu"></param>
    /// <param name="ookisa"></param>
    /// <param name="order"></param>
    /// <param name="toJikiKakudo"></param>
    void SankakuDan(
        int flame,
        int tamasuu,
        float ookisa,
        int order,
        float toJikiKakudo,
        float zurashiKakudo,
        GameObject jiki,
        float sentouSpeed, //先頭の敵弾のスピード
        float gensoku, //先頭の弾から1つ後ろの弾に対する減速量
        int rensya,
        int delay
        )
    {
        // Six pairs mirrored about toJikiKakudo. Pair i is offset by ±0.8 × i degrees with speed 2
        // − 0.07 × i. So pair 0 is two shots straight along the angle at speed 2, and pair 5 sits
        // at ±4.0 degrees at speed 1.65.
        for (int counter = 0; counter < 6; counter++)
        {
            // The fourth argument takes 999, 997 … 989 on this side and 1000, 998 … 990 on the
            // other, so no two shots in the volley share a value.
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
            1000 - (counter * 2) - 1,
            new Vector3(ookisa, ookisa, 1.0f),
            1.0f,
            this.gameObject,
            null,
            toJikiKakudo - (zurashiKakudo * counter),
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            20,


            //減速調整
            sentouSpeed - (gensoku * counter)
            , 1, 10.0f, rensya, delay);

            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
            1000 - (counter * 2),
            new Vector3(ookisa, ookisa, 1.0f),
            1.0f,
            this.gameObject,
            null,
            toJikiKakudo + (zurashiKakudo * counter),
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            20,

            //減速調整
            sentouSpeed - (gensoku * counter)
            , 1, 10.0f, rensya, delay);
        }
    }

    public int Shot02B(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        GameObject targetJiki = jiki;
        float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, targetJiki);

        float ookisa = 30; //大きさ default = 20
        float sentouSpeed = 4; //先頭の敵弾のスピード　default = 2

        int rensya = 15; //default = 3
        int delay = 3; //x1発射後の休憩時間 default = 15

        // An opening call at 90 degrees below the angle to jiki, using the rensya 15 and delay 3
        // set above. Flame then skips rensya × delay = 45 frames before the sweep.
        enemyEnemy.FlameShotNWay_StartCoroutine(
        flame,
        710,
        4,
        2000,
        new Vector3(ookisa, ookisa, 1.0f),
        1.0f,
        this.gameObject,
        null,
        toJikiKakudo - 90,
        jiki, new Vector3(0, 0, 0), 0.0f, 0,
        20,

        //減速調整
        sentouSpeed//先頭の弾の速さ
        , 1, 180.0f, rensya, delay);

        flame = flame + rensya * delay;

        // 100 shots, 3 frames apart. The angle rises by 1 degree per shot, from −90 to +9 relative
        // to jiki, and the fourth argument falls from 1000 to 901. The pattern advances flame by
        // 45 + 300 = 345.
        for (int counter = 0; counter < 100; counter++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
            1000 - counter,
            new Vector3(ookisa, ookisa, 1.0f),
            1.0f,
            this.gameObject,
            null,
            toJikiKakudo - 90 + (counter * 1.0f),
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            20,

            //減速調整
            sentouSpeed
            , 1, 180.0f, 1, 10);
            flame = flame + 3;
        }
        return flame;
    }

    public int Shot02C(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        GameObject targetJiki = jiki;
        float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, targetJiki);

        float ookisa = 20; //大きさ default = 20
        float dookisa = 8; //大きさの増分
        float cikakuDono = 2.0f; //速さ


        // Twelve shots along the same angle, 4 frames apart, each 8 larger than the last (20 up to
        // 108), with the fourth argument falling from 2000. Flame advances by 48.
        for (int counter = 0; counter < 12; counter++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
            2000 - counter,
            new Vector3(ookisa + (counter * dookisa), ookisa + (counter * dookisa), 1.0f),
            1.0f,
            this.gameObject,
            null,
            toJikiKakudo,
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            0,

            //減速調整
            cikakuDono
            , 1, 180.0f, 1, 10);
            flame = flame + 4;
        }
        return flame;
    }

    public int Shot02D(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        GameObject targetJiki = jiki;
        float toJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(this.gameObject, targetJiki);

        float ookisa = 50; //大きさ default = 20
        float speed = 6; //速さ
        float subKakudo = 120.0f; //漸減


        // Thirty shots at size 50 and speed 6 along the same angle, 5 frames apart, for 150 frames
        // in all. The value after 2 starts at 120 and falls by 3 per shot, ending at 33.
        for (int counter = 0; counter < 30; counter++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
            2000 - counter,
            new Vector3(ookisa, ookisa, 1.0f),
            1.0f,
            this.gameObject,
            null,
            toJikiKakudo,
            jiki, new Vector3(0, 0, 0), 0.0f, 0,
            0,

            //減速調整
            speed
            , 2, subKakudo, 1, 10);
            flame = flame + 5;
            subKakudo = subKakudo - 3.0f;
        }
        return flame;
    }

    public int Shot02B_bk(int flame, int phase, GameObject shotFrom, GameObject jiki)
    {
        float speed = 1.5f;

        float subSpeed = 1.5f;
        int rensya = 1;
        int delay = 10;

        int shotLoop;
        // Phase 0 fires 10 shots and every other phase fires 15, all starting at speed 1.5 and
        // rising by 0.4 per shot, 8 frames apart.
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

        for (int shotLoopCounter = 0; shotLoopCounter < shotLoop; shotLoopCounter++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,
            710,
            4,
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

        // Phases 1 and 2 add three shots at 1.5 + 15 × 0.4 = 7.5.
        if (phase == 1 || phase == 2)
        {
            for (int counter = 0; counter < 3; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                4,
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
            // Phase 2 then fires at 7.5, 6.0, 4.5 and 3.0, waits 8 more frames and ends with two
            // shots at 3.0 set 16 frames apart. That gives a total advance of 120 + 24 + 40 + 32 =
            // 216.
            for (int counter = 0; counter < 4; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                4,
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
            flame = flame + 8;

            for (int counter = 0; counter < 2; counter++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                flame,
                710,
                4,
                100 + counter,
                new Vector3(40.0f, 40.0f, 1.0f),
                1.0f,
                this.gameObject,
                null,
                null,
                jiki, new Vector3(0, 0, 0), 0.0f, 0,
                20,
                speed + (shotLoop * subSpeed) - (3 * speed),
                1, 10.0f, rensya, delay);
                flame = flame + 16;
            }
        }

        return flame;
    }
}
