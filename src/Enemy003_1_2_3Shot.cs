/*
 * Builds timed bullet patterns for one enemy. Shot picks one of six pattern methods from a type
 * code, and each method makes many calls to the Enemy component's FlameShotNWay_StartCoroutine,
 * taking bullet origins on rings from Spaceship.CirclePos. Each pattern takes a starting flame
 * value, advances it as it lays out rings and waves, and returns the advanced value so the caller
 * can chain work after it. The fields bunkatsu, hankei and flameAdd are scratch state shared by
 * all patterns, and each pattern sets them before reading them. Start must run before Shot,
 * because the patterns use the components it caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy003_1_2_3Shot : MonoBehaviour, IEnemyShot
{
    /// <summary>
    /// Holds the scene object named "Manager"; ma is its Manager component, which ShotA_Terrible
    /// uses for the random spread on rank 2.
    /// </summary>
    GameObject manager;
    Manager ma;
    /// <summary>
    /// Components on this same GameObject: enemyEnemy receives every shot call and enemySpaceship
    /// supplies the ring positions. Both stay null until Start runs.
    /// </summary>
    Enemy enemyEnemy;
    Spaceship enemySpaceship;

    int flame;

    /// <summary>
    /// Shared scratch values. bunkatsu is the number of points on a ring, hankei is the radius
    /// passed to CirclePos, and flameAdd is the extra gap between waves or phases. Every pattern
    /// overwrites them before it reads them.
    /// </summary>
    int bunkatsu;
    float hankei;
    int flameAdd;

    /// <summary>
    /// Caches the Manager, Enemy and Spaceship components once. GameObject.Find returns null when
    /// no object has that name, and the GetComponent call after it would then throw.
    /// </summary>
    void Start()
    {
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager> ();
        enemyEnemy = gameObject.GetComponent<Enemy>();
        enemySpaceship = gameObject.GetComponent<Spaceship>();
    }

    /// <summary>
    /// Angle step in degrees between bunkatsu evenly spaced points, so j times this value goes once
    /// round the circle. For 8 points the step is 45, giving 0, 45 … 315; for 18 points it is 20.
    /// </summary>
    float GetBunkatsuKakudo(int bunkatsu)
    {
        return 360f / bunkatsu;
    }

    /// <summary>
    /// Dispatches on a two-digit type. The tens digit picks pattern A (1) or B (2), and the units
    /// digit picks Easy (1), Normal (2) or Terrible (3), so 22 runs ShotB_Normal. phase is passed
    /// on as the rank that each pattern branches on. The return value is the flame value the chosen
    /// pattern ends at.
    /// </summary>
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        if (type == 11)
        {
            flame = ShotA_Easy(flame, phase, shotFrom, jiki);
        }
        else if (type == 21)
        {
            flame = ShotB_Easy(flame, phase, shotFrom, jiki);
        }
        else if (type == 12)
        {
            flame = ShotA_Normal(flame, phase, shotFrom, jiki);
        }
        else if (type == 22)
        {
            flame = ShotB_Normal(flame, phase, shotFrom, jiki);
        }
        else if (type == 13)
        {
            flame = ShotA_Terrible(flame, phase, shotFrom, jiki);
        }
        else if (type == 23)
        {
            flame = ShotB_Terrible(flame, phase, shotFrom, jiki);
        }
        else
        {
            // Any other type code throws, with a message naming the class, this method and the
            // rejected type.
            throw new System.Exception("[" + GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
        }

        return flame;
    }

    //イージー1番低い難易度
    public int ShotA_Easy(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
      	// Starts 60 past the given flame, fires one outer ring of radius 1, then three inner rings
      	// of radius 0.7 spaced 120 apart. Traced from flame 0, rank 0 puts the outer ring at 60
      	// and inner rings at 140, 260 and 380, and returns 500. Rank 1 puts inner rings at 120,
      	// 240 and 360 and returns 480.
      	flame = flame + 60; //-------------------------------------------------------1

        for (int i = 0; i < 1; i++)
        {
            if (rank == 0)
            {
                bunkatsu = 8;
                hankei = 1f;
                int type = 5;
                int shotPower = 80;

                // Every point of the outer ring gets the same flame value, so the whole ring
                // shares one start; only the wave loops below move flame forward.
                for (int j = 0; j < bunkatsu; j++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 60, 5f, 2, 100f, type, shotPower);
                }       //------------------------------------------------------------2

                // The first inner ring starts flameAdd (80 here) after the outer ring. flameAdd is
                // then reused as the 120 gap between the three inner rings.
                hankei = 0.7f;
                flameAdd = 80;
                flame = flame + flameAdd;
                bunkatsu = 8;
                type = 1;
                flameAdd = 120;
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 0, 60, 5.5f, 1, 0f, type, 20
                        );
                    }
                    flame = flame + flameAdd;   //-------------------------------------------------------4
                }
            }

            else if (rank == 1) //通常ノーマルの難易度
            {
                bunkatsu = 8;
                hankei = 1f;
                int type = 7;
                int shotPower = 60;

                for (int j = 0; j < bunkatsu; j++){
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 60, 5f, 2, 100f, type, shotPower);
                }   //-------------------------------------------------------2

                hankei = 0.7f;
                flameAdd = 60;
                flame = flame + flameAdd;
                bunkatsu = 8;
                type = 2;
                flameAdd = 120;
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 0, 60, 5.5f, 1, 0f, type, 20
                        );
                    }
                    flame = flame + flameAdd;   //-------------------------------------------------------4
                }
            }
            else { //難しい難易度
                // Rank 2 and any other rank land here. They use 16 points (22.5 degrees apart), a
                // lower shotPower and a shorter 40 gap, so from flame 0 the inner rings fall at
                // 100, 220 and 340 and the method returns 460.
                bunkatsu = 16;
                hankei = 1f;
                int type = 10;
                int shotPower = 40;

                for (int j = 0; j < bunkatsu; j++){
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 60, 5f, 2, 100f, type, shotPower);
                }   //-----------------------------------------------------------------2

                hankei = 0.7f;
                flameAdd = 40;
                flame = flame + flameAdd;
                bunkatsu = 16;
                type = 3;
                flameAdd = 120;
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 0, 60, 5.5f, 1, 0f, type, 20
                        );
                    }
                    flame = flame + flameAdd;       //-----------------------------------------------4
                }
            }
        }
        return flame;
    }

    /// <summary>
    /// Unlike ShotA_Easy, flame grows by 3 after every call, so a ring of 18 points is spread over
    /// 54 flames instead of starting together. From flame 0, ranks 0 and 1 fire one ring at radius
    /// 1 over 60 to 111 and return 114. Any other rank adds a second ring at radius 1.3 over 114 to
    /// 165 and returns 168.
    /// </summary>
    public int ShotB_Easy(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        flame = flame + 60; //--------------------------------------------------------------1

        int angleRange;
        int way;

        if (rank == 0)
        {
            bunkatsu = 18;
            angleRange = 60;
            way = 1;
        }
        else if (rank == 1)
        {
            bunkatsu = 18;
            angleRange = 45;
            way = 1;
        }
        else
        {
            bunkatsu = 18;
            angleRange = 45;
            way = 2;
        }

        // way is the ring count. Ring 0 uses radius 1 and any later ring uses 1.3. angleRange (60
        // for rank 0, otherwise 45) goes unchanged into every call.
        for (int i = 0; i < way; i++)
        {
            if (i == 0)
            {
                hankei = 1f;
            }
            else
            {
                hankei = 1.3f;
            }

            for (int j = 0; j < bunkatsu; j++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 60, 60, 2f, 3, angleRange, 1, 40);
                flame = flame + 3;      //-------------------------------------------------------2
            }
        }
        return flame;
    }

    //ノーマル実行
    public int ShotA_Normal(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Runs two phases that both start near the incoming flame. flameA keeps that start so the
        // second phase can be laid out from it, and flameB records where the first phase ended.
        // The method returns the later of the two ends, because the phases overlap and the caller
        // must wait for both.
        int flameA;
        int flameB;
        flameA = flame;
        flameB = flame;

        for (int i = 0; i < 1; i++)
        {
            bunkatsu = 8;
            hankei = 0.7f;
            int type;
            int shotPower;

            if (rank == 0)
            {
                bunkatsu = 8;
                type = 5;
                shotPower = 80;
            }
            else if (rank == 1)
            {
                bunkatsu = 8;
                type = 7;
                shotPower = 60;
            }
            else
            {
                bunkatsu = 16;
                type = 10;
                shotPower = 40;
            }

            float limitAngle;
            float speedUp;

            // Ranks 0 and 1 fire 8 waves 60 apart, and each wave passes 180 + j * 12 (from 180 up
            // to 264). Either way the first phase spans 480, so from flame 0 it ends at 480.
            if (rank == 0 || rank == 1) //玉アクリル1=通常ノーマルの難易度
            {
                for (int j = 0; j < 8; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 + j * 12, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 30, 2f, 4, 90f, 1, shotPower
);
                    }
                    flame = flame + 60;
                }
            }
            else if (rank == 2)
            {
                // Rank 2 fires 16 waves, 30 apart, of 16 points each. The extra value is 180 +
                // angle * 21, from 180 up to 495; 16 × 30 again spans 480.
                for (int angle = 0; angle < 16; angle++)
                {
                    for (int j = 0; j < bunkatsu; j++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), 180 + angle * 21, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 30, 3f, 4, 90f, 1, shotPower
);
                    }
                    flame = flame + 30;
                }
            }

            // flameB keeps the end of the first phase. flame is then rewound to flameA plus a rank
            // delay of 80, 60 or 40, so the second phase begins soon after the first phase starts
            // rather than after it ends.
            flameB = flame;
            hankei = 0.7f;
            if (rank == 0)
            {
                flameAdd = 80;
            }
            else if (rank == 1)
            {
                flameAdd = 60;
            }
            else
            {
                flameAdd = 40;
            }
            flame = flameA + flameAdd;

            if (rank == 0)
            {
                bunkatsu = 8;
                type = 1;
                speedUp = 3.5f;
                flameAdd = 120;
                limitAngle = 25f;
            }
            else if (rank == 1)
            {
                bunkatsu = 8;
                type = 2;
                speedUp = 3.5f;
                flameAdd = 120;
                limitAngle = 25f;
            }
            else
            {
                bunkatsu = 16;
                type = 2;
                speedUp = 5f;
                flameAdd = 120;
                limitAngle = 20f;
            }

            // Rank 0 skips the second phase, so from flame 0 it returns flameB = 480. Ranks 1 and
            // 2 fire 3 groups of 3 rings, with 20 between rings and flameAdd 120 after each group:
            // 180 per group, 540 in all. From flame 0, rank 1 ends at 600 and rank 2 at 580, both
            // later than flameB.
            switch (rank)
            {
                case 0:
                    break;
                case 1:
                case 2:
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            for (int l = 0; l < bunkatsu; l++)
                            {
                                // Each ring point gets a fan of calls that differ only in the
                                // offset argument: -limitAngle, 0 and +limitAngle, plus ±2 ×
                                // limitAngle on rank 2. That makes 3 calls per point for rank 1
                                // (±25) and 5 for rank 2 (±20 and ±40).
                                if (rank == 2)
                                {
                                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, l * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), -limitAngle * 2f, 0, 20, speedUp, 1, 0f, type, 20);
                                }
                                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, l * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), -limitAngle * 1f, 0, 20, speedUp, 1, 0f, type, 20);
                                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, l * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 0, 20, speedUp, 1, 0f, type, 20);
                                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, l * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), limitAngle * 1f, 0, 20, speedUp, 1, 0f, type, 20);
                                if (rank == 2)
                                {
                                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, l * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), limitAngle * 2f, 0, 20, speedUp, 1, 0f, type, 20);
                                }
                            }
                            flame = flame + 20;
                        }
                        flame = flame + flameAdd;
                    }
                    break;
                default:
                    break;
            }
        }
        // Returns whichever phase ends later.
        if (flameB > flame)
        {
            return flameB;
        }
        return flame;
    }

    //ノーマル最後の難易度
    public int ShotB_Normal(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // No lead-in delay here: the first call uses the incoming flame, and flame grows by 3
        // after each ring point. Ring i takes its radius from hankeiList while i < 3. From flame 0
        // the method returns 81 for rank 0 (9 points × 3 rings × 3), 270 for rank 1 and 180 for
        // rank 2.
        float[] hankeiList;
        int angleRange;
        int way;

        if (rank == 0)
        {
            bunkatsu = 9;
            hankeiList = new float[] {0.7f, 0.9f, 1.1f };
            way = 3;
            angleRange = 23;
        }
        else if (rank == 1)
        {
            bunkatsu = 30;
            hankeiList = new float[3] { 0.7f, 0.9f, 1.1f };
            way = 3;
            angleRange = 35;
        }
        else
        {
            bunkatsu = 12;
            hankeiList = new float[3] { 0.7f, 0.9f, 1.1f };
            way = 5;
            angleRange = 23;
        }

        for (int i = 0; i < way; i++)
        {
            for (int j = 0; j < bunkatsu; j++)
            {
                // Rank 2 asks for 5 rings. Rings 3 and 4 are past the end of hankeiList, so they
                // keep the last radius the loop set, 1.4.
                if (i < hankeiList.Length)
                {
                    hankei = hankeiList[i];
                }
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0.0f, 0, 60, 2.5f, 5, 45f, 1, 40);

                // After the main bullet, the radius moves out to 1.2, 1.3 or 1.4 for rings 0 to 2,
                // for a smaller second bullet at the same angle. Only ranks 1 and 2 fire it, with
                // their own angleRange. The next point resets the radius from hankeiList.
                if (i == 0)
                {
                    hankei = 1.2f;
                }
                else if (i == 1)
                {
                    hankei = 1.3f;
                }
                else if (i == 2)
                {
                    hankei = 1.4f;
                }

                if (rank == 1 || rank == 2)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 20, new Vector3(15, 15, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 0, 60, 2.5f, 6, angleRange, 1, 40
);
                }
                flame = flame + 3;
            }
        }
        return flame;
    }

    /// <summary>
    /// Two overlapping phases, as in ShotA_Normal. flameA holds the start, flameB holds the end of
    /// the first phase, and the later of the two ends is returned.
    /// </summary>
    public int ShotA_Terrible(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        int flameA;
        int flameB;
        flameA = flame;
        flameB = flame;

        for (int i = 0; i < 1; i++)
        {
            bunkatsu = 8;
            hankei = 0.7f;
            int type;
            int shotPower;

            if (rank == 0)
            {
                bunkatsu = 8;
                type = 1;
                shotPower = 80;
                hankei = 1f;
            }
            else if (rank == 1)
            {
                bunkatsu = 8;
                type = 1;
                shotPower = 60;
                hankei = 1f;
            }
            else
            {
                bunkatsu = 7;
                type = 1;
                shotPower = 40;
                hankei = 0.6f;
            }

            // Ranks 0 and 1 fire 10 waves 20 apart. Each ring point gets two calls with mirrored
            // values, 180 + j * 19 and 180 - j * 19, so the two sweeps open out from 180 by 19 per
            // wave. The phase spans 200.
            if (rank == 0 || rank == 1)
            {
                for (int j = 0; j < 10; j++)   //もともとは8
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 + j * 19, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 30, 3f, 2, 180f, type, 
shotPower);

                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(30, 30, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 - j * 19, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 30, 3f, 2, 180f,                    type, shotPower);
                    }
                    flame = flame + 20;
                }
            }
            else if (rank == 2)
            {
                // Rank 2 fires 85 waves of 7 points at radius 0.6, 14 apart. The extra value
                // climbs by 4 per wave, from 180 to 516, so the phase spans 85 × 14 = 1190.
                for (int j = 0; j < 85; j++)
                {
                    for (int k = 0; k < bunkatsu; k++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(20, 20, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, k * GetBunkatsuKakudo(bunkatsu)), 180 + j * 4, jiki, new Vector3(0f, 0f, 0f), 0f, 30, 30, 2f, 6, 60f, type, shotPower
);
                    }
                    flame = flame + 14;      //ここの値を変更した。元は21だったのを14に変更しました。
                }
            }
            // flameB records the first phase's end. The second phase then restarts from flameA
            // plus 80, 60 or 180, depending on rank, so it overlaps the first.
            flameB = flame;
            Debug.Log("endOfShiroTamaFlame = " + flameB);
                hankei = 0.9f;
                if (rank == 0)
                {
                    flameAdd = 80;
                }
                else if (rank == 1)
                {
                    flameAdd = 60;
                }
                else
                {
                    flameAdd = 180;
                }
                flame = flameA + flameAdd;

            // Only ranks 1 and 2 have a firing loop below. Rank 0 therefore fires no second phase
            // and returns flameB, which is start + 200.
            if (rank == 0)
            {
                bunkatsu = 3;
                type = 1;
                hankei = 0.9f;
                flameAdd = 120;
            }
            else if (rank == 1)
            {
                bunkatsu = 8;
                type = 1;
                hankei = 0.9f;
                flameAdd = 120;
            }
            else if (rank == 2)
            {
                bunkatsu = 7;           //なんか偶数飯4になってしまう
                type = 1;
                hankei = 0.5f;
                flameAdd = 60;
            }

            // Rank 1 fires 2 groups of 3 rings of 8 points, with 20 between rings and 120 after
            // each group: 360 in all. From flame 0 it ends at 420, later than flameB = 200. Each
            // point gets five calls: one with a (0, 2, 0) vector and offset 0, and four with
            // offsets -20, -10, 10 and 20.
            if (rank == 1)
            {
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        for (int n = 0; n < bunkatsu; n++)
                        {
                            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject/*三角*/, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 2f, 0f), 0f, 0, 20, 5f, 1,
0f,  type, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject/*三角*/,                                      enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), -20f, 0, 20, 5f, 1,
0f,  type, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject/*三角*/,                                      enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), -10f, 0, 20, 5f, 1,
0f,  type, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject/*三角*/,                                      enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 10f, 0, 20, 5f, 1,
0f,  type, 20);

                            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 20, new Vector3(30, 30, 1), 1f, gameObject/*三角*/,                                      enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 20f, 0, 20, 5f,
1, 0f,  type, 20);
                        }
                        flame = flame + 20;

                    }
                    flame = flame + flameAdd;
                }
            }
            else if (rank == 2)
            {
                // Rank 2 fires 31 waves of 7 points at radius 0.5, 30 apart. The extra value steps
                // down by 3 from 180, plus a ma.RandomRange(-7f, 7f) jitter. From flame 0 this
                // phase ends at 180 + 930 = 1110, so the first phase's 1190 is returned.
                for (int j = 0; j < 31; j++)
                {
                    for (int n = 0; n < bunkatsu; n++)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 730, 4, 30, new Vector3(30, 30, 1), 1f, gameObject/*三角*/, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, n * GetBunkatsuKakudo(bunkatsu)), 180 - j * 3 + ma.RandomRange(-7f, 7f), jiki, new
Vector3(0f, 0f, 0f), 0f, 30, 240, 2.5f, 5, 72f,    type, shotPower);
                    }
                    flame = flame + 30;

                }
            }
        }
        Debug.Log("赤玉フレーム = " + flame);
        if (flameB > flame)
        {
            return flameB;
        }
        return flame;
    }

    //ノーマル一番難しい難易度
    public int ShotB_Terrible(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        // Uses the same ring layout as ShotB_Normal and starts at the incoming flame, but flame
        // grows by only 2 per ring point. From flame 0, rank 0 returns 108 (18 × 3 × 2), rank 1
        // returns 240 (40 × 3 × 2) and rank 2 returns 96 (12 × 4 × 2). Rank 2's fourth ring keeps
        // radius 1.4.
        float[] hankeiList;
        int angleRangeB;
        int wayB;

        if (rank == 0)
        {
            bunkatsu = 18;
            hankeiList = new float[3] { 0.7f, 0.9f, 1.1f };
            wayB = 3;
            angleRangeB = 23;
        }
        else if (rank == 1)
        {
            bunkatsu = 40;
            hankeiList = new float[3] { 0.7f, 0.9f, 1.1f };
            wayB = 3;
            angleRangeB = 23;
        }
        else
        {
            bunkatsu = 12;
            hankeiList = new float[3] { 0.7f, 0.9f, 1.1f };
            wayB = 4;   // 6だと間隔が近すぎて重なってしまつて速度がおかしくなつてしまつた。
            angleRangeB = 20;
        }

        for (int i = 0; i < wayB; i++)
        {
            float limitAngle;
            for (int j = 0; j < bunkatsu; j++)
            {
                if (i < hankeiList.Length)
                {
                    hankei = hankeiList[i];
                }

                // Rank 0 narrows the limitAngle it passes by 2 per point, from 45 down to 11 over
                // 18 points. Rank 2 uses 72 - 3j, from 72 down to 39 over 12 points.
                if (rank == 0)
                {
                    limitAngle = 45f - j * 2f;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0.0f, 60, 60, 2f, 5, limitAngle, 1, 40);
                }
                else if (rank == 1)
                {
                    // Rank 1 fires its main bullet only for points 1–6, 11–16, 21–26 and 31–36 of
                    // its 40, leaving gaps around 0, 10, 20 and 30. These calls pass a fixed 20 in
                    // the angle position.
                    if (0 < j && j < 7 || 10 < j && j < 17 || 20 < j && j < 27 || 30 < j && j < 37)
                    {
                        limitAngle = 45f - j * 2f;
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0.0f, 60, 60, 2f, 7, 20f, 1, 40);
                    }
                }
                else if (rank == 2)
                {
                    limitAngle = 72f - j * 3f;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 10, new Vector3(40, 40, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0.0f, 60, 60, 1.5f, 5, limitAngle, 1, 40);
                }

                if (i == 0)
                {
                    hankei = 1.2f;
                }
                else if (i == 1)
                {
                    hankei = 1.3f;
                }
                else if (i == 2)
                {
                    hankei = 1.4f;
                }
            
                if (rank == 1)
                {
                    // Rank 1's smaller outer bullet covers points 6–11, 16–21, 26–31 and 36–39.
                    // These runs are staggered against the main bullet's runs, so the two sets
                    // alternate round the ring. Rank 2 fires the outer bullet at every point.
                    if (5 < j && j < 12 || 15 < j && j < 22 || 25 < j && j < 32 || 35 < j && j < 40)
                    {
                        enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 20, new Vector3(15, 15, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 60, 60, 2.5f, 8, 15f, 1, 20);
                    }
                }
                else if (rank == 2)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 20, new Vector3(15, 15, 1), 1f, gameObject, enemySpaceship.CirclePos(new Vector3(0f, 0f, 0f), hankei, j * GetBunkatsuKakudo(bunkatsu)), null, jiki, new Vector3(0f, 0f, 0f), 0f, 60, 60, 2.5f, 6, angleRangeB, 1, 40
);
                    }
                // flame advances on every point, including points that rank 1 skips, so the timing
                // stays evenly spaced around the ring.
                flame = flame + 2;
            }
        }
        return flame;
    }
}
