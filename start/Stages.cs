// The player prefab and the stage prefabs of GameManager.game[0..16]: what the Unity editor's
// prefabs hold, made in code. Sizes are in world units (the play field is about x -3..3, y -4..4).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Start
{
    public static partial class Scene
    {
        static class Stages
        {
            /// <summary>Per slot: the stage's Game* class and its boss's IEnemyShot class.</summary>
            static readonly (Type game, Type shot)[] Slots =
            {
                (typeof(Game0_01), typeof(EnemyShot0_01)),
                (typeof(Game001_1), typeof(Enemy001_1Shot)),
                (typeof(Game001_2), typeof(Enemy001_2Shot)),
                (typeof(Game002_1), typeof(Enemy002_1Shot)),
                (typeof(Game002_2), typeof(Enemy002_2Shot)),
                (typeof(Game003_1), typeof(Enemy003_1_2_3Shot)),
                (typeof(Game003_2), typeof(Enemy003_1_2_3Shot)),
                (typeof(Game003_3), typeof(Enemy003_1_2_3Shot)),
                (typeof(Game0008), typeof(EnemyShot0008)),
                (typeof(Game0009), typeof(EnemyShot0009)),
                (typeof(Game0010), typeof(EnemyShot0010)),
                (typeof(Game0011), typeof(EnemyShot0010)),
                (typeof(Game0012), typeof(EnemyShot0012)),
                (typeof(Game0013), typeof(EnemyShot0013)),
                (typeof(Game0012_1), typeof(EnemyShot0012)),
                (typeof(Game0013_1), typeof(EnemyShot0013)),
                (typeof(Game0_02), typeof(EnemyShot0_02)),
            };

            /// <summary>The shot points that Game001_2 finds by name on its boss (local positions).</summary>
            static readonly (string name, float x, float y)[] ShotPoints =
                { ("shotPoint01", -0.5f, -0.3f), ("shotPoint02", 0.5f, -0.3f), ("shotPoint11", -0.8f, 0f), ("shotPoint12", 0.8f, 0f) };

            public static void Build(GameManager gm)
            {
                Engine.BuildingPrefab = true;
                GameObject explosion = Explosion();
                var enemyBullets = new Dictionary<string, GameObject>();
                foreach (FieldInfo f in BulletFields()) enemyBullets[f.Name] = Bullet(f.Name, false);
                gm.playerPrefab = Player(explosion);
                var games = new GameObject[Slots.Length];
                for (int i = 0; i < Slots.Length; i++) games[i] = Stage(Slots[i].game, Slots[i].shot, Slots[i].game == typeof(Game001_2), explosion, enemyBullets);
                Set(gm, "game", games);
                Engine.BuildingPrefab = false;
            }

            static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, string layer = null)
            {
                var go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent, false);
                go.transform.localPosition = new Vector3(x, y, 0);
                if (tag != null) go.tag = tag;
                if (layer != null) go.layer = LayerMask.NameToLayer(layer);
                return go;
            }

            /// <summary>Spaceship's bullet prefab fields (bulletSyurui/bulletIro pick one of them).</summary>
            static IEnumerable<FieldInfo> BulletFields()
            {
                foreach (FieldInfo f in typeof(Spaceship).GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("bullet")) yield return f;
            }

            /// <summary>A bullet prefab. The player's: Bullet2 + Rigidbody2D on the root, the collider on a
            /// child on "Bullet(Player)". An enemy's: all on one object on "Bullet(Enemy)".</summary>
            static GameObject Bullet(string name, bool player)
            {
                GameObject root = Go(name, tag: player ? "PlayerBullet" : "EnemyBullet", layer: player ? null : "Bullet(Enemy)");
                root.AddComponent<Bullet2>();
                root.AddComponent<Rigidbody2D>().gravityScale = 0;
                root.AddComponent<SpriteRenderer>();
                if (player)
                    Go(name + "Collider", root.transform, layer: "Bullet(Player)").AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
                else
                    root.AddComponent<CircleCollider2D>().radius = 0.15f;
                return root;
            }

            /// <summary>One explosion: drifts along its up axis and removes itself when its animation ends.</summary>
            static GameObject Explosion()
            {
                GameObject go = Go("Explosion", tag: "Explosion");
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Rigidbody2D>().gravityScale = 0;
                go.AddComponent<Explosion>();
                Animator a = go.AddComponent<Animator>();
                a.eventName = "OnAnimationFinish";
                a.eventFrames = 30;
                return go;
            }

            static GameObject Player(GameObject explosion)
            {
                // Enemy finds the player's clone by this name.
                GameObject p = Go("20180719_player01_01a", null, 0f, -2.5f, "Player", "Player");
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Rigidbody2D>().gravityScale = 0;
                p.AddComponent<CircleCollider2D>().radius = 0.05f;
                Spaceship s = p.AddComponent<Spaceship>();
                s.explosionEnd = s.explosionHalf = explosion;
                s.bulletSmall = Bullet("PlayerBulletSmall", true);
                s.bulletNormal = Bullet("PlayerBulletNormal", true);
                s.bulletBig = Bullet("PlayerBulletBig", true);
                Player pl = p.AddComponent<Player>();
                GameObject plus = Go("TimePlusEffect");
                plus.AddComponent<SpriteRenderer>();
                plus.AddComponent<TimePlus10>();
                Set(pl, "TimePlusEffect", plus);
                return p;
            }

            /// <summary>A stage: root tagged Game with its Game* class; its enemy field names the boss child.</summary>
            static GameObject Stage(Type game, Type shot, bool shotPoints, GameObject explosion, Dictionary<string, GameObject> bullets)
            {
                GameObject root = Go(game.Name, tag: "Game");
                Component g = root.AddComponent(game);
                Go("Wave", root.transform, tag: "Wave").AddComponent<Wave>();
                GameObject boss = Boss(root.transform, shot, explosion, bullets);
                if (shotPoints) foreach (var (name, x, y) in ShotPoints) Go(name, boss.transform, x, y);
                Set(g, "enemy", boss);
                return root;
            }

            /// <summary>The boss: starts above the field; the stage script moves it in.</summary>
            static GameObject Boss(Transform parent, Type shot, GameObject explosion, Dictionary<string, GameObject> bullets)
            {
                GameObject boss = Go("Enemy", parent, 0f, 4.5f, "Enemy");
                boss.AddComponent<Rigidbody2D>().gravityScale = 0;
                Spaceship s = boss.AddComponent<Spaceship>();
                s.explosionEnd = s.explosionHalf = explosion;
                foreach (FieldInfo f in BulletFields()) f.SetValue(s, bullets[f.Name]);
                Enemy e = boss.AddComponent<Enemy>();
                boss.AddComponent<EnemyRotation>();
                boss.AddComponent(shot);

                GameObject Sprite(string name) { GameObject go = Go(name, boss.transform); go.AddComponent<SpriteRenderer>(); return go; }
                GameObject body = Sprite("Hontai");
                GameObject damage = Sprite("Damage");
                damage.AddComponent<EnemyDamage>();
                GameObject blink = Sprite("Blink");
                blink.AddComponent<EnemyBlink>();
                // Hits count on the body and on the current collision part (normal, then broken).
                Collision(body, typeof(EnemyHontai), boss, damage, 1.0f, 0.6f);
                GameObject normal = Collision(Go("NormalCollision", boss.transform), typeof(EnemyBody), boss, damage, 1.6f, 0.7f);
                GameObject broken = Collision(Go("BreakCollision", boss.transform), typeof(EnemyBody), boss, damage, 1.4f, 0.6f);
                broken.SetActive(false);

                Set(e, "body", body);
                Set(e, "damage", damage);
                Set(e, "blink", blink);
                Set(e, "normalCollijon", normal);
                Set(e, "breakCollijon", broken);
                Set(e, "breakDamage", new Sprite { name = "breakDamage" });
                Set(e, "breakBlink", new Sprite { name = "breakBlink" });
                e.enemyChildren = new GameObject[0];
                e.enemyChildrenRigitBody2D = new Rigidbody2D[0];
                e.enemyChildrenDamage = new GameObject[0];
                e.explosionOne = e.explosionEnd = explosion;
                return boss;
            }

            /// <summary>A hit part on layer Enemy: EnemyBody or EnemyHontai with a box collider of that half size.</summary>
            static GameObject Collision(GameObject go, Type script, GameObject boss, GameObject damage, float halfX, float halfY)
            {
                go.layer = LayerMask.NameToLayer("Enemy");
                go.AddComponent<BoxCollider2D>().size = new Vector2(2 * halfX, 2 * halfY);
                Component c = go.AddComponent(script);
                Set(c, "enemy", boss);
                Set(c, "damage", damage);
                return go;
            }
        }
    }
}
