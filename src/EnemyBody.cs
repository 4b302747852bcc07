/*
 * Handles hits on the enemy's body collider. When a collider on the layer named "Bullet(Player)"
 * enters, it lowers the hp of the Enemy component on the serialized enemy object and drives the
 * EnemyDamage flash on the serialized damage object. Start has to cache both components before any
 * hit arrives. The bullet's power is read from a Bullet2 component on the parent of the colliding
 * object, and the colliding object itself is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBody : MonoBehaviour
{
    [SerializeField]
    GameObject enemy;
    [SerializeField]
    GameObject damage;

    GameObject UI_UpperScore;
    Enemy enemyComponent;
    EnemyDamage enemyDamageComponent;

    string layerName;
    Transform playerBulletTransform;
    Bullet2 playerBulletBullet2;
    BoxCollider2D playerBulletBoxCollider2;

    private void Start()
    {
        UI_UpperScore = GameObject.Find("UI_UpperScore");
        if(enemy == null)
        {
            Debug.Log("[EnemyHontai.Start()]にて、enemyがnullです");
        }
        if(damage == null)
        {
            Debug.Log("[EnemyHontai.Start()]にて、damageがnullです");
        }
        enemyComponent = enemy.GetComponent<Enemy>();
        enemyDamageComponent = damage.GetComponent<EnemyDamage>();
    }

    /// <summary>
    /// 当たり判定
    /// </summary>
    /// <param name="collision"></param>
    /// <returns></returns>
    IEnumerator OnTriggerEnter2D(Collider2D collision)
    {
        layerName = LayerMask.LayerToName(collision.gameObject.layer);
        
        if(layerName == "Bullet(Player)")
        {
            if (enemyComponent.isDead)
            {
                yield break;
            }

            // Turning the damage object off and on restarts it. AlphaZero then keeps it hidden
            // unless the damage branch below chooses to flash it.
            damage.SetActive(false);
            damage.SetActive(true);
            enemyDamageComponent.AlphaZero();

            //敵に弾が当たった情報
            playerBulletTransform = collision.transform.parent;
            playerBulletBullet2 = playerBulletTransform.GetComponent<Bullet2>();

            //HPを削る無敵時間でないなら、削る
            if(enemyComponent.mutekiJikan < 0.0f)
            {
                // The power is truncated to int. Example: with hp 5 and iryoku 7.9, hp becomes -2,
                // which the next check clamps to 0.
                enemyComponent.hp = enemyComponent.hp - (int)playerBulletBullet2.iryoku;
            }

            if(enemyComponent.hp < 0)
            {
                enemyComponent.hp = 0;
            }

            Destroy(collision.gameObject); //敵に当たったBulletを消す

            // This branch runs on every hit that finds hp at 0 while isDead is still false. Each
            // such hit sets mutekiJikan to 0.5 and lowers expCount by one.
            if (enemyComponent.hp <= 0)
            {
                enemyComponent.mutekiJikan = 0.5f;
                enemyComponent.expCount = enemyComponent.expCount - 1;
            }
            else if(enemyComponent.mutekiJikan < 0.0f)
            {
                damage.SetActive(false);
                damage.SetActive(true);
                enemyDamageComponent.Alpha255();
                enemyDamageComponent.DamageAnimation(10);
            }
        }
    }
}
