/*
 * Processes hits from the layer named "Bullet(Player)" on the enemy's main body. It subtracts the
 * bullet's power from the hp of the Enemy component on the serialized enemy object and triggers
 * the damage flash on the serialized damage object through EnemyDamage. Start has to cache both
 * components first. Hits are ignored once isDead is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//敵の本体
public class EnemyHontai : MonoBehaviour
{
    [SerializeField]
    GameObject enemy;
    [SerializeField]
    GameObject damage;

    GameObject UI_UpperScore;
    UI_UpperScore UI_UpperScoreComponent;
    Enemy enemyComponent;
    EnemyDamage enemyDamageComponent;

    string layerName;
    Transform playerBulletTransform;
    Bullet2 playerBulletBullet2;

    private void Start()
    {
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

    IEnumerator OnTriggerEnter2D(Collider2D collision)
    {
        layerName = LayerMask.LayerToName(collision.gameObject.layer);

        if(layerName == "Bullet(Player)")
        {
            if (enemyComponent.isDead)
            {
                yield break;
            }

            // Toggling the object off and on restarts it. AlphaZero keeps the flash hidden when
            // the hit lands during mutekiJikan or kills the enemy.
            damage.SetActive(false);
            damage.SetActive(true);
            enemyDamageComponent.AlphaZero();

            //敵に弾が当たった情報
            playerBulletTransform = collision.transform.parent;
            playerBulletBullet2 = playerBulletTransform.GetComponent<Bullet2>();

            //HPを削る
            if(enemyComponent.mutekiJikan < 0.0f)
            {
                enemyComponent.hp = enemyComponent.hp - (int)playerBulletBullet2.iryoku;
            }

            if(enemyComponent.hp < 0)
            {
                enemyComponent.hp = 0;
            }

            Destroy(collision.gameObject); //敵に当たったBulletを消す

            //死亡
            if (enemyComponent.hp <= 0)
            {
                // Setting mutekiJikan to 0.5 blocks the hp loss and the flash for later hits while
                // it stays at or above zero. Each such hit still lowers expCount.
                enemyComponent.mutekiJikan = 0.5f;
                enemyComponent.expCount = enemyComponent.expCount - 1;
            }
            //ダメージ
            else if(enemyComponent.mutekiJikan < 0.0f)
            {
                damage.SetActive(false);
                damage.SetActive(true);
                // Alpha255 sets full alpha, but DamageAnimation immediately overwrites it with its
                // own 0.7 start and fades out over 10 steps.
                enemyDamageComponent.Alpha255();
                enemyDamageComponent.DamageAnimation(10);
            }
        }
    }

}
