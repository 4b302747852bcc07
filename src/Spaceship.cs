/*
 * Spawns explosion effects and bullet patterns around the GameObject this component sits on. There
 * are two firing paths. The Shot* methods pick one of four prefabs through Shot and aim by
 * rotating the from object's own transform. ShotAllWay and ShotNWay instead fill defaults for
 * their nullable arguments and start coroutines; each volley gets a spawn point from AddPosition
 * and a heading from AddRotation, fans that heading out, and hands every bullet to ShotRoot.
 * ShotRoot turns a type code, colour number and scale into a size band, a prefab and a Bullet2
 * setup. Scratch fields such as bulletClone, p and q are overwritten by every shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spaceship : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the scene object named Manager. EnemyExplosionEnd calls ma.RandomRange, so
    /// Start must have run before that coroutine starts.
    /// </summary>
    GameObject manager;
    Manager ma;

    public GameObject explosionEnd;
    public GameObject explosionHalf;
    /// <summary>
    /// Holds the effect most recently spawned by ExplosionHalf, kept only long enough to set its
    /// speed.
    /// </summary>
    GameObject explosionClone;

    public int hp;
    /// <summary>
    /// Cached in Start and handed out by GetAnimator. It is null until Start has run or if the
    /// object has no Animator.
    /// </summary>
    Animator animator;

    public int phase;

    /// <summary>
    /// Shared scratch for every bullet spawn. Shot, ShotRoot, ShotRoot50_11 and the Instantiate*
    /// helpers all write it, and the helpers return it even when they spawn nothing. That is why
    /// ShotRoot clears it before choosing a prefab.
    /// </summary>
    GameObject bulletClone;
    public GameObject bulletSmall;
    public GameObject bulletNormal;
    public GameObject bulletBig;
    public GameObject bulletNeedle;

    public GameObject bulletEnShiro;
    public GameObject bulletEnShiroSmall;
    public GameObject bulletEnShiroVerySmall;
    // パステル2%
    public GameObject bulletEnMurasaki;
    public GameObject bulletEnMurasakiSmall;
    public GameObject bulletEnMidori;
    public GameObject bulletEnMidoriSmall;
    public GameObject bulletEnAka;
    public GameObject bulletEnAkaSmall;
    public GameObject bulletEnKiiro;
    public GameObject bulletEnKiiroSmall;
    public GameObject bulletEnKiiroVerySmall;

    public GameObject bulletRingShiro;
    public GameObject bulletRingShiroSmall;
    public GameObject bulletRingShiroVerySmall;
    // パステル1%
    public GameObject bulletRingMurasaki;
    public GameObject bulletRingMurasakiSmall;
    public GameObject bulletRingMidori;
    public GameObject bulletRingMidoriSmall;
    public GameObject bulletRingAka;
    public GameObject bulletRingAkaSmall;
    public GameObject bulletRingAkaVerySmall;
    public GameObject bulletRingKiiro;
    public GameObject bulletRingKiiroSmall;

    public GameObject bulletHariShiro;
    public GameObject bulletHariShiroSmall;
    // パステル3%
    public GameObject bulletHariMurasaki;
    public GameObject bulletHariMurasakiSmall;
    public GameObject bulletHariMidori;
    public GameObject bulletHariMidoriSmall;
    public GameObject bulletHariAka;
    public GameObject bulletHariAkaSmall;
    public GameObject bulletHariKiiro;
    public GameObject bulletHariKiiroSmall;

    // 仲間からすると揃っていない
    public GameObject bullet7EnKiiro;
    public GameObject bullet7EnKiiroSmall;
    public GameObject bullet7EnKiiroVerySmall;

    public GameObject bullet7EnAka;
    public GameObject bullet7EnAkaSmall;
    public GameObject bullet7EnAkaVerySmall;

    public GameObject bullet7EnMidori;
    public GameObject bullet7EnMidoriSmall;
    public GameObject bullet7EnMidoriVerySmall;

    public GameObject bullet7EnMurasaki;
    public GameObject bullet7EnMurasakiSmall;
    public GameObject bullet7EnMurasakiVerySmall;

    public GameObject bullet7EnShiro;
    public GameObject bullet7EnShiroSmall;
    public GameObject bullet7EnShiroVerySmall;


    public GameObject bullet7RingAka;
    public GameObject bullet7RingAkaSmall;
    public GameObject bullet7RingAkaVerySmall;

    public GameObject bullet7HariAka;
    public GameObject bullet7HariAkaSmall;
    public GameObject bullet7HariAkaVerySmall;


    /// <summary>
    /// Components of the latest bullet, fetched by ShotRoot and ShotRoot50_11 so it can be
    /// configured right after spawning. They are overwritten on every shot.
    /// </summary>
    Bullet2 bulletBullet2;
    Transform bulletTransform;
    SpriteRenderer bulletSpriteRenderer;

    /// <summary>
    /// Size band from the latest ShotRoot call. A larger localScale.x gives a lower band number.
    /// </summary>
    int bulletOokisa;
    Vector3 bulletLocalScale;
    /// <summary>
    /// Last result of GetBulletVersion, which is the hundreds digit of a type code.
    /// </summary>
    int bulletVersion;


    /// <summary>
    /// Spawn point and heading of the current volley. The pattern coroutines write them, and
    /// AddRotation writes q as well. All running coroutines share these fields, so each volley
    /// recomputes both before firing.
    /// </summary>
    Vector3 p = new Vector3(0.0f, 0.0f, 0.0f);
    Quaternion q = Quaternion.identity;

    float kakudo;
    Vector3 zero = new Vector3(0.0f, 0.0f, 0.0f);
    Vector3 one = new Vector3(1.0f, 1.0f, 1.0f);
    Vector3 shotFrom;
    Vector3 shotTo;
    /// <summary>
    /// Rotation axis for every 2D angle in this class. With it, AngleAxis(90, zJiku) turns up
    /// (0,1,0) into (-1,0,0), so positive angles turn left of up.
    /// </summary>
    Vector3 zJiku = new Vector3(0.0f, 0.0f, 1.0f);

    // Start is called before the first frame update
    void Start()
    {
        // Start caches the Animator and looks up the scene object named Manager. That object must
        // exist and carry a Manager component; GameObject.Find returns null otherwise and the next
        // line fails.
        animator = GetComponent<Animator>();
        manager = GameObject.Find("Manager");
        ma = manager.GetComponent<Manager>();
    }

    /// <summary>
    /// Spawns a single end-of-destruction effect at the ship's current position and rotation.
    /// </summary>
    public void ExplosionEnd()
    {
        // 戦艦の破壊エフェクト(終)
        Instantiate(explosionEnd, transform.position, transform.rotation);
    }

    public IEnumerator EnemyExplosionEnd()
    {
        // Time.timeScale is global, so the whole game runs at half speed during this coroutine.
        // WaitForSeconds counts scaled time, so each 0.1 s wait lasts about 0.2 s of real time.
        // The scale is reset only after all ten effects have spawned, so stopping this coroutine
        // early leaves it at 0.5.
        Time.timeScale = 0.5f;
        for (int i = 0; i < 10; i++)
        {
            // Offset from the ship, built with CirclePos. ma.RandomRange is called with 0 to 1.5
            // for the radius and 0 to 360 for the angle.
            Vector3 pos = CirclePos(new Vector3(0.0f, 0.0f, 0.0f), ma.RandomRange(0.0f, 1.5f), ma.RandomRange(0.0f, 360.0f));
            Debug.Log("i = " + i);
            Debug.Log("pos = " + pos);
            Debug.Log("場所 = " + transform.position + pos);
            // 戦艦の破壊エフェクト(終)
            Instantiate(explosionEnd, transform.position + pos, transform.rotation);
            // 0.1秒後に次を実行
            yield return new WaitForSeconds(0.1f);
        }
        // Restores normal game speed once the tenth effect has been placed.
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Spawns the half-destruction effect at the ship's position with a rotation the caller
    /// chooses, then passes speed to it. The prefab must carry an Explosion component, or the
    /// GetComponent result on the next line is null.
    /// </summary>
    public void ExplosionHalf(float speed, Quaternion kaiten)
    {
        // 戦艦の破壊エフェクト(半)
        explosionClone = Instantiate(explosionHalf, transform.position, kaiten);
        explosionClone.GetComponent<Explosion>().speed = speed;
    }

    /// <summary>
    /// Returns the point hankei units from pos in the direction kakudo degrees, measured from up
    /// (0,1,0) about zJiku. Example: pos (0,0,0) and hankei 1 give (-1,0,0) for kakudo 90 and
    /// (0,1,0) for kakudo 0.
    /// </summary>
    public Vector3 CirclePos(Vector3 pos, float hankei, float kakudo)
    {
        Vector3 circlePos = new Vector3(0.0f, hankei, 0.0f);
        circlePos = (Quaternion.AngleAxis(kakudo, zJiku) * circlePos);
        pos = pos + circlePos;

        return pos;
    }

    /// <summary>
    /// Returns the signed z angle that turns up (0,1,0) toward to, as seen from from, in the same
    /// convention as AngleAxis about z. Vector3.Angle is unsigned (0 to 180), so the sign comes
    /// from x: a target to the left stays positive and anything else is negated. Example: a target
    /// straight right gives 90 with x &gt; 0, so -90, and AngleAxis(-90, z) turns up into right. A
    /// target straight below gives -180.
    /// </summary>
    public float PosPosToKakudo(GameObject from, GameObject to)
    {
        float kakudo = 0.0f;
        Vector3 posPosToDir = to.gameObject.transform.position - from.gameObject.transform.position;

        if (posPosToDir.x < 0.0f)
        {
            kakudo = Vector3.Angle(posPosToDir, new Vector3(0.0f, 1.0f, 0.0f));
        }
        else
        {
            kakudo = Vector3.Angle(posPosToDir, new Vector3(0.0f, 1.0f, 0.0f)) * -1.0f;
        }
        return kakudo;
    }

    /// <summary>
    /// Older spawn path. Bullet codes 1 to 4 select bulletNormal, bulletBig, bulletSmall and
    /// bulletNeedle. The bullet is placed at origin with origin's current rotation, and speed is
    /// written to its Bullet component. The N-way and all-way coroutines rotate origin before each
    /// call to aim the bullet.
    /// </summary>
    void Shot(int bullet, GameObject origin, float speed)
    {
        if (bullet == 1)
        {
            bulletClone = Instantiate(bulletNormal, origin.transform.position, origin.transform.rotation);
        }
        else if (bullet == 2)
        {
            bulletClone = Instantiate(bulletBig, origin.transform.position, origin.transform.rotation);
        }
        else if (bullet == 3)
        {
            bulletClone = Instantiate(bulletSmall, origin.transform.position, origin.transform.rotation);
        }
        else if (bullet == 4)
        {
            bulletClone = Instantiate(bulletNeedle, origin.transform.position, origin.transform.rotation);
        }
        else
        {
            Debug.LogError("In Spaceship.cs Shotの弾に不整値が入ってます");
        }
        bulletClone.GetComponent<Bullet>().speed = speed;
    }

    /// <summary>
    /// Aims from from at to and passes the angle on to ShotPosRotNWay. Only 0 returns here;
    /// negative counts are rejected inside ShotPosRotNWay.
    /// </summary>
    public void ShotPosPosNWay(int bullet, GameObject from, GameObject to, float speed, int nWay, float hirosa, int rensya, int delay)
    {
        // nWay 1:2:3
        if (nWay == 0)
        {
            return;
        }

        // fromからtoを見た時の角度を計算
        Vector3 posPosToKakudoDist = to.gameObject.transform.position - from.gameObject.transform.position;
        float posPosKakudo;

        if (posPosToKakudoDist.x < 0.0f)
        {
            posPosKakudo = Vector3.Angle(posPosToKakudoDist, new Vector3(0.0f, 1.0f, 0.0f)); // 0～180度
        }
        else
        {
            posPosKakudo = Vector3.Angle(posPosToKakudoDist, new Vector3(0.0f, 1.0f, 0.0f)) * -1.0f; // -180～0度
        }

        ShotPosRotNWay(bullet, from, posPosKakudo, speed, nWay, hirosa, rensya, delay);
    }

    /// <summary>
    /// Odd counts put one bullet on kakudo and pair the rest symmetrically around it. Even counts
    /// leave kakudo itself empty and start half a spacing to each side. StartCoroutine runs up to
    /// the first yield at once, so the first volley fires before this returns and the rest follow
    /// later.
    /// </summary>
    public void ShotPosRotNWay(int bullet, GameObject from, float kakudo, float speed, int nWay, float hirosa, int rensya, int delay)
    {
        if (nWay <= 0)
        {
            return;
        }
        // 弾の数が奇数か偶数で場合分け
        if (nWay % 2 == 1)
        {
            StartCoroutine(OddShotPosRotNWay(bullet, from, kakudo, speed, nWay, hirosa, rensya, delay));
        }
        else
        {
            StartCoroutine(EvenShotPosRotNWay(bullet, from, kakudo, speed, nWay, hirosa, rensya, delay));
        }
    }

    /// <summary>
    /// Fires a full ring aimed so that its first bullet points at to. A bunkatsu of 0 or less fires
    /// nothing.
    /// </summary>
    public void ShotPosPosAllWay(int bullet, GameObject from, GameObject to, float speed, int bunkatsu, int rensya, int delay)
    {
        // 円形に発射 6:36 12:30 15:24
        if (bunkatsu <= 0)
        {
            return;
        }

        // fromからtoを見た時の角度を計算
        Vector3 posPosToKakudoDist = to.gameObject.transform.position - from.gameObject.transform.position;
        float posPosKakudo;

        if (posPosToKakudoDist.x < 0.0f)
        {
            posPosKakudo = Vector3.Angle(posPosToKakudoDist, new Vector3(0.0f, 1.0f, 0.0f)); // 0～180度
        }
        else
        {
            posPosKakudo = Vector3.Angle(posPosToKakudoDist, new Vector3(0.0f, 1.0f, 0.0f)) * -1.0f; // -180～0度
        }

        // The angle is computed once here, so a moving target is not followed between the rensya
        // volleys.
        StartCoroutine(ShotPosRotAllWayCorutine(bullet, from, posPosKakudo, speed, bunkatsu, rensya, delay));
    }

    /// <summary>
    /// Unlike ShotPosPosAllWay, bunkatsu is not checked here. With 0, the step becomes 360/0, a
    /// float infinity, but the inner loop never runs, so each volley is a single bullet at houkou.
    /// </summary>
    public void ShotPosRotAllWay(int bullet, GameObject from, float houkou, float speed, int bunkatsu, int rensya, int delay)
    {
        StartCoroutine(ShotPosRotAllWayCorutine(bullet, from, houkou, speed, bunkatsu, rensya, delay));
    }

    /// <summary>
    /// Each volley sets from to kakudo and fires the centre bullet. It then steps hirosa at a time
    /// to one side, firing (nWay-1)/2 bullets, resets to kakudo, and does the same on the other
    /// side. Example: nWay 5 with hirosa 10 fires at kakudo, +10, +20, -10 and -20. from's rotation
    /// is left at the last bullet's angle.
    /// </summary>
    IEnumerator OddShotPosRotNWay(int bullet, GameObject from, float kakudo, float speed, int nWay, float hirosa, int rensya, int delay)
    {
        for (int i = 0; i < rensya; i++)
        {
            // The rotation is set absolutely, so any rotation from had before is discarded. Each
            // step below then builds on this value.
            from.transform.rotation = Quaternion.AngleAxis(kakudo, new Vector3(0.0f, 0.0f, 1.0f));
            Shot(bullet, from, speed);
            for (int j = 0; j < (nWay - 1) / 2; j++)
            {
                from.transform.rotation = Quaternion.AngleAxis(hirosa, Vector3.forward) * from.transform.rotation;
                Shot(bullet, from, speed);
            }
            from.transform.rotation = Quaternion.AngleAxis(kakudo, new Vector3(0.0f, 0.0f, 1.0f));
            for (int j = 0; j < (nWay - 1) / 2; j++)
            {
                from.transform.rotation = Quaternion.AngleAxis(hirosa * -1.0f, Vector3.forward) * from.transform.rotation;
                Shot(bullet, from, speed);
            }
            // delay is handed to WaitForFrame between volleys. There are rensya volleys in total,
            // and none when rensya is 0 or less.
            yield return new WaitForFrame(delay);
        }
    }

    /// <summary>
    /// Even fan: the first bullet on each side sits hirosa/2 from kakudo, and each later one is a
    /// full hirosa further out. Example: nWay 4 with hirosa 10 fires at +5, +15, -5 and -15. nWay 2
    /// fires only +5 and -5, because the inner loops run nWay/2 - 1 = 0 times.
    /// </summary>
    IEnumerator EvenShotPosRotNWay(int bullet, GameObject from, float kakudo, float speed, int nWay, float hirosa, int rensya, int delay)
    {
        for (int i = 0; i < rensya; i++)
        {
            from.transform.rotation = Quaternion.AngleAxis(kakudo, new Vector3(0.0f, 0.0f, 1.0f));
            from.transform.rotation = Quaternion.AngleAxis(hirosa / 2.0f, Vector3.forward) * from.transform.rotation;
            Shot(bullet, from, speed);
            for (int j = 0; j < nWay / 2 - 1; j++)
            {
                from.transform.rotation = Quaternion.AngleAxis(hirosa, Vector3.forward) * from.transform.rotation;
                Shot(bullet, from, speed);
            }
            // Resets to the centre line before the negative side, so that side mirrors the
            // positive one instead of continuing from +hirosa/2 onward.
            from.transform.rotation = Quaternion.AngleAxis(kakudo, new Vector3(0.0f, 0.0f, 1.0f));
            from.transform.rotation = Quaternion.AngleAxis(hirosa / -2.0f, Vector3.forward) * from.transform.rotation;
            Shot(bullet, from, speed);
            for (int j = 0; j < nWay / 2 - 1; j++)
            {
                from.transform.rotation = Quaternion.AngleAxis(hirosa * -1.0f, Vector3.forward) * from.transform.rotation;
                Shot(bullet, from, speed);
            }
            yield return new WaitForFrame(delay);
        }
    }

    /// <summary>
    /// kakudo = 360/bunkatsu is the step between ring bullets; 12 gives 30 degrees. The first
    /// bullet points along houkou and each following one is a step further. bunkatsu bullets
    /// therefore close the circle without a duplicate at 360.
    /// </summary>
    IEnumerator ShotPosRotAllWayCorutine(int bullet, GameObject from, float houkou, float speed, int bunkatsu, int rensya, int delay)
    {
        float kakudo = 360.0f / bunkatsu;
        for (int i = 0; i < rensya; i++)
        {
            from.transform.rotation = Quaternion.AngleAxis(houkou, new Vector3(0.0f, 0.0f, 1.0f));
            Shot(bullet, from, speed);
            for (int j = 1; j < bunkatsu; j++)
            {
                from.transform.rotation = Quaternion.AngleAxis(kakudo, Vector3.forward) * from.transform.rotation;
                Shot(bullet, from, speed);
            }
            yield return new WaitForFrame(delay);
        }
        yield return null;
    }
    /// <summary>
    /// Central spawn for the newer patterns. The hundreds digit of bulletSyurui chooses the size
    /// thresholds, and the resulting band picks the prefab size. Except for codes 110, 120 and 130,
    /// the band also rescales localScale. The spawned bullet then gets its sorting order and
    /// Bullet2 settings. Example: type 20 with localScale (30,30,1) gives band 11 and scale
    /// (0.6,0.6,1), while the default (1,1,1) gives band 12 and (0.1,0.1,1).
    /// </summary>
    void ShotRoot(int bulletSyurui, int bulletIro, Vector2 shotPosition, Quaternion shotRotation, Vector3 localScale, int bulletOrder, float iryoku, int stopFlame, int reachMaxSpeedFlame, float speed)
    {
        // Type codes in the 700s use the wider 100 cutoff of getBulletOokisa7. All others,
        // including 10 to 30 and 110 to 130, use getBulletOokisa.
        if (GetBulletVersion(bulletSyurui) == 7)
        {
            bulletOokisa = getBulletOokisa7(localScale);
        }
        else
        {
            bulletOokisa = getBulletOokisa(localScale);
        }


        // Gun-type codes keep the caller's scale exactly. The band-based types are divided down to
        // match the chosen prefab.
        if (bulletSyurui == 110 || bulletSyurui == 120 || bulletSyurui == 130)
        {
            bulletLocalScale = localScale;
        }
        else
        {
            bulletLocalScale = getBulletLocalScale(bulletOokisa, localScale);
        }

        // Cleared first, so a size or colour with no prefab leaves null and fires nothing.
        bulletClone = null;
        if (bulletSyurui == 710) // en
        {
            // Each Instantiate* helper may return null when no prefab exists, or may throw for an
            // unsupported 7xx colour or band. A throw propagates out of ShotRoot to the calling
            // coroutine.
            bulletClone = (InstantiateBullet7_En(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        else if (bulletSyurui == 720) // ring
        {
            bulletClone = (InstantiateBullet7_Ring(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        else if (bulletSyurui == 730) // hari
        {
            bulletClone = (InstantiateBullet7_Hari(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        // 10代が円形系(en, ring, hari)弾
        if (bulletSyurui == 10) // en
        {
            bulletClone = (InstantiateBulletEn(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        else if (bulletSyurui == 20) // ring
        {
            bulletClone = (InstantiateBulletRing(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        else if (bulletSyurui == 30) // hari
        {
            bulletClone = (InstantiateBulletHari(bulletOokisa, bulletIro, shotPosition, shotRotation));
        }
        // 100番台が銃系(small, normal, big)弾
        else if (bulletSyurui == 110)
        {
            bulletClone = Instantiate(bulletSmall, shotPosition, shotRotation);
        }
        else if (bulletSyurui == 120)
        {
            bulletClone = Instantiate(bulletNormal, shotPosition, shotRotation);
        }
        else if (bulletSyurui == 130)
        {
            bulletClone = Instantiate(bulletBig, shotPosition, shotRotation);
        }
        
        // Reached with null for any unknown type code and for every size and colour pair without a
        // prefab. Those shots are skipped without spawning anything.
        if (bulletClone == null)
        {
            return;
        }
        bulletBullet2 = bulletClone.GetComponent<Bullet2>();
        bulletTransform = bulletClone.GetComponent<Transform>();
        bulletSpriteRenderer = bulletClone.GetComponent<SpriteRenderer>();
        // Scale is applied after Instantiate and overrides the prefab's own scale. Only x and y
        // were rescaled above; z keeps the caller's value.
        bulletTransform.localScale = bulletLocalScale;
        // A SpriteRenderer is optional on the prefab; without one, the sorting order is simply not
        // set.
        if (bulletSpriteRenderer != null)
        {
            bulletSpriteRenderer.sortingOrder = bulletOrder;
        }
        // The prefab must carry Bullet2, since GetComponent returns null otherwise. The four
        // values are copied straight from the caller.
        bulletBullet2.iryoku = iryoku;
        bulletBullet2.stopFlame = stopFlame;
        bulletBullet2.reachMaxSpeedFlame = reachMaxSpeedFlame;
        bulletBullet2.maxSpeed = speed;
        if (bulletSpriteRenderer != null)
        {
            bulletSpriteRenderer.sortingOrder = bulletOrder;
        }
    }

    /// <summary>
    /// Integer division gives the hundreds digit: 710 gives 7, 110 gives 1 and 10 gives 0.
    /// FloorToInt only changes the type, because bulletSyuirui / 100 is already whole.
    /// </summary>
    int GetBulletVersion(int bulletSyuirui)
    {
        bulletVersion = Mathf.FloorToInt(bulletSyuirui / 100);
        
        return bulletVersion;
    }

    /// <summary>
    /// Maps localScale.x to a size band. A value of 10 or less gives 12, above 10 up to 50 gives
    /// 11, and above 50 gives 10. Example: 30 gives band 11. Only x is consulted.
    /// </summary>
    int getBulletOokisa(Vector3 loacalScale)
    {
        if (loacalScale.x <= 10)
        {
            return 12;
        }
        else if (loacalScale.x <= 50)
        {
            return 11;
        }
        else
        {
            return 10;
        }
    }

    /// <summary>
    /// Same banding for 7xx types, with the middle band widened to 100. Example: an x of 80 gives
    /// 11 here but 10 in getBulletOokisa.
    /// </summary>
    int getBulletOokisa7(Vector3 loacalScale)
    {
        if (loacalScale.x <= 10)
        {
            return 12;
        }
        else if (loacalScale.x <= 100)
        {
            return 11;
        }
        else
        {
            return 10;
        }
    }

    /// <summary>
    /// Converts a caller scale into a prefab scale by dividing x and y by 10, 50 or 500 for bands
    /// 12, 11 and 10. z, and any other band, pass through unchanged. Vector3 is a struct, so the
    /// parameter is a copy and the field of the same name is untouched. Example: band 10 with x 250
    /// gives 0.5.
    /// </summary>
    Vector3 getBulletLocalScale(int bulletOokisa, Vector3 bulletLocalScale)
    {
        if (bulletOokisa == 12)
        {
            bulletLocalScale.x = bulletLocalScale.x / 10.0f;
            bulletLocalScale.y = bulletLocalScale.y / 10.0f;
            // localscaleはx1.0fのとき大きさが50なので50*1/10
        }
        else if (bulletOokisa == 11)
        {
            bulletLocalScale.x = bulletLocalScale.x / 50.0f;
            bulletLocalScale.y = bulletLocalScale.y / 50.0f;
        }
        else if (bulletOokisa == 10)
        {
            bulletLocalScale.x = bulletLocalScale.x / 500.0f;
            bulletLocalScale.y = bulletLocalScale.y / 500.0f;
        }

        return bulletLocalScale;
    }

    /// <summary>
    /// Band 10 uses the full-size prefab, 11 the Small one and 12 the VerySmall one. Combinations
    /// with no prefab only log a message and return the null that ShotRoot left in bulletClone.
    /// </summary>
    GameObject InstantiateBulletEn(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        
        // A colour outside 1 to 5 matches no branch and returns bulletClone unchanged, which is
        // null when called from ShotRoot.
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletEnShiro, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletEnMurasaki, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletEnMidori, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletEnAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletEnKiiro, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletEnShiroSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletEnMurasakiSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletEnMidoriSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletEnAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletEnKiiroSmall, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 12)
        {
            // In band 12 only colours 1 and 5 have a prefab; colours 2, 3 and 4 log and spawn
            // nothing.
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletEnShiroVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                Debug.Log("[SpaceShip.InstantiateBulletEn() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 3) // 緑
            {
                Debug.Log("[SpaceShip.InstantiateBulletEn() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 4) // 赤
            {
                Debug.Log("[SpaceShip.InstantiateBulletEn() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletEnKiiroVerySmall, shotPosition, shotRotation);
            }
        }
        else
        {
            // ShotRoot always passes 10, 11 or 12, so this branch only logs the arguments for some
            // other band value.
            Debug.Log("[SpaceShip.InstantiateBulletEn() 弾が作成出来なかったポン。パラメータを確認しましょう。]");
            Debug.Log("bulletOokisa = " + bulletOokisa +
                " bulletIro = " + bulletIro +
                " shotPosition = " + shotPosition +
                " shotRotation = " + shotRotation +
                "");

        }
        return bulletClone;
    }

    /// <summary>
    /// Same layout as InstantiateBulletEn, but in band 12 only colour 1 has a prefab. Colours 2 and
    /// 3 return null directly. Colours 4 and 5 return bulletClone, which ShotRoot has already
    /// cleared to null.
    /// </summary>
    GameObject InstantiateBulletRing(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletRingShiro, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletRingMurasaki, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletRingMidori, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletRingAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletRingKiiro, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletRingShiroSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletRingMurasakiSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletRingMidoriSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletRingAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletRingKiiroSmall, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 12)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletRingShiroVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                Debug.Log("[SpaceShip.InstantiateBulletRing() この弾はまだ作ってないナリー。必要になったら作るなり―]");
                return null;
            }
            else if (bulletIro == 3) // 緑
            {
                Debug.Log("[SpaceShip.InstantiateBulletRing() この弾はまだ作ってないナリー。必要になったら作るなり―]");
                return null;
            }
            else if (bulletIro == 4) // 赤
            {
                Debug.Log("[SpaceShip.InstantiateBulletRing() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 5) // 黄色
            {
                Debug.Log("[SpaceShip.InstantiateBulletRing() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
        }
        else
        {
            Debug.Log("[SpaceShip.InstantiateBulletRing() 弾が作成出来なかったポン。パラメータを確認しましょう。]");
            Debug.Log("bulletOokisa = " + bulletOokisa +
                " bulletIro = " + bulletIro +
                " shotPosition = " + shotPosition +
                " shotRotation = " + shotRotation +
                "");

        }
        return bulletClone;
    }

    /// <summary>
    /// Same layout for the Hari prefabs, but band 12 has no prefab in any colour. A type 30 shot
    /// whose localScale.x is 10 or less, including the default (1,1,1), therefore spawns nothing.
    /// </summary>
    GameObject InstantiateBulletHari(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletHariShiro, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletHariMurasaki, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletHariMidori, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletHariAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletHariKiiro, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletHariShiroSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletHariMurasakiSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletHariMidoriSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletHariAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletHariKiiroSmall, shotPosition, shotRotation);
            }
        }
        else if (bulletOokisa == 12)
        {
            if (bulletIro == 1) // 白
            {
                Debug.Log("[SpaceShip.InstantiateBulletHari() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 2) // 紫
            {
                Debug.Log("[SpaceShip.InstantiateBulletHari() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 3) // 緑
            {
                Debug.Log("[SpaceShip.InstantiateBulletHari() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 4) // 赤
            {
                Debug.Log("[SpaceShip.InstantiateBulletHari() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
            else if (bulletIro == 5) // 黄色
            {
                Debug.Log("[SpaceShip.InstantiateBulletHari() この弾はまだ作ってないナリー。必要になったら作るなり―]");
            }
        }
        else
        {
            Debug.Log("[SpaceShip.InstantiateBulletHari() 弾が作成出来なかったポン。パラメータを確認しましょう。]");
            Debug.Log("bulletOokisa = " + bulletOokisa +
                " bulletIro = " + bulletIro +
                " shotPosition = " + shotPosition +
                " shotRotation = " + shotRotation +
                "");

        }
        return bulletClone;
    }

    /// <summary>
    /// The 7xx lookups handle gaps differently from the older ones: an unsupported band or colour
    /// throws instead of returning null. This one has all five colours in all three bands, so it
    /// throws only for a colour outside 1 to 5 or a band outside 10 to 12.
    /// </summary>
    GameObject InstantiateBullet7_En(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bullet7EnShiro, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bullet7EnMurasaki, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bullet7EnMidori, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7EnAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bullet7EnKiiro, shotPosition, shotRotation);
            }
            else
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bullet7EnShiroSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bullet7EnMurasakiSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bullet7EnMidoriSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7EnAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bullet7EnKiiroSmall, shotPosition, shotRotation);
            }
            else
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 12)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bullet7EnShiroVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bullet7EnMurasakiVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bullet7EnMidoriVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7EnAkaVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bullet7EnKiiroVerySmall, shotPosition, shotRotation);
            }
            else
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else
        {
            throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] 入ってはいけないところに入っちゃいました");
        }
        return bulletClone;
    }

    /// <summary>
    /// Only colour 4 has prefabs here, in all three bands. Colours 1, 2, 3 and 5 throw. A colour
    /// outside 1 to 5 matches nothing and returns bulletClone.
    /// </summary>
    GameObject InstantiateBullet7_Ring(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7RingAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7RingAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 12)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7RingAkaVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else
        {
            throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] 入ってはいけないところに入っちゃいました");
        }
        return bulletClone;
    }

    /// <summary>
    /// Same coverage as InstantiateBullet7_Ring: colour 4 in every band, and a throw for colours 1,
    /// 2, 3 and 5.
    /// </summary>
    GameObject InstantiateBullet7_Hari(int bulletOokisa, int bulletIro, Vector2 shotPosition, Quaternion shotRotation)
    {
        if (bulletOokisa == 10)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7HariAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 11)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7HariAkaSmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else if (bulletOokisa == 12)
        {
            if (bulletIro == 1) // 白
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 2) // 紫
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 3) // 緑
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bullet7HariAkaVerySmall, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] まだ実装してないところに入っちゃいました");
            }
        }
        else
        {
            throw new System.Exception("[Spaceship.InstantiateBullet7_Ring()] 入ってはいけないところに入っちゃいました");
        }

        return bulletClone;
    }

    /// <summary>
    /// Stripped-down form of ShotRoot. It handles only type 10 with the full-size prefabs, skips
    /// size banding and applies localScale exactly as given, then configures Bullet2 and the
    /// sorting order the same way.
    /// </summary>
    void ShotRoot50_11(int bulletSyurui, int bulletIro, Vector2 shotPosition, Quaternion shotRotation, Vector3 localScale, int bulletOrder, float iryoku, int stopFlame, int reachMaxSpeedFlame, float speed)
    {
        if (bulletSyurui == 10)
        {
            if (bulletIro == 1) // 白
            {
                bulletClone = Instantiate(bulletEnShiro, shotPosition, shotRotation);
            }
            else if (bulletIro == 2) // 紫
            {
                bulletClone = Instantiate(bulletEnMurasaki, shotPosition, shotRotation);
            }
            else if (bulletIro == 3) // 緑
            {
                bulletClone = Instantiate(bulletEnMidori, shotPosition, shotRotation);
            }
            else if (bulletIro == 4) // 赤
            {
                bulletClone = Instantiate(bulletEnAka, shotPosition, shotRotation);
            }
            else if (bulletIro == 5) // 黄色
            {
                bulletClone = Instantiate(bulletEnKiiro, shotPosition, shotRotation);
            }
            else
            {
                Debug.LogError("Spaceship.cs のshotRootに不整値 bulletIro = " + bulletIro);
            }
        }
        bulletBullet2 = bulletClone.GetComponent<Bullet2>();
        bulletTransform = bulletClone.GetComponent<Transform>();
        bulletSpriteRenderer = bulletClone.GetComponent<SpriteRenderer>();
        bulletTransform.localScale = localScale;
        if (bulletSpriteRenderer != null)
        {
            bulletSpriteRenderer.sortingOrder = bulletOrder;
        }
        bulletBullet2.iryoku = iryoku;
        bulletBullet2.stopFlame = stopFlame;
        bulletBullet2.reachMaxSpeedFlame = reachMaxSpeedFlame;
        bulletBullet2.maxSpeed = speed;
        if (bulletSpriteRenderer != null)
        {
            bulletSpriteRenderer.sortingOrder = bulletOrder;
        }
    }

    /// <summary>
    /// Checks and fills defaults for an all-way ring, then starts PosShotAllWay. Nullable arguments
    /// default to scale (1,1,1), zero offsets, no extra angle, one volley and delay 30. shotKakudo
    /// stays null, which makes AddRotation aim at the target.
    /// </summary>
    public void ShotAllWay(int bulletSyurui, int bulletIro, int bulletOrder, System.Nullable<Vector3> localScale, float iryoku,
        GameObject shotFromObj, System.Nullable<Vector3> shotFromHensa, System.Nullable<float> shotKakudo,
        GameObject shotToObj, System.Nullable<Vector3> shotToHensaPos, System.Nullable<float> shotToHensaKakudo, 
        int stopFlame, int reachMaxSpeedFlame, float speed, int bunkatsu, System.Nullable<int> rensya, System.Nullable<int> delay)
    {

        if (bunkatsu <= 0)
        {
            return;
        }

        // An origin is required: a GameObject, an offset that then serves as the world position,
        // or both.
        if (shotFromObj == null && !shotFromHensa.HasValue)
        {
            Debug.Log("[Spaceship.ShotAllWay]shotFromObjとshotFlomHensaの両方がnullです");
            return;
        }

        // Unlike ShotNWay, a fixed shotKakudo does not satisfy this check. A ring needs a target
        // object or target offset even when a fixed angle is given, although AddRotation then uses
        // the fixed angle.
        if (shotToObj == null && !shotToHensaPos.HasValue)
        {
            Debug.Log("[Spaceship.ShotAllWay]shotKakudoとshotToObjとshotToHensaの全てがnullです");
            return;
        }

        if (!localScale.HasValue)
        {
            localScale = one; // Vector3(1, 1, 1)
        }

        if (!shotFromHensa.HasValue)
        {
            shotFromHensa = zero;
        }

        if (!shotKakudo.HasValue)
        {
            shotKakudo = null;
        }

        if (!shotToHensaPos.HasValue)
        {
            shotToHensaPos = zero;
        }


        if (!shotToHensaKakudo.HasValue)
        {
            shotToHensaKakudo = 0.0f;
        }

        if (!rensya.HasValue)
        {
            rensya = 1;
        }

        if (!delay.HasValue)
        {
            delay = 30;
        }

        // StartCoroutine runs the first volley before returning. Later volleys follow, separated
        // by the WaitForFrame waits.
        StartCoroutine(
            PosShotAllWay(bulletSyurui, bulletIro, bulletOrder, localScale.Value, iryoku, shotFromObj, shotFromHensa.Value, shotKakudo, shotToObj, shotToHensaPos.Value, shotToHensaKakudo.Value, stopFlame, reachMaxSpeedFlame, speed, bunkatsu, rensya.Value, delay.Value)
        );
    }



    /// <summary>
    /// Each volley recomputes the spawn point and base heading, so a moving origin or target is
    /// followed between volleys. It then fires bunkatsu bullets spaced 360/bunkatsu degrees apart,
    /// starting at the base heading. Example: bunkatsu 6 gives 60-degree steps at 0, 60, 120, 180,
    /// 240 and 300.
    /// </summary>
    IEnumerator PosShotAllWay(int bulletSyurui, int bulletIro, int bulletOrder, Vector3 localScale, float iryoku,
        GameObject shotFromObj, Vector3 shotFromHensa, float? shotKakudo,
        GameObject shotToObj, Vector3 shotToHensaPos, float shotToHensaKakudo, 
        int stopFlame, int reachMaxSpeedFlame, float speed, int bunkatsu, int rensya, int delay)
    {

        float kakudo = 360.0f / bunkatsu;
        for (int i = 0; i < rensya; i++)
        {
            // p is a Vector3 but ShotRoot takes a Vector2, so z is dropped and the bullets spawn
            // at z 0.
            p = AddPosition(shotFromObj, shotFromHensa);
            // shotFromObjがnullの場合がある
            if (shotFromObj == null)
            {
                q = AddRotation(shotKakudo, null, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            else
            {
                q = AddRotation(shotKakudo, shotFromObj.transform.position, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            for (int j = 1; j < bunkatsu; j++)
            {
                // Right-multiplying by a z rotation adds kakudo to the heading, as long as the
                // base rotation from AddRotation is itself a turn about z.
                q *= Quaternion.AngleAxis(kakudo, Vector3.forward);
                ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            }
            // The pause between volleys is whatever WaitForFrame makes of delay; with the default
            // from ShotAllWay this is 30.
            yield return new WaitForFrame(delay);
        }
    }

    /// <summary>
    /// N-way counterpart of ShotAllWay with the same defaults, except that here a fixed shotKakudo
    /// alone is enough and failures are logged with LogError. wayHirosa is the angle between
    /// neighbouring bullets. Odd or even wayKazu picks the coroutine.
    /// </summary>
    public void ShotNWay(int bulletSyurui, int bulletIro, int bulletOrder, System.Nullable<Vector3> localScale, float iryoku,
        GameObject shotFromObj, System.Nullable<Vector3> shotFromHensa, System.Nullable<float> shotKakudo,
        GameObject shotToObj, System.Nullable<Vector3> shotToHensaPos, System.Nullable<float> shotToHensaKakudo, 
        int stopFlame, int reachMaxSpeedFlame, float speed, int wayKazu, float wayHirosa, System.Nullable<int> rensya = null, System.Nullable<int> delay = null)
    {

        if (wayKazu <= 0)
        {
            return;
        }

        if (shotFromObj == null && !shotFromHensa.HasValue)
        {
            Debug.LogError("[Spaceship.ShotNWay]shotFromObjとshotFlomHensaの両方がnullです");
            return;
        }

        if (!shotKakudo.HasValue && shotToObj == null && !shotToHensaPos.HasValue)
        {
            Debug.LogError("[Spaceship.ShotNWay]shotkakudoとshotToObjとshotToHensaの全てがnullです");
            return;
        }

        if (!localScale.HasValue)
        {
            localScale = one; // Vector3(1, 1, 1)
        }

        if (!shotFromHensa.HasValue)
        {
            shotFromHensa = zero;
        }

        if (!shotKakudo.HasValue)
        {
            shotKakudo = null;
        }

        if (!shotToHensaPos.HasValue)
        {
            shotToHensaPos = zero;
        }

        if (!shotToHensaKakudo.HasValue)
        {
            shotToHensaKakudo = 0.0f;
        }

        if (!rensya.HasValue)
        {
            rensya = 1;
        }

        if (!delay.HasValue)
        {
            delay = 30;
        }

        if (wayKazu % 2 == 1)
        {
            StartCoroutine(OddShotNWay(bulletSyurui, bulletIro, bulletOrder, localScale.Value, iryoku, shotFromObj, shotFromHensa.Value, shotKakudo, shotToObj, shotToHensaPos.Value, shotToHensaKakudo.Value, stopFlame, reachMaxSpeedFlame, speed, wayKazu, wayHirosa, rensya.Value, delay.Value));
        }
        else
        {
            StartCoroutine(EvenShotNWay(bulletSyurui, bulletIro, bulletOrder, localScale.Value, iryoku, shotFromObj, shotFromHensa.Value, shotKakudo, shotToObj, shotToHensaPos.Value, shotToHensaKakudo.Value, stopFlame, reachMaxSpeedFlame, speed, wayKazu, wayHirosa, rensya.Value, delay.Value));
        }
    }

    /// <summary>
    /// Odd fan around the base heading: the centre bullet, then (wayKazu-1)/2 bullets stepping
    /// +wayHirosa. q is then stepped back the same number of times to the centre without firing,
    /// followed by the same count stepping -wayHirosa. Example: wayKazu 3 with wayHirosa 15 fires
    /// at 0, +15 and -15 relative to the heading.
    /// </summary>
    IEnumerator OddShotNWay(int bulletSyurui, int bulletIro, int bulletOrder, Vector3 localScale, float iryoku,
        GameObject shotFromObj, Vector3 shotFromHensa, float? shotKakudo,
        GameObject shotToObj, Vector3 shotToHensaPos, float shotToHensaKakudo, 
        int stopFlame, int reachMaxSpeedFlame, float speed, int wayKazu, float wayHirosa, int rensya, int delay)

    {
        for (int i = 0; i < rensya; i++)
        {
            p = AddPosition(shotFromObj, shotFromHensa);
            // shotFromObjがnullの場合がある
            if (shotFromObj == null)
            {
                q = AddRotation(shotKakudo, null, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            else
            {
                q = AddRotation(shotKakudo, shotFromObj.transform.position, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            for (int j = 0; j < (wayKazu - 1) / 2; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa, Vector3.forward);
                ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            }
            // Unwinds the positive side so the negative side starts from the centre. Without this
            // loop, the negative side would start from the outermost positive bullet.
            for (int j = 0; j < (wayKazu - 1) / 2; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa * -1.0f, Vector3.forward);
            }
            for (int j = 0; j < (wayKazu - 1) / 2; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa * -1.0f, Vector3.forward);
                ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            }
            yield return new WaitForFrame(delay);
        }
    }

    /// <summary>
    /// Even fan: the heading plus wayHirosa/2 comes first, then wayKazu/2 - 1 more full steps. q is
    /// unwound back to +wayHirosa/2, and wayKazu/2 negative steps then give -wayHirosa/2,
    /// -3·wayHirosa/2 and so on. Example: wayKazu 4 with wayHirosa 10 fires at +5, +15, -5 and -15.
    /// </summary>
    IEnumerator EvenShotNWay(int bulletSyurui, int bulletIro, int bulletOrder, Vector3 localScale, float iryoku,
        GameObject shotFromObj, Vector3 shotFromHensa, float? shotKakudo,
        GameObject shotToObj, Vector3 shotToHensaPos, float shotToHensaKakudo, 
        int stopFlame, int reachMaxSpeedFlame, float speed, int wayKazu, float wayHirosa, int rensya, int delay)
    {
        for (int i = 0; i < rensya; i++)
        {
            p = AddPosition(shotFromObj, shotFromHensa);
            // shotFromObjがnullの場合がある
            if (shotFromObj == null)
            {
                q = AddRotation(shotKakudo, null, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            else
            {
                q = AddRotation(shotKakudo, shotFromObj.transform.position, shotFromHensa, shotToObj, shotToHensaPos, shotToHensaKakudo);
            }
            q *= Quaternion.AngleAxis(wayHirosa / 2.0f, Vector3.forward);
            ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            for (int j = 0; j < wayKazu / 2 - 1; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa, Vector3.forward);
                ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            }
            // This unwinds one step fewer than the next loop fires, because the first negative
            // step has to cross from +wayHirosa/2 to -wayHirosa/2.
            for (int j = 0; j < wayKazu / 2 - 1; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa * -1.0f, Vector3.forward);
            }
            for (int j = 0; j < wayKazu / 2; j++)
            {
                q *= Quaternion.AngleAxis(wayHirosa * -1.0f, Vector3.forward);
                ShotRoot(bulletSyurui, bulletIro, p, q, localScale, bulletOrder, iryoku, stopFlame, reachMaxSpeedFlame, speed);
            }
            yield return new WaitForFrame(delay);
        }
    }

    /// <param name="obj">nullの可能性がある</param>
    /// <param name="hensa">nullの可能性がある</param>
    Vector3 AddPosition(GameObject obj, System.Nullable<Vector3> hensa)
    {
        if (obj == null && !hensa.HasValue)
        {
            Debug.Log("[Spaceship.Addposition]でGameobjectと偏差の両方がnullです");
        }

        if (obj == null)
        {
            return hensa.Value;
        }
        if (!hensa.HasValue)
        {
            return obj.transform.position;
        }
        return obj.transform.position + hensa.Value;
    }

    /// <summary>
    /// A fixed shotKakudo wins and every target argument is ignored. Otherwise the aim runs from
    /// the origin position (or the world origin when there is none) plus shotFromHensa, to the
    /// target position plus shotToHensaPos, or to shotToHensaPos alone when there is no target.
    /// FromToRotation turns up toward that vector, and shotToHensaKakudo is added about z. Example:
    /// aiming from (0,0) to (1,1) gives -45 degrees, and an extra 10 makes -35.
    /// </summary>
    Quaternion AddRotation(float? shotKakudo, Vector3? shotFromPosition, Vector3 shotFromHensa, GameObject shotToObj, Vector3 shotToHensaPos, float shotToHensaKakudo)
    {
        if (shotKakudo.HasValue)
        {
            return Quaternion.AngleAxis(shotKakudo.Value, zJiku);
        }

        if (!shotFromPosition.HasValue)
        {
            shotFromPosition = zero;
        }

        shotFrom = shotFromPosition.Value + shotFromHensa;

        if (shotToObj == null)
        {
            // Without a target object, the offset is used as an absolute world point, mirroring
            // what AddPosition does for the origin.
            shotTo = shotToHensaPos;
        }
        else
        {
            shotTo = shotToObj.transform.position + shotToHensaPos;
        }

        Vector3 shotPosPosDist = shotTo - shotFrom;
        
        // Writes the shared field q; the calling coroutine then assigns the returned value to q as
        // well.
        q = Quaternion.FromToRotation(Vector3.up, shotPosPosDist);

        return q * Quaternion.AngleAxis(shotToHensaKakudo, zJiku);
        
    }

    /// <summary>
    /// Returns the Animator cached in Start, or null if called before Start has run.
    /// </summary>
    public Animator GetAnimator()
    {
        return this.animator;
    }
}
