/*
 * Queues timed enemy bullet patterns. Each public Shot method takes a starting frame number and a
 * rank, picks per-rank values, and hands a series of volleys to the Enemy component through
 * FlameShotNWay_StartCoroutine, each tagged with the frame at which it should fire. Between calls
 * the methods only add to their frame counter, so a pattern's whole timing is fixed when the
 * method runs. The returned number is the frame after the last spacing, so a caller can start the
 * next pattern there. Start must run first, because every method uses the cached Enemy component,
 * and Shot04A and Shot05A also ask the cached Manager for a value between this object and jiki.
 * Rank 0 and rank 1 get their own values; other ranks take each method's final else branch, though
 * Shot01A and Shot05A then fire only for rank 2.
 */
using UnityEngine;

public class EnemyShotPractice : MonoBehaviour
{
    GameObject manager;     //managerオブジェクト
    /// <summary>
    /// Manager component of the object named "Manager", set in Start; used here only for
    /// GetGameobjectToGameobjectKakudo between this object and the target.
    /// </summary>
    Manager ma;
    /// <summary>
    /// Enemy component on this same GameObject; every volley goes to its
    /// FlameShotNWay_StartCoroutine, so the shot methods throw if Start has not run or the
    /// component is absent.
    /// </summary>
    Enemy enemyEnemy;
    /// <summary>
    /// Every shot method has a parameter of the same name, which hides this field inside that
    /// method; the frame count travels through parameters and return values instead.
    /// </summary>
    int flame;          //反復処理してショットをフレームごとに撃つ

    int bunkatsu;        //分割した値をコピーして、反復処理を分割した回数行う
    float hankei;       //弾と弾のスペースのためのint
    int flameAdd;       //最初にずらすフレーム

    void Start()    //開始時の処理
    {
        //managerオブジェクトのManagerスクリプトの変数にマネージャーオブジェクトを入れて、使えるようにする
        manager = GameObject.Find("Manager");
        // GameObject.Find returns null when no active object is named Manager, and this
        // GetComponent call would then throw.
        ma = manager.GetComponent<Manager>();

        // Looked up on this GameObject rather than found by name, so the Enemy script must sit on
        // the same object as this one.
        enemyEnemy = this.GetComponent<Enemy>();
    }

    /// <summary>
    /// Fires three rounds of three volley groups, using the value passed right after the zero
    /// Vector3: a group at 65, 60 and 55, then a rank-dependent middle group, then a group at -55,
    /// -60 and -65. With kanngenn 3 and bunkatsuma 15, a rank 0 round advances the frame by 21, 9,
    /// 15, 9 and 60, which totals 114, so the call returns the start frame plus 342. For ranks 1
    /// and 2 a round is 21+12+15+9+30 = 87, giving plus 261.
    /// </summary>
    public int Shot01A(int flame, int rank, GameObject shotFrom, GameObject jiki, bool hanten)
    {
        float hankei = 2.5f;
        float haneru = 60;
        float soreigai = -60;
        int kimeru;     //1でmoveangle0度基準 2で自機方向
        float jikikyourokuseigyo;
        int mug = 7;
        int jikannkannkaku;
        int kanngenn = 3;
        int bunkatsuma = 15;
        // kimeru is 1 in every branch, so ranks differ only in the pause after each round and in
        // the spread of the middle group.
        if (rank == 0)
        {
            kimeru = 1;
            jikannkannkaku = 60;
            jikikyourokuseigyo = 5;
        }
        else if(rank == 1)
        {
            kimeru = 1;
            jikannkannkaku = 30;
            jikikyourokuseigyo = 10;
        }
        else
        {
            kimeru = 1;
            jikannkannkaku = 30;
            jikikyourokuseigyo = 15;
        }
        int ten = 1;
        // When hanten is true, ten becomes -1 and flips the sign of every value passed after the
        // zero Vector3, mirroring the pattern; the frame timing is unchanged.
        if (hanten == true) ten = -1;

        // Ranks other than 0, 1 and 2 skip the loop entirely, so nothing is queued and the start
        // frame comes back unchanged.
        if (rank == 0| rank == 1| rank == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 10, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0),//calcangle = nullと
                (haneru + 5) * ten, 10, 40, hankei, 1, 10,//最後から2引数はスピードプラス時に無くてもいいが、敵機動かすとき移動角度決定変数時に必要なので。
                kimeru, mug);//kimeruはmoveangleの計算方法のことで1が基本。2が自機狙い。
                // Volleys within a group are kanngenn (3) frames apart, while bunkatsuma (15)
                // separates the groups.
                flame = flame + kanngenn;
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 20, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0),//calcangle = nullと
                (haneru) * ten, 10, 40, hankei, 1, 10,//最後から2引数はスピードプラス時に無くてもいいが、敵機動かすとき移動角度決定変数時に必要なので。
                kimeru, mug);//kimeruはmoveangleの計算方法のことで1が基本。2が自機狙い。
                flame = flame + kanngenn;
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 30, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (haneru - 5) * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                flame = flame + bunkatsuma;
                // Rank 0 middle group: with jikikyourokuseigyo 5 the values are 5, 0 and -5, each
                // times ten.
                if (rank == 0)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 40, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), jikikyourokuseigyo * ten, 10, 40, hankei, 1, 0, kimeru, mug);
                    flame = flame + kanngenn;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 50, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0 * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                    flame = flame + kanngenn;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 60, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), -1 * jikikyourokuseigyo * ten, 10, 40, hankei, 1, 0, kimeru, mug);
                    flame = flame + kanngenn;
                }
                // Ranks 1 and 2 use four volleys at 1.5, 0.5, -0.5 and -1.5 times
                // jikikyourokuseigyo: 15, 5, -5 and -15 for rank 1, and 22.5, 7.5, -7.5 and -22.5
                // for rank 2.
                if (rank == 1 || rank == 2)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 70, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (jikikyourokuseigyo * 1.5f) * ten, 10, 40, hankei, 1, 0, kimeru, mug);
                    flame = flame + kanngenn;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 80, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (jikikyourokuseigyo * 0.5f) * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                    flame = flame + kanngenn;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 90, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), -0.5f * jikikyourokuseigyo * ten, 10, 40, hankei, 1, 0, kimeru, mug);
                    flame = flame + kanngenn;
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), -1.5f * jikikyourokuseigyo * ten, 10, 40, hankei, 1, 0, kimeru, mug);
                    flame = flame + kanngenn;
                }
                flame = flame + bunkatsuma;
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 110, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (soreigai + 5) * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                flame = flame + kanngenn;
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 120, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (soreigai) * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                flame = flame + kanngenn;
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 130, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), (soreigai - 5) * ten, 10, 40, hankei, 1, 10, kimeru, mug);
                flame = flame + kanngenn;
                // The rank's pause, 60 frames for rank 0 and 30 otherwise, added after the 3
                // frames that follow the last volley.
                flame = flame + jikannkannkaku;
            }
        }
        return flame;
    }

    /// <summary>
    /// Fires bunkatsu sets of three rows. Each row is seinijibunn volleys 6 frames apart, whose
    /// value hankei + k*spself grows by spself per volley. After each row the frame jumps by wait,
    /// and after each set by 50. Rank 0 takes 3*(4*6+70)+50 = 332 frames, and rank 1, with seven
    /// volleys per row, takes 3*(42+70)+50 = 386. The final branch runs two sets of 3*(24+20)+50,
    /// which is 364 frames.
    /// </summary>
    public int Shot02A(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float hankei = 2f;
        float spself;
        int bunkatsu;
        int wait;
        int mug = 1;
        int jikannkannkaku = 10;
        int seinijibunn;
        if (rank == 0)
        {
            seinijibunn = 4;
            hankei = 2f;
            spself = 0.3f;
            wait = 70;
            bunkatsu = 1;
        }
        else if(rank == 1)
        {
            seinijibunn = 7;
            hankei = 1.2f;
            spself = 0.3f;
            wait = 70;
            bunkatsu = 1;
        }
        else
        {
            seinijibunn = 4;
            hankei = 2f;
            spself = 0.4f;
            wait = 20;
            bunkatsu = 2;
        }
        for (int i = 0; i < bunkatsu; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < seinijibunn; k++)
                {
                    // For rank 1 the value runs 1.2, 1.5 and so on up to 3.0 over seven volleys;
                    // the fourth argument, 100 + k, also differs per volley.
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 + k,
                        new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0f, 0, 20,
                        hankei + (k * spself), 1, 10, mug, jikannkannkaku);
                    flame += 6;

                }
                flame += wait;
            }
            flame += 50;
        }
        return flame;
    }

    /// <summary>
    /// Queues one row of bunkatsu volleys 8 frames apart with the value 1.5 + i*0.4. Ranks 1 and 2
    /// then add three more volleys past the row's end, and rank 2 adds a descending tail. Rank 0
    /// lasts 10*8 = 80 frames with values 1.5 to 5.1, rank 1 lasts 15*8 + 3*8 = 144, and rank 2
    /// reaches 144 + 32 + 8 + 32 = 216.
    /// </summary>
    public int Shot02B(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float hankei = 1.5f;
        float spself = 1.5f;
        int mug = 1;
        int jikannkannkaku = 10;
        int bunkatsu;
        // All three branches set hankei 1.5 and spself 0.4; only the row length bunkatsu changes,
        // 10 for rank 0 and 15 otherwise.
        if (rank == 0)
        {
            bunkatsu = 10;
            hankei = 1.5f;
            spself = 0.4f;
        }
        else if (rank == 1)
        {
            bunkatsu = 15;
            hankei = 1.5f;
            spself = 0.4f;
        }
        else
        {
            bunkatsu = 15;
            hankei = 1.5f;
            spself = 0.4f;
        }
        for (int i = 0; i < bunkatsu; i++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 + i,
                new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0f, 0, 20,
                hankei + (i * spself), 1, 10, mug, jikannkannkaku);
            flame += 8;
        }
        if (rank == 1 || rank == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                // hankei + bunkatsu*spself is one step past the row's last value: 1.5 + 15*0.4 =
                // 7.5, after a row that ended at 7.1.
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 + i,
                    new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0f, 0, 20,
                    hankei + (bunkatsu * spself), 1, 10, mug, jikannkannkaku);
                flame += 8;
            }
        }
        if (rank == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                // Steps down by hankei from 7.5, giving 7.5, 6.0, 4.5 and 3.0.
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 + i,
                    new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0f, 0, 20,
                    hankei + (bunkatsu * spself) - (i* hankei), 1, 10, mug, jikannkannkaku);
                flame += 8;
            }
            flame += 8;
            // Two closing volleys at 3.0, the last value of the descent, spaced 16 frames apart
            // instead of 8.
            for (int i = 0; i < 2; i++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 + i,
                    new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0f, 0, 20,
                    hankei + (bunkatsu * spself) - (3 * hankei), 1, 10, mug, jikannkannkaku);
                flame += 16;
            }
        }

        return flame;
    }

    /// <summary>
    /// Sweeps bunkatsuma + 1 volleys iwait frames apart, the value u1 + i*u3 going from u1 to u2
    /// while the Vector3's x and y rise from k1 to k2. After a pause of saisyonizurasi it queues
    /// the same sweep again. Rank 0 returns the start plus 4*12 + 50 = 98, rank 1 plus 9*9 + 40 =
    /// 121, and the last branch plus 11*7 + 30 = 107.
    /// </summary>
    public int Shot03A(int flame, int rank, GameObject shotFrom, GameObject jiki, bool hanten)
    {
        float hankei;        //初速
        int bunkatsu = 1;
        int seinijibunn = 0;
        int bunkatsuma;
        int iwait;
        float u1;
        float u2;
        float k1;
        float k2;
        int saisyonizurasi;

        if (rank == 0)
        {
            hankei = 2f;
            bunkatsuma = 3;
            iwait = 12;
            u1 = 150f;
            u2 = 210f;
            k1 = 30f;
            k2 = 60f;
            saisyonizurasi = 50;
        }
        else if (rank == 1)
        {
            hankei = 2.5f;
            bunkatsuma = 8;
            iwait = 9;
            u1 = 130f;
            u2 = 230f;
            k1 = 20f;
            k2 = 60f;
            saisyonizurasi = 40;
        }
        else
        {
            hankei = 3f;
            bunkatsuma = 10;
            iwait = 7;
            u1 = 120f;
            u2 = 240f;
            k1 = 20f;
            k2 = 60f;
            saisyonizurasi = 30;
        }
        // Swapping the bounds makes u3 negative, so the sweep runs the other way: for rank 0, 210,
        // 190, 170 and 150 instead of 150, 170, 190 and 210.
        if (hanten == true)
        {
            float houreki;
            houreki = u2;
            u2 = u1;
            u1 = houreki;
        }

        // Dividing by bunkatsuma and looping with <= includes both ends: rank 0 splits 150..210
        // into steps of 20 and 30..60 into steps of 10, giving four volleys.
        float u3 = (u2 - u1) / bunkatsuma;
        float k3 = (k2 - k1) / bunkatsuma;

        for (int i = 0; i <= bunkatsuma; i++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 - i, new Vector3(k1 + i * k3, k1 + i * k3, 1), 1, this.gameObject, null, (u1 + i * u3), jiki, new Vector3(0, 0, 0), 0, 0,
               30, hankei, 1, 10, bunkatsu, seinijibunn);
            flame = flame + iwait;
        }
        flame = flame + saisyonizurasi;
        // flame is not advanced here, so every volley of this second sweep is queued on the same
        // frame, and the return value stops at the pause before it.
        for (int i = 0; i <= bunkatsuma; i++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 100 - i, new Vector3(k1 + i * k3, k1 + i * k3, 1), 1, this.gameObject, null, (u1 + i * u3), jiki, new Vector3(0, 0, 0), 0, 0,
               30, hankei, 1, 10, bunkatsu, seinijibunn);
        }

        return flame;
    }

    /// <summary>
    /// For each of houkousuu directions, queues seinijibunn volleys whose Vector3 value climbs from
    /// gensokutime in steps of i1, then seinijibunn volleys coming back down, all wait frames
    /// apart. After each direction, calangle turns by spself. A 50-frame gap then precedes a second
    /// pass, with different leading arguments, turning the other way. Rank 0 takes 270 frames per
    /// pass, 590 in all, and rank 1 takes 770. The last branch takes 5*20*2 = 200 per pass, 450 in
    /// all.
    /// </summary>
    public int Shot04A(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float seinijibunnhankei;
        int wait;
        int seinijibunn;
        int bunkatsu;
        float houkou;
        int houkousuu;
        float spself;
        float gensokutime;
        int iwaittime;
        if (rank == 0)
        {
            houkousuu = 3;
            bunkatsu = 4;
            houkou = 70f;
            wait = 3;
            spself = 20f;
            seinijibunnhankei = 1.5f;
            seinijibunn = 15;
            gensokutime = 20f;
            iwaittime = 100;
        }
        else if (rank == 1)
        {
            houkousuu = 4;
            bunkatsu = 5;
            houkou = 60f;
            wait = 3;
            spself = 20f;
            seinijibunnhankei = 1.5f;
            seinijibunn = 15;
            gensokutime = 20f;
            iwaittime = 120;
        }
        else
        {
            houkousuu = 5;
            bunkatsu = 7;
            houkou = 50f;
            wait = 2;
            spself = 15f;
            seinijibunnhankei = 1.5f;
            seinijibunn = 10;
            gensokutime = 10f;
            iwaittime = 60;
        }

        // Spreads the ramp over the volleys: rank 0 gives (100-20)/15 ≈ 5.33, so values run 20,
        // 25.33 and on to 94.67 on the way up.
        float i1 = (iwaittime - gensokutime) / seinijibunn;
        float calangle;

        // When there is no target, nothing is fired and the start frame is returned.
        if (jiki == null)
        {
            Debug.Log("jikiがnullですよー");
            return flame;
        }
        Debug.Log("Shot04Aのこの次で落ちる jiki = " + jiki.name);
        // Taken once, when the pattern is queued, so later volleys keep this value even if jiki
        // moves afterwards.
        calangle = ma.GetGameobjectToGameobjectKakudo(this.gameObject, jiki);       //ここで具体的な指定があったときにぶっこむ。

        for (int i = 0; i < houkousuu; i++)        //３回テキトーに方向を変えながら脳波する
        {
            for (int j = 0; j < seinijibunn; j++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - j, new Vector3(gensokutime + j * i1, gensokutime + j * i1), 1, this.gameObject,
                    null, calangle, null, new Vector3(0, 0, 0), 0, 0, 30, seinijibunnhankei, bunkatsu, houkou, 1, 30);
                flame = flame + wait;
            }

            // Counting down from seinijibunn to 1 mirrors the climb, starting at gensokutime +
            // seinijibunn*i1, which equals iwaittime (100 for rank 0), and ending one step above
            // gensokutime.
            for (int j = seinijibunn; j > 0; j--)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 500 + j, new Vector3(gensokutime + j * i1, gensokutime + j * i1), 1, this.gameObject,
                    null, calangle, null, new Vector3(0, 0, 0), 0, 0, 30, seinijibunnhankei, bunkatsu, houkou, 1, 30);
                flame = flame + wait;
            }
            calangle -= spself;
        }
        flame = flame + 25;
        flame = flame + 25;
        // The first pass left calangle houkousuu*spself below where it started, and adding
        // 2*spself lines up the second pass. For rank 0 starting at θ, the first pass uses θ, θ-20
        // and θ-40 and ends at θ-60; after this line calangle is θ-20, so the second pass uses
        // θ-20, θ and θ+20.
        calangle += spself * 2;
        for (int i = 0; i < houkousuu; i++)        //３回テキトーに方向を変えながら脳波する
        {
            for (int j = 0; j < seinijibunn; j++)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 1000 - j, new Vector3(gensokutime + j * i1, gensokutime + j * i1), 1, this.gameObject,
                    null, calangle, null, new Vector3(0, 0, 0), 0, 0, 30, seinijibunnhankei, bunkatsu, houkou, 1, 30);
                flame = flame + wait;
            }

            for (int j = seinijibunn; j > 0; j--)
            {
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 500 + j, new Vector3(gensokutime + j * i1, gensokutime + j * i1), 1, this.gameObject,
                    null, calangle, null, new Vector3(0, 0, 0), 0, 0, 30, seinijibunnhankei, bunkatsu, houkou, 1, 30);
                flame = flame + wait;
            }
            calangle += spself;
        }
        return flame;
    }

    /// <summary>
    /// Each round queues 30 volleys one frame apart on a fixed value, then gyou + 1 volleys on a
    /// single frame sweeping from mukix toward mukix2, with the Vector3 value rising from mukiy by
    /// jibunn2 each step. Ranks 0 and 2 repeat this six times, mirroring the sweep each round. Rank
    /// 1 instead centres three rounds of five sweeps on the value Manager returns toward jiki.
    /// Other ranks queue nothing.
    /// </summary>
    public int Shot05A(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float hankei;
        int seinijibunn = 1;
        int iwait = 0;
        int gyou;
        float mukix;
        float mukix2;
        float mukiy;
        float mukiy2;
        int iwait3;
        if (rank == 0)
        {
            hankei = 1f;
            gyou = 30;
            mukix = 165f;
            mukix2 = 220f;
            mukiy = 20;
            mukiy2 = 80f;
            iwait3 = 70;
        }
        else if(rank == 1)
        {
            hankei = 1f;
            gyou = 30;
            mukix = 150;
            mukix2 = 190;
            mukiy = 20;
            mukiy2 = 150f;
            iwait3 = 100;
        }
        else
        {
            hankei = 1f;
            gyou = 30;
            mukix = 130;
            mukix2 = 210;
            mukiy = 15;
            mukiy2 = 300f;
            iwait3 = 115;
        }
        // Per-step increments: rank 0 gives (220-165)/30 ≈ 1.83 and (80-20)/30 = 2. Because gyou
        // is 30 in every branch, mukix + 30*jibunn below equals the end of the current sweep.
        float jibunn = (mukix2 - mukix) / gyou;
        float jibunn2 = (mukiy2 - mukiy) / gyou;
        if (rank == 0 || rank == 2)
        {
            for (int j = 0; j < 6; j++)
            {

                for (int k = 0; k < 30; k++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 500 - k, new Vector3(mukiy + k * jibunn2, mukiy + k * jibunn2, 1), 1, this.gameObject,
                    null, mukix + 30 * jibunn, jiki, new Vector3(0, 0, 0), 0, 30 - k, 30, hankei, 1, 10, seinijibunn, iwait);
                    // Each of these 30 volleys gets its own frame, and the argument 30 - k counts
                    // down from 30 to 1 as the frames pass.
                    flame++;
                }
                // flame is not advanced inside this loop, so all 31 volleys of the sweep share the
                // frame reached after the preceding 30.
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, mukix + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                flame += iwait3;
                // Reflects the sweep about 180: once jibunn is negated, rank 0's 165..220 becomes
                // 195 falling to 140, and the next round reflects it back, so rounds alternate.
                // Totals are 6*(30 + iwait3) frames: 600 for rank 0 and 870 for rank 2.
                mukix2 = (180 - mukix) + 180;
                mukix = (180 - mukix) + 180;
                jibunn *= -1;
            }
        }
        if (rank == 1)
        {
            // Computed once for the whole pattern; each round j shifts the base ssss - 40 by 30,
            // so the three rounds start 40 below, 10 below and 20 above this value.
            float ssss = ma.GetGameobjectToGameobjectKakudo(this.gameObject, jiki);
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 30; k++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 500 - k, new Vector3(mukiy + k * jibunn2, mukiy + k * jibunn2, 1), 1, this.gameObject,
                        null, ssss - 40 + j * 30 + 30 * jibunn, jiki, new Vector3(0, 0, 0), 0, 30 - k, 30, hankei, 1, 10, seinijibunn, iwait);
                    flame++;
                }
                // The five sweeps here and below start at the base and at 70 and 140 on either
                // side, each rising by 30*jibunn = 40. With ssss 270 and j 0 they cover 230-270,
                // 160-200, 90-130, 300-340 and 370-410, all on one frame. Rank 1 totals 3*(30 +
                // 100) = 390 frames.
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, ssss - 40 + j * 30 + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, ssss - 40 - 70 + j * 30 + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, ssss - 40 - 140 + j * 30 + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, ssss - 40 + 70 + j * 30 + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                for (int i = 0; i <= gyou; i++)
                {
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 720, 4, 1000 - i, new Vector3(mukiy + i * jibunn2, mukiy + i * jibunn2, 1), 1, this.gameObject,
                             null, ssss - 40 + 140 + j * 30 + i * jibunn, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei, 1, 10, seinijibunn, iwait);
                }
                flame += iwait3;
            }
        }

        return flame;
    }

    /// <summary>
    /// Queues ten volleys on the same frame, the i-th with hankei + i and i*1.5 among its
    /// arguments, and returns the start frame unchanged, so a pattern chained after it begins at
    /// once. The per-rank settings reach the volleys only through hankei.
    /// </summary>
    public int Shot06A(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float hankei;
        int gyou;
        float mukix=165f;
        float mukix2=220f;
        float mukiy=20;
        float mukiy2 = 80f;
        if (rank == 0)
        {
            hankei = 1f;
            gyou = 30;
            mukix = 165f;
            mukix2 = 220f;
            mukiy = 20;
            mukiy2 = 80f;
        }
        else if(rank == 1)
        {
            hankei = 1f;
            gyou = 30;
            mukix = 150;
            mukix2 = 250;
            mukiy = 20;
            mukiy2 = 150f;
        }
        else
        {
            hankei = 1f;
            gyou = 30;
            mukix = 130;
            mukix2 = 210;
            mukiy = 15;
            mukiy2 = 300f;
        }
        float jibunx = (mukix2 - mukix) / gyou;
        float jibuny = (mukiy2 - mukiy) / gyou;
        for (int i = 0; i < 10; i++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 710, 5, 100 - i, new Vector3(30, 30), 1, this.gameObject,
                null, null, jiki, new Vector3(0, 0, 0), 0, 0, 30, hankei + i, 3, i * 1.5f, 1, 30);
        }

        return flame;
    }
    /// <summary>
    /// Eight rounds of three volleys spaced 20, 20 and 100 frames apart; the first volley of each
    /// round passes 20 where the other two pass 0. Each round takes 140 frames, so the call returns
    /// the start frame plus 1120.
    /// </summary>
    public int Shot99999999999999A(int flame, int rank, GameObject shotFrom, GameObject jiki)
    {
        float hankei = 3;
        int seinijibun = 3;
        int bunkatsu = 10;
        for (int i = 0; i < 8; i++)
        {
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 130, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0, 20, 40, hankei, 1, 10, seinijibun, bunkatsu);
            flame = flame + 20;
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 130, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0, 0, 40, hankei, 1, 10, seinijibun, bunkatsu);
            flame = flame + 20;
            enemyEnemy.FlameShotNWay_StartCoroutine(flame, 10, 1, 130, new Vector3(40, 40, 1), 1, this.gameObject, null, null, jiki, new Vector3(0, 0, 0), 0, 0, 40, hankei, 1, 10, seinijibun, bunkatsu);
            flame = flame + 100;
        }
        return flame;
    }
}
