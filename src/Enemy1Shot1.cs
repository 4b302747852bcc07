/*
 * Schedules the bullet patterns of one enemy. Each public Shot method takes a start frame and a
 * rank, queues many timed shots through Enemy.FlameShotNWay_StartCoroutine with spawn points laid
 * on a circle by Spaceship.CirclePos, and returns the frame where its pattern ends so the caller
 * can chain the next pattern from there. Rank 0 and rank 1 pick their own settings, and every
 * other value falls to the last branch. Start must run first, because every Shot method reads the
 * Enemy and Spaceship components it stores, and ShotA_Terrible also reads the Manager component.
 * The fields bunkatsu, hankei and flameAdd are scratch values that each method assigns before
 * reading them.
 */
using UnityEngine;

public class Enemy1Shot1 : MonoBehaviour
{
    GameObject manager;
    /// <summary>
    /// Manager component looked up in Start. Only ShotA_Terrible reads it, for the ma.RandomRange
    /// offset in its last-rank second stage.
    /// </summary>
    Manager ma;
    private Enemy enemyEnemy; //Enemy.csを拾ってくる関数
    private Spaceship enemySpaceship; //Spaceship.csを拾ってくる
    private int flame; //フレーム変数
    /// <summary>
    /// Number of points on the spawn circle for the current pattern. Every Shot method sets it
    /// before its loops, and it is the divisor passed to GetBunkatsuKakudo.
    /// </summary>
    private int bunkatsu;
    /// <summary>
    /// Radius handed to CirclePos. The B methods reassign it for each ring, and on rings past index
    /// 2 it keeps the value set last in the previous iteration.
    /// </summary>
    private float hankei;
    /// <summary>
    /// Frame step between waves. Inside the A methods it is reused for two different steps: first
    /// the offset of the second stage, then the pause between volleys.
    /// </summary>
    private int flameAdd;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object named Manager exists, and the next
        // line would then throw. The lookup runs once per component, not once per shot.
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();

        // Both components must be on this same GameObject. If either is missing, its field stays
        // null and the first Shot call throws.
        enemyEnemy = GetComponent<Enemy>();
        enemySpaceship = GetComponent<Spaceship>();
    }

    //分割数を引数に取り、分割した一つ当たりの角度を返す関数
    private float GetBunkatsuKakudo(int bunkatsu)
    {
        // The integer count is promoted to float: 8 gives 45, 16 gives 22.5, 18 gives 20 and 7
        // gives about 51.43. Callers multiply this angle by a 0-based index, so the points cover
        // the full circle without repeating 360. A count of zero would give infinity, but every
        // count set in this class is at least 3.
        return 360.0f / bunkatsu;
    }

    //難易度EASY

    //Aボタンのパターン
    public int ShotA_Easy(int flame,int rank,GameObject shotFrom,GameObject jiki)
    {
        // Delays the whole pattern 60 frames past the given start. ShotB_Easy does the same, but
        // the Normal and Terrible methods add no such delay.
        flame += 60;
        // Runs exactly once; the loop only scopes the body.
        for (int i = 0; i < 1; i++) //指定の秒数回数繰り返される
        {
            // These values are defaults. The rank branches below overwrite bunkatsu, while radius
            // 1.0 is kept for the first ring.
            bunkatsu = 8; //分割数
            hankei = 1.0f; //半径
            int h_shotNum; //複数wayの数
            int shotSpan; //発射間隔
            if (rank == 0) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                h_shotNum = 5; //複数wayの数
                shotSpan = 80; //発射間隔
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                h_shotNum = 7; //複数wayの数
                shotSpan = 60; //発射間隔
            }
            else //難易度ヘル
            {
                bunkatsu = 16; //分割数
                h_shotNum = 10; //複数wayの数
                shotSpan = 40; //発射間隔
            }

            // First ring: one call per circle point, all at the same frame, with h_shotNum and
            // shotSpan passed as the last two arguments. Rank 0 places points at 0, 45, … 315
            // degrees; the last branch places 16 points 22.5 degrees apart.
            for (int n = 0; n < bunkatsu; n++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,10,1,10,new Vector3(40.0f,40.0f,1.0f),1,gameObject,enemySpaceship.CirclePos(new Vector3(0,0,0),hankei,n*GetBunkatsuKakudo(bunkatsu)),
                    null,jiki,new Vector3(0,0,0),0,30,60,5,2,100,h_shotNum,shotSpan);
            }

            // The second stage uses the smaller 0.7 ring and begins flameAdd frames after the
            // first ring's frame.
            hankei = 0.7f; //半径
            if (rank == 0) //難易度or > 1.0f
            {
                flameAdd = 80; //フレーム加算
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                flameAdd = 60; //フレーム加算
            }
            else //難易度ヘル
            {
                flameAdd = 40; //フレーム加算
            }
            // Worked timing from a start of 0 with rank 0: the first ring fires at 60, this line
            // moves flame to 140, and the three waves below fire at 140, 260 and 380, so the
            // method returns 500. With rank 2 the ring fires at 60 and the waves at 100, 220 and
            // 340, returning 460.
            flame += flameAdd;

            // Only the point count and the h_shotNum passed change with rank here; flameAdd is 120
            // in all three branches.
            if (rank == 0) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                h_shotNum = 1; //複数wayの数
                flameAdd = 120;
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                h_shotNum = 2; //複数wayの数
                flameAdd = 120;
            }
            else //難易度ヘル
            {
                bunkatsu = 16; //分割数
                h_shotNum = 3; //複数wayの数
                flameAdd = 120;
            }

            // Three waves. All calls in one wave share a frame, and flame advances 120 after each
            // wave, including the last, so the returned frame is 120 past the final wave.
            for (int m = 0; m < 3; m++)
            {
                for (int n = 0; n < bunkatsu; n++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                    null, jiki, new Vector3(0, 0, 0), 0, 0, 60, 5.5f, 1, 0, h_shotNum, 20);
                }

                flame += flameAdd; //一定間隔ごとにフレームに加算:緑玉刺し
            }
        }
        return flame;
    }

    //Bボタンのパターン
    public int ShotB_Easy(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Same 60-frame delay as ShotA_Easy.
        flame += 60;

        int del_hankei; //回転させるデルタの数
        float delKakudo; //デルタを回転させるときの角度
        // Every rank uses 18 points. Rank picks how many rings to fire (5, 1 or 2) and the
        // delKakudo value passed to each shot.
        if (rank == 0) //難易度or > 1.0f
        {
            bunkatsu = 18; //分割数
            del_hankei = 5; //回転させるデルタの数
            delKakudo = 60.0f; //デルタの回転角度
        }
        else if (rank == 1) //難易度or > 1.0f
        {
            bunkatsu = 18; //分割数
            del_hankei = 1; //回転させるデルタの数
            delKakudo = 45.0f; //デルタの回転角度
        }
        else //hard
        {
            bunkatsu = 18; //分割数
            del_hankei = 2; //回転させるデルタの数
            delKakudo = 45.0f; //デルタの回転角度
        }

        //360 / 18 = 20 : 360°を18分割して、弾を20度ずつずらしながら出す
        //半径の長さを回転させる数だけ繰り返す
        for (int i = 0; i < del_hankei; i++)
        {
            // The first ring has radius 1.0 and every later ring 1.3. For rank 0, rings 2 to 5
            // therefore share the same points and differ only in start frame.
            if (i == 0)
            {
                hankei = 1.0f; //半径
            }
            else
            {
                hankei = 1.3f; //半径
            }

            for (int n = 0; n < bunkatsu; n++) //18分割
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,10,5,10,new Vector3(40.0f,40.0f,1.0f),1,gameObject,enemySpaceship.CirclePos(new Vector3(0,0,0),hankei,n*GetBunkatsuKakudo(bunkatsu)),null,jiki,new Vector3(0,0,0),0,60,60,2,3,delKakudo,1,40
                );
                // Each shot starts 3 frames after the previous one, even across ring boundaries,
                // so the shots sweep around the circle instead of firing together. From a start of
                // 0 at rank 0, 5 rings of 18 give 90 shots at frames 60 to 327 and a return of
                // 330. Rank 1 returns 114, and any other rank returns 168.
                flame += 3;
            }
        }
        return flame;
    }

    //難易度 NORMAL
    public int ShotA_Normal(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Keeps the start frame so the second stage is scheduled from it, not from the end of the
        // first stage. The two stages therefore overlap in time.
        int ShiroTamaFlame = flame; //白玉フレーム保存用
        // Holds the end of the first stage. The method returns the later of this value and the
        // second stage's end.
        int endOfShiroTamaFlame = flame; //白玉のフレームの終わりを保存用

        // Runs exactly once, like the loop in ShotA_Easy.
        for (int i = 0; i < 1; i++) // 回数繰り返される
        {
            bunkatsu = 8; //分割数
            hankei = 0.7f; //半径
            int h_shotNum; //複数wayの数
            int shotSpan; //発射間隔
            if (rank == 0)
            {
                bunkatsu = 8; //分割数
                h_shotNum = 5; //複数wayの数
                shotSpan = 80; //発射間隔
            }
            else if (rank == 1)
            {
                bunkatsu = 8; //分割数
                h_shotNum = 7; //複数wayの数
                shotSpan = 60; //発射間隔
            }
            else
            {
                bunkatsu = 16; //分割数
                h_shotNum = 10; //複数wayの数
                shotSpan = 40; //発射間隔
            }

            // Ranks 0 and 1 fire 8 steps 60 frames apart; the last rank fires 16 steps 30 frames
            // apart. In every rank the first stage spans exactly 480 frames.
            if (rank == 0 || rank == 1)
            {
                //白玉
                for (int j = 0; j < 8; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {

                        // All points of one step share a frame and the ninth argument, 180 + j*12.
                        // That value rises from 180 to 264 over the eight steps while the points
                        // stay fixed on the 0.7 ring.
                        enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,10,1,10,new Vector3(30.0f,30.0f,1.0f),1,gameObject,enemySpaceship.CirclePos(new Vector3(0,0,0),hankei,k*GetBunkatsuKakudo(bunkatsu)),180+j*12.0f,jiki,new Vector3(0,0,0),0,30,30,2,4,90,1,shotSpan
                );
                    }
                    flame += 60;
                }
            }
            else
            {
                for (int j = 0; j < 16; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {

                        // Here the ninth argument steps by 21, from 180 up to 495 at j = 15.
                        enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,10,1,10,new Vector3(30.0f,30.0f,1.0f),1,gameObject,enemySpaceship.CirclePos(new Vector3(0,0,0),hankei,k*GetBunkatsuKakudo(bunkatsu)),180+j*21.0f,jiki,new Vector3(0,0,0),0,30,30,3,4,90,1,shotSpan
                );
                    }
                    flame += 30;
                }
            }

            endOfShiroTamaFlame = flame;

            hankei = 0.7f; //半径
            // In this block flameAdd is only the offset of the second stage from the start frame:
            // 80, 60 or 40 by rank. Flame is then rewound to the start plus that offset.
            if (rank == 0) //難易度or > 1.0f
            {
                flameAdd = 80; //フレーム加算
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                flameAdd = 60; //フレーム加算
            }
            else //難易度ヘル
            {
                flameAdd = 40; //フレーム加算
            }

            //次のパターンの発射タイミングを緑玉が終わるタイミングに合わせる
            flame = ShiroTamaFlame + flameAdd;

            //変数の初期化
            int n_shotNum; //複数wayの数
            float speed; //複数wayの１ずつ速度
            float del1Speed;
            // Second-stage settings. flameAdd now becomes the 120-frame pause between volleys, and
            // del1Speed is the step between the fanned values passed as the twelfth argument.
            if (rank == 0) //難易度or < 1.0f
            {
                bunkatsu = 8; //分割数
                n_shotNum = 1; //複数wayの数
                speed = 3.5f;
                flameAdd = 120;
                del1Speed = 25f;
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                n_shotNum = 2; //複数wayの数
                speed = 3.5f;
                flameAdd = 120;
                del1Speed = 25f;
            }
            else //難易度ヘル
            {
                bunkatsu = 16; //分割数
                n_shotNum = 2; //複数wayの数
                speed = 5.0f;
                flameAdd = 120;
                del1Speed = 20f;
            }

            // Rank 0 has no second stage. Flame stays at start + 80, so the 480-frame first stage
            // decides the return value.
            if (rank != 0)
            {
                for (int m = 0; m < 3; m++)
                {
                    for (int i2 = 0; i2 < 3; i2++)
                    {

                        for (int n = 0; n < bunkatsu; n++)
                        {
                            // Rank 1 makes three calls per point, with twelfth argument -25, 0 and
                            // 25. Other ranks add the outer pair, giving five calls: -40, -20, 0,
                            // 20 and 40.
                            if (rank != 1)
                            {
                                enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), -del1Speed * 2, 0, 20, speed, 1, 0, n_shotNum, 20);
                            }

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), -del1Speed * 1, 0, 20, speed, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), 0, 0, 20, speed, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), del1Speed * 1, 0, 20, speed, 1, 0, n_shotNum, 20);
                            if (rank != 1)
                            {
                                enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), del1Speed * 2, 0, 20, speed, 1, 0, n_shotNum, 20);
                            }


                        }
                        // Each of the three bursts in a volley starts 20 frames after the previous
                        // one. With the 120 added after each volley, one volley spans 180 frames
                        // and three span 540.
                        flame += 20;
                    }
                    flame += flameAdd; //指定フレームにフレーム加算
                }
            }
        }

        // Returns whichever stage ends later. From a start of 0, rank 0 gives max(480, 80) = 480,
        // rank 1 gives 60 + 540 = 600, and any other rank gives 40 + 540 = 580.
        if (endOfShiroTamaFlame > flame)
        {
            return endOfShiroTamaFlame;
        }

        return flame;
    }

    //Bボタンのパターン
    public int ShotB_Normal(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Number of rings; the ring index chooses the radius below.
        int h_kaisu;

        float del_hankei1; //大きさの違うデルタ変数。通常デルタ
        float del_hankei2; //大きさの違うデルタ変数。下方向にある方のデルタ
        float del_hankei3; //大きさの違うデルタ変数。上方向にある方のデルタ

        float speed1; //速度の違うデルタ変数。通常デルタ
        float speed2; //速度の違うデルタ変数。下方向にある方のデルタ
        float speed3; //速度の違うデルタ変数。上方向にある方のデルタ

        float kaitenKakudo; //全体の回転角度
        // Ranks differ only in point count (9, 30, 12), ring count (3, 3, 5) and kaitenKakudo. The
        // radius and speed values are the same in all three branches.
        if (rank == 0) //難易度or > 1.0f
        {
            bunkatsu = 9; //分割数
            h_kaisu = 3; //半径を変える回数
            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ
            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
            kaitenKakudo = 23.0f; //全体の回転角度
        }
        else if (rank == 1) //難易度or > 1.0f
        {
            bunkatsu = 30; //分割数
            h_kaisu = 3; //半径を変える回数
            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ
            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
            kaitenKakudo = 35.0f; //全体の回転角度
        }
        else //難易度ヘル
        {
            bunkatsu = 12; //分割数
            h_kaisu = 5; //半径を変える回数
            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ
            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
            kaitenKakudo = 23.0f; //全体の回転角度
        }

        //半径を変える回数繰り返す
        for (int i = 0; i < h_kaisu; i++)
        {
            /**白玉**/

            //分割数ごとに
            for (int j = 0; j < bunkatsu; j++)
            {
                // Only ring indices 0 to 2 assign hankei. For the last rank's rings 3 and 4 no
                // branch matches, so hankei keeps the value set last in the previous iteration,
                // speed3 = 1.4, for both shots of that point.
                if (i == 0)
                {
                    hankei = del_hankei1; //半径
                }
                else if (i == 1)
                {
                    hankei = del_hankei2; //半径
                }
                else if (i == 2)
                {
                    hankei = del_hankei3; //半径
                }

                //指定の秒数回数繰り返される
                enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame,10,5,10,new Vector3(40.0f,40.0f,1.0f),1,gameObject,enemySpaceship.CirclePos(new Vector3(0,0,0),hankei,j*GetBunkatsuKakudo(bunkatsu)),null,jiki,new Vector3(0,0,0),0,0,60,2.5f,5,45,1,40
                    );



                /**赤玉**/
                //半径の大きさが秒数変わる
                if (i == 0)
                {
                    hankei = speed1; //半径
                }
                else if (i == 1)
                {
                    hankei = speed2; //半径
                }
                else if (i == 2)
                {
                    hankei = speed3; //半径
                }

                // Rank 0 fires only the first shot at each point.
                if (rank != 0)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(
                       flame, 10, 5, 20, new Vector3(15.0f, 15.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 0, 60, 2.5f, 6, kaitenKakudo, 1, 40
                   );
                }

                // Each point starts 3 frames after the previous one, so the method returns start +
                // rings × points × 3. That is 81 frames for rank 0, 270 for rank 1 and 180 for any
                // other rank.
                flame += 3;
            }
        }

        return flame;
    }

    //難易度 HARD

    //Aボタンのパターン
    public int ShotA_Terrible(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Uses the same two-stage scheme as ShotA_Normal: the second stage is scheduled from this
        // saved start, and the later end is returned.
        int ShiroTamaFlame = flame; //白玉フレーム保存用
        int endOfShiroTamaFlame = flame; //白玉のフレームの終わりを保存用

        for (int i = 0; i < 1; i++) // 回数繰り返される
        {
            bunkatsu = 8; //分割数
            hankei = 0.7f; //半径
            int h_shotNum; //複数wayの数
            int shotSpan; //発射間隔
            // Ranks 0 and 1 share 8 points on radius 1.0; the last rank uses 7 points on radius
            // 0.6. The shotSpan chosen here is reused by the last rank's second stage.
            if (rank == 0)
            {
                bunkatsu = 8; //分割数
                h_shotNum = 1; //複数wayの数
                shotSpan = 80; //発射間隔
                hankei = 1.0f; //半径
            }
            else if (rank == 1)
            {
                bunkatsu = 8; //分割数
                h_shotNum = 1; //複数wayの数
                shotSpan = 60; //発射間隔
                hankei = 1.0f; //半径
            }
            else
            {
                bunkatsu = 7; //分割数
                h_shotNum = 1; //複数wayの数
                shotSpan = 40; //発射間隔
                hankei = 0.6f; //半径
            }

            if (rank == 0 || rank == 1)
            {
                //白玉
                for (int j = 0; j < 10; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {

                        // Each point gets two calls with mirrored ninth arguments, 180 + j*19 and
                        // 180 - j*19. They are equal at j = 0 and spread to 351 and 9 at j = 9.
                        enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 10, 1, 10, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 + j * 19.0f, jiki, new Vector3(0, 0, 0), 0, 30, 30, 3, 2, 180, 1, shotSpan
                );

                        enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 10, 1, 10, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 - j * 19.0f, jiki, new Vector3(0, 0, 0), 0, 30, 30, 3, 2, 180, 1, shotSpan
                );
                    }
                    // Ten steps 20 frames apart give ranks 0 and 1 a first stage of 200 frames.
                    flame += 20;
                }
            }
            else
            {
                // The last rank runs 123 steps 9 frames apart, spanning 1107 frames. Its ninth
                // argument rises by 3 per step, from 180 to 546.
                for (int j = 0; j < 123; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {

                        enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 10, 1, 10, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 + j * 3.0f, jiki, new Vector3(0, 0, 0), 0, 30, 30, 3, 4, 90, 1, shotSpan
                );
                    }
                    flame += 9;
                }
            }

            endOfShiroTamaFlame = flame;
            // Writes the first stage's end frame to the Unity console on every call.
            Debug.Log("endOfShiroTamaFlame = " + endOfShiroTamaFlame);

            hankei = 0.9f; //半径
            // As in ShotA_Normal, 80, 60 or 40 is the delay of the second stage from the start
            // frame.
            if (rank == 0) //難易度or > 1.0f
            {
                flameAdd = 80; //フレーム加算
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                flameAdd = 60; //フレーム加算
            }
            else //難易度ヘル
            {
                flameAdd = 40; //フレーム加算
            }

            //次のパターンの発射タイミングを緑玉が終わるタイミングに合わせる
            flame = ShiroTamaFlame + flameAdd;

            //初期化
            int n_shotNum = 1; //複数wayの数
            // Second-stage settings. Only rank 1 and the last rank go on to fire, and n_shotNum is
            // 1 in every branch.
            if (rank == 0) //難易度or < 1.0f
            {
                bunkatsu = 3; //分割数
                n_shotNum = 1; //複数wayの数
                hankei = 0.9f; //半径
                flameAdd = 120;
            }
            else if (rank == 1) //難易度or > 1.0f
            {
                bunkatsu = 8; //分割数
                n_shotNum = 1; //複数wayの数
                hankei = 0.9f; //半径
                flameAdd = 120;
            }
            else
            {
                bunkatsu = 7; //分割数
                n_shotNum = 1; //複数wayの数
                hankei = 0.5f; //半径
                flameAdd = 60;
            }


            // Rank 1 fires two volleys of three bursts. Each point gets five calls: one with
            // eleventh argument (0, 2, 0), and four with twelfth arguments -20, -10, 10 and 20.
            // One volley spans 3 × 20 + 120 = 180 frames, so the stage ends 60 + 360 = 420 frames
            // after the start.
            if (rank == 1)
            {
                for (int m = 0; m < 2; m++)
                {
                    for (int m_2 = 0; m_2 < 3; m_2++)
                    {
                        for (int n = 0; n < bunkatsu; n++)
                        {
                            enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                            null, jiki, new Vector3(0, 2, 0), 0, 0, 20, 5, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), -20, 0, 20, 5, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), -10, 0, 20, 5, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), 10, 0, 20, 5, 1, 0, n_shotNum, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(
                                flame, 730, 4, 20, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, n * GetBunkatsuKakudo(bunkatsu)),
                                null, jiki, new Vector3(0, 0, 0), 20, 0, 20, 5, 1, 0, n_shotNum, 20);
                        }
                        flame += 20;
                    }
                    flame += flameAdd; //指定フレームにフレーム加算
                }
            }
            else if (rank != 0)
            {
                // Reached only for ranks other than 0 and 1, since rank 1 took the branch above.
                // It runs 26 rounds 36 frames apart, 936 frames starting 40 after the start. Each
                // point passes 180 - post*3 plus the value of ma.RandomRange(-5f, 5f), along with
                // the shotSpan of 40 set in the first stage.
                for (int post = 0; post < 26; post++)
                {
                    for (int m = 0; m < bunkatsu; m++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(
                            flame, 730, 4, 30, new Vector3(30.0f, 30.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, m * GetBunkatsuKakudo(bunkatsu)),
                            180 - (post * 3) + ma.RandomRange(-5f, 5f), jiki, new Vector3(0, 0, 0), 0, 30, 240, 2.5f, 5, 72, 1, shotSpan
                            );
                    }
                    flame += 36;
                }
            }
        }

        // Rank 0 fires no second stage, which leaves flame at start + 80.
        Debug.Log("赤玉フレーム = " + flame);

        // From a start of 0, rank 0 returns 200 and rank 1 returns 420. Any other rank returns
        // 1107, because its second stage ends at 976, before the first stage ends at 1107.
        if (endOfShiroTamaFlame > flame)
        {
            return endOfShiroTamaFlame;
        }

        return flame;
    }

    //Bボタンのパターン
    public int ShotB_Terrible(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        int h_hankei_kaisu; //半径を変える回数

        float s_delkakudo; //回転させるデルタの角度幅

        float del_hankei1; //大きさの違うデルタ変数。通常デルタ
        float del_hankei2; //大きさの違うデルタ変数。下方向にある方のデルタ
        float del_hankei3; //大きさの違うデルタ変数。上方向にある方のデルタ

        float speed1; //速度の違うデルタ変数。通常デルタ
        float speed2; //速度の違うデルタ変数。下方向にある方のデルタ
        float speed3; //速度の違うデルタ変数。上方向にある方のデルタ

        // Rank picks point count (18, 40, 12), ring count (3, 3, 4) and s_delkakudo. The radius
        // and speed values are identical across branches.
        if (rank == 0) //難易度or > 1.0f
        {
            bunkatsu = 18; //分割数
            h_hankei_kaisu = 3; //半径を変える回数
            s_delkakudo = 23; //回転させるデルタの角度幅

            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ

            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
        }
        else if (rank == 1) //難易度or > 1.0f
        {
            bunkatsu = 40; //分割数
            h_hankei_kaisu = 3; //半径を変える回数
            s_delkakudo = 23; //回転させるデルタの角度幅

            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ

            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
        }
        else //難易度ヘル
        {
            bunkatsu = 12; //分割数
            h_hankei_kaisu = 4; //半径を変える回数
            s_delkakudo = 20; //回転させるデルタの角度幅

            del_hankei1 = 0.7f; //通常デルタ
            del_hankei2 = 0.9f; //下方向にある方のデルタ
            del_hankei3 = 1.1f; //上方向にある方のデルタ

            speed1 = 1.2f; //通常デルタ
            speed2 = 1.3f; //下方向にある方のデルタ
            speed3 = 1.4f; //上方向にある方のデルタ
        }

        for (int i = 0; i < h_hankei_kaisu; i++)
        {
            //分割数ごとに
            for (int j = 0; j < bunkatsu; j++)
            {
                // As in ShotB_Normal, ring index 3 of the last rank matches no branch. It reuses
                // 1.4, the speed3 value set last in the previous iteration.
                if (i == 0)
                {
                    hankei = del_hankei1; //半径
                }
                else if (i == 1)
                {
                    hankei = del_hankei2; //半径
                }
                else if (i == 2)
                {
                    hankei = del_hankei3; //半径
                }


                /**白玉**/

                //難易度hardの時だけ特殊なので、if文で分岐
                if (rank == 0)
                {
                    // Rank 0 lowers kaitenKaku by 2 per point, from 45 at j = 0 to 11 at j = 17,
                    // and passes it as the seventeenth argument.
                    float kaitenKaku = 45.0f - j * 2;

                    enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 10, 5, 10, new Vector3(40.0f, 40.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 60, 60, 2.0f, 5, kaitenKaku, 1, 40
                );
                }
                //難易度 HELL
                else if (rank == 1)
                {
                    //特殊なフォーのやつ 7回ずつ出して10回休み
                    if (0 < j && j < 7 || 10 < j && j < 17 || 20 < j && j < 27 || 30 < j && j < 37)
                    {
                        // The condition admits j = 1–6, 11–16, 21–26 and 31–36: six points in each
                        // block of ten, 24 of the 40. Points j = 0, 7–10, 17–20, 27–30 and 37–39
                        // fire no white shot.
                        float kaitenKaku = 45.0f - j * 2;

                        enemyEnemy.FlameShotNWay_StartCoroutine(
                           flame, 10, 5, 10, new Vector3(40.0f, 40.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 60, 60, 2.0f, 7, 20, 1, 40
                           );
                    }
                }
                else
                {
                    // The last rank lowers kaitenKaku by 3 per point, from 72 at j = 0 to 39 at j
                    // = 11, and passes a slower 1.5 as the fifteenth argument.
                    float kaitenKaku = 72.0f - j * 3;

                    enemyEnemy.FlameShotNWay_StartCoroutine(
                    flame, 10, 5, 10, new Vector3(40.0f, 40.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 60, 60, 1.5f, 5, kaitenKaku, 1, 40
                );
                }



                /**緑玉**/
                //半径の大きさが秒数変わる
                if (i == 0)
                {
                    hankei = speed1; //半径
                }
                else if (i == 1)
                {
                    hankei = speed2; //半径
                }
                else if (i == 2)
                {
                    hankei = speed3; //半径
                }

                //難易度hardの時だけ特殊なので、if文で分岐
                if (rank == 1)
                {
                    //特殊なフォーのやつ 7回ずつ出して10回休み
                    if (5 < j && j < 12 || 15 < j && j < 22 || 25 < j && j < 32 || 35 < j && j < 40)
                    {
                        // Rank 1's second shots use the windows j = 6–11, 16–21, 26–31 and 36–39,
                        // five points later than the white windows. The two shot types therefore
                        // alternate around the 40-point circle and overlap at the window edges.
                        enemyEnemy.FlameShotNWay_StartCoroutine(
                       flame, 10, 5, 20, new Vector3(15.0f, 15.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 60, 60, 2.5f, 8, 15, 1, 20
                   );
                    }
                }
                else if (rank != 0)
                {
                    // The last rank fires a second shot at every point, passing s_delkakudo (20);
                    // rank 0 fires none.
                    enemyEnemy.FlameShotNWay_StartCoroutine(
                       flame, 10, 5, 20, new Vector3(15.0f, 15.0f, 1.0f), 1, gameObject, enemySpaceship.CirclePos(new Vector3(0, 0, 0), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0, 0, 0), 0, 60, 60, 2.5f, 6, s_delkakudo, 1, 40
                   );
                }

                // Points are 2 frames apart, so the method returns start + rings × points × 2.
                // That is 108 frames for rank 0, 240 for rank 1 and 96 for any other rank.
                flame += 2;
            }
        }


        return flame;
    }
}
