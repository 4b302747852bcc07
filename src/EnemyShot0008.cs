/*
 * Queues timed bullet patterns for one enemy. Shot picks one of three phase routines by type and
 * phase. Each routine queues shots through the Enemy component on the same object, placed around
 * the target object's position with offsets from the Spaceship component's CirclePos. Start must
 * run first, because every routine uses the Enemy, Spaceship and Manager references it caches.
 * Each routine adds its delays to the frame it is given and returns the frame after its last shot,
 * so the caller can chain the next pattern.
 */
using UnityEngine;
using System.Reflection;
/*
 * ジラ
 */
public class EnemyShot0008 : MonoBehaviour, IEnemyShot
{
    private Enemy enemyEnemy;
    private Spaceship enemySpaceship;
    private Manager ma;
    void Start()
    {
        // Shot reads these cached references, so calling it before Start runs leaves them null.
        enemyEnemy = GetComponent<Enemy>();
        enemySpaceship = GetComponent<Spaceship>();
        ma = Manager.GetInstance().GetComponent<Manager>();
    }
    /*
     * 事前にOn,Offしておいてもよい.
     */
    public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
    {
        // Only type 0 with phase 0, 1 or 2 is handled; any other combination throws instead of
        // returning. Otherwise the routine's returned frame is passed back so it can feed the next
        // Shot call.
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
    private int ShotA_Phase0(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        // Eight groups of four shots. The four shots of a group share one frame, and the target
        // position is read only once, so every shot is placed around where the target was when
        // this routine ran.
        int flame = startFlame;
        float rx = 3;
        float nowRotation = 40;
        float r2 = 1.5f;
        Vector3 jikiPos = jiki.transform.position;

        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 4; i++)
            {
                // This routine draws from Manager.GetInstance() directly rather than from the
                // cached ma.
                float k = Manager.GetInstance().RandomRange(-10f, 10f);
                if (j % 3 == 0)
                {
                }
                else if (j % 3 == 1)
                {
                    nowRotation -= (1 * 1);//カスったかんじ
                }
                else if (j % 3 == 2)
                {
                    nowRotation -= (1 * 1);//カスったかんじ
                }
                enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation), null, jiki, new Vector3(0, 0, 0), 0f, 60, 30, (r2 / 1), 1, 10, 1, 40);
                // Successive shots are 87 degrees apart, so four shots span 348 degrees. Each
                // group starts 12 degrees further back than the last, plus 4 more when j % 3 is 1
                // or 2. Example: group 0 uses 40, -47, -134, -221, and group 1 starts at 40 - 348
                // - 1 = -309.
                nowRotation -= 87;
            }
            // The first three groups are 30 frames apart and the last five 10 frames apart, so the
            // routine returns startFlame + 3*30 + 5*10 = startFlame + 140.
            if (j < 3)
            {
                flame = flame + 30;
            }
            else
            {
                flame = flame + 10;
            }
        }
        return flame;
    }
    private int ShotA_Phase1(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        int flame = startFlame;
        int rr;
        float nowRotation = 90;
        float aimRotation;
        float speed = 1.1f;
        float r2 = 2.5f;
        Vector3 jikiPos = jiki.transform.position;
        for (int j = 0; j < 1; j++)
        {

            // Fifteen steps, one frame apart, each queuing a pair of shots at opposite angles
            // around the target. nowRotation runs 90, 102, ... 258, so together with the +180
            // partners the pairs cover a full turn. The routine returns startFlame + 15.
            for (int i = 0; i < 15; i++)
            {
                jikiPos = jiki.transform.position;
                for (int k = 0; k < 1; k++)
                {
                    aimRotation = ma.RandomRange(-20f, 20f);
                    // rr is drawn once per step and shared by both shots of the pair, while each
                    // shot gets its own aimRotation and its own speed jitter around 1.1.
                    rr = ma.RandomRange(-15, 15);


                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), r2, nowRotation), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(-0.5f, 0.5f), 1, 15, 1, 40);
                    aimRotation = ma.RandomRange(-20f, 20f);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), r2, nowRotation + 180), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(-0.5f, 0.5f), 1, 15, 1, 40);
                   
                }
                flame = flame + 1;
                nowRotation += 12f;
            }
        }
        return flame;
    }
    private int ShotA_Phase2(int startFlame, int level, GameObject shotFrom, GameObject jiki)
    {
        int flame = startFlame;
        int rr;
        float nowRotation = 90;
        float aimRotation;
        float rx = 2.5f;
        float speed = 0.4f;
        float rnd = 0.2f;
        float rnd2 = 0.3f;

        Vector3 jikiPos = jiki.transform.position;
        {
            // Three rings are queued back to back: 10 steps of 18 degrees at rx 1.3, 20 steps of 9
            // degrees at 2.2, and 30 steps of 6 degrees at 3.4. Each ring's steps add up to 180
            // degrees, and the mirrored partner shot covers the other half.
            rx = 1.3f;
            nowRotation = 90;
            for (int i = 0; i < 10; i++)
            {
                jikiPos = jiki.transform.position;
                for (int k = 0; k < 1; k++)
                {
                    aimRotation = ma.RandomRange(-10f, 10f);
                    aimRotation = ma.RandomRange(-20f, 20f);
                    rr = ma.RandomRange(-15, 15);


                    // The speed is the base 0.4 plus a draw from RandomRange(rnd, rnd2), and
                    // timing varies through rr around 40.
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null,
                        jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation), null, null, jikiPos, aimRotation,
                        40 + rr, 60, speed + ma.RandomRange(rnd, rnd2), 1, 15, 1, 40);

                    aimRotation = ma.RandomRange(-20f, 20f);
                    // Unlike the other shots in this method, this one draws its extra speed from
                    // -rnd to rnd2 rather than rnd to rnd2.
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null,
                        jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, (nowRotation + 180)), null, null, jikiPos,
                        aimRotation, 40 + rr, 60, speed + ma.RandomRange(-rnd, rnd2), 1, 15, 1, 40);
                }
                flame = flame + 1;
                nowRotation += 18f;
            }

        }
        // A six-frame gap separates the rings. The routine returns startFlame + 10 + 6 + 20 + 6 +
        // 30 = startFlame + 72.
        flame += 6;
        {
            rx = 2.2f;
            nowRotation = 90;
            for (int i = 0; i < 20; i++)
            {
                jikiPos = jiki.transform.position;
                for (int k = 0; k < 1; k++)
                {
                    aimRotation = ma.RandomRange(-10f, 10f);
                    aimRotation = ma.RandomRange(-20f, 20f);
                    rr = ma.RandomRange(-15, 15);

                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(rnd, rnd2), 1, 15, 1, 40);

                    aimRotation = ma.RandomRange(-20f, 20f);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation + 180), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(rnd, rnd2), 1, 15, 1, 40);
                }
                flame += 1;
                nowRotation += 9f;

            }
        }
        flame += 6;
        {
            // The outermost ring is the largest and has the most steps, so it is the last to
            // finish.
            rx = 3.4f;
            nowRotation = 90;
            for (int i = 0; i < 30; i++)
            {
                jikiPos = jiki.transform.position;
                for (int k = 0; k < 1; k++)
                {
                    aimRotation = ma.RandomRange(-10f, 10f);
                    aimRotation = ma.RandomRange(-20f, 20f);
                    rr = ma.RandomRange(-15, 15);

                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(rnd, rnd2), 1, 15, 1, 40);

                    aimRotation = ma.RandomRange(-20f, 20f);
                    enemyEnemy.FlameShotNWay_StartCoroutine(flame, 30, 1, 10, new Vector3(30, 30, 1), 1.0f, null, jikiPos + enemySpaceship.CirclePos(new Vector3(0, 0, 0), rx, nowRotation + 180), null, null, jikiPos, aimRotation, 40 + rr, 60, speed + ma.RandomRange(rnd, rnd2), 1, 15, 1, 40);

                }

                flame += 1;
                nowRotation += 6f;
            }
        }

        return flame;
    }
}
