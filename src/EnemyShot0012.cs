/*
 * Schedules a boss's bullet volleys. Shot maps a type code to one of four pattern methods, and
 * each calls FlameShotNWay_StartCoroutine on the cached Enemy component. Each pattern method
 * branches on phase. Phases 0 and 1 queue shots whose size and speed grow with the loop index, and
 * phase 2 queues four shots from one offset drawn at random per call; any other phase queues
 * nothing. No method advances the frame, so Shot returns the value it was given or throws, and
 * Start must cache the Enemy component before the first Shot.
 */
using System;
using System.Reflection;
using UnityEngine;
/**
 * 敵弾幕0012 ：ボス1用
 * Enemy0003から呼ばれる。
 */
public class EnemyShot0012 : MonoBehaviour,IEnemyShot {
  // 定数
  private const int HIDARI_MAWARI = 0;
  private const int MIGI_MAWARI = 1;
  private const int DIFFICULTY_0 = 0;
  private const int DIFFICULTY_1 = 1;
  private const int DIFFICULTY_2 = 2;
  private const int TOKEI_HINERI = 1;        // 時計回り
  private const int HAN_TOKEI_HINERI = -1;   // 反時計回り
  // Manager
  private Enemy enemyEnemy;         // 自分自身
  private Spaceship enemySpaceship; // 自分自身
    /**
     * Start.
     */
  void Start() {
    // Cached once here. Every pattern method calls FlameShotNWay_StartCoroutine through this
    // field, so Shot must not run before Start.
    this.enemyEnemy = this.GetComponent<Enemy>();
    this.enemySpaceship = this.GetComponent<Spaceship>();
  }
  /**
   * 球を出す。
   */
  public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki) {
    // Types 100 and 110 select ShotA and ShotB. Types 200 and 210 select ShotA_1 and ShotB_1,
    // which use size steps of 7 instead of 3. Every branch passes 1 as difficulty, and every
    // pattern method returns the frame it received.
    if (type == 100) {
      flame =   this.ShotA        (flame, phase, shotFrom, jiki, 1);
    } else if (type == 110) {
      flame =   this.ShotB        (flame, phase, shotFrom, jiki, 1);
    } else if (type == 200) {
      flame =   this.ShotA_1      (flame, phase, shotFrom, jiki, 1);
    } else if (type == 210) {
      flame =   this.ShotB_1      (flame, phase, shotFrom, jiki, 1);
    } else {
      // Any other type throws with the class's full name, the running method's name (Shot) and the
      // rejected value.
      throw new Exception("[" + this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
    }
    return flame;
  }
  /**
   * 惑い弾 : ばらばら弾
   */
  int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    float shotWarudaSpeed;// 暗転時の弾の速度
    // Phases 0 and 1 queue four colour-1 shots at direction 180 with base IDs 100-103, all at the
    // same frame. Sizes are 15, 18, 21, 24 and speeds are 1.5, 1.7, 1.9, 2.1. The reflection
    // arguments 0 and 5 are used by every call in this method.
    if (phase == 0 || phase == 1) {
      shotWarudaSpeed = 1.5f;
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*3,   15+i*3,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            null,                                            // 撃つ場所（Vector3）
            180,            // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        // Raised after each call. The next ShotA call starts again from 1.5 because the speed is a
        // local.
        shotWarudaSpeed += 0.2f;
      }
    } else if (phase == 2) { // ばらばら弾
      shotWarudaSpeed = 1.5f;
      // Drawn once before the loop, so all four shots of one call share the offset, with x in -0.6
      // to 0.6 and y in 0 to 0.4. A fresh offset is drawn on every ShotA call in phase 2.
      Vector2 difference = new Vector2(UnityEngine.Random.Range(-0.6f, 0.6f), UnityEngine.Random.Range(0f, 0.4f));
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*3,   15+i*3,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference,            // 撃つ場所（Vector3）
            180,                                               // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.2f;
      }
    }
    // Returns the input frame unchanged; only phases 0, 1 and 2 queue anything.
    return flame;
  }
  /**
   * 時計回り一緒弾
   */
  int ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    float shotWarudaSpeed;// 暗転時の弾の速度
    // Phases 0 and 1 queue four colour-5 shots with no fixed direction, only jiki. They use
    // reflection arguments 10 and 20 and speeds 1.5, 1.7, 1.9, 2.1.
    if (phase == 0 || phase == 1) {
      shotWarudaSpeed = 1.5f;
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            5,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*3,   15+i*3,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            null,                                            // 撃つ場所（Vector3）
            null,                           // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            10,                                               // 弾の反射を開始するフレーム(0:最初から)
            20,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.2f;
      }
    }
    // A separate if rather than else-if. Since phase can't match both tests, at most one block
    // runs.
    if (phase == 2) {
      // Phase 2 starts faster, at 2.5, giving speeds 2.5, 2.7, 2.9 and 3.1.
      shotWarudaSpeed = 2.5f;
      // The offset and the rotation are each drawn once per call and shared by its four shots: x
      // and y each fall in -0.7 to 0.7, and the rotation in -10 to 10.
      Vector2 difference = new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), UnityEngine.Random.Range(-0.7f, 0.7f));
      float jiguzareo = UnityEngine.Random.Range(-10f, 10f);
      // ばらばら弾
      for (int i = 0; i < 4; i++) {
        // The reflection arguments here are 30 and 20, against 10 and 20 in phases 0 and 1.
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            5,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*3,   15+i*3,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference,            // 撃つ場所（Vector3）
            null,          // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            jiguzareo,                          // 弾の方向の回転角度
            30,                                               // 弾の反射を開始するフレーム(0:最初から)
            20,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.2f;
      }
    }
    // Returns the input frame unchanged.
    return flame;
  }
  int ShotA_1(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    float shotWarudaSpeed;// 暗転時の弾の速度
    // Declared at method scope for the phase 0/1 block. The phase 2 block names its own offset
    // difference_ because C# forbids redeclaring difference in a nested scope.
    Vector2 difference = new Vector2(0, 0);
    // Each pass queues three colour-1 shots at direction 180: one with no offset, one at x -0.4
    // and one at x 0.4. Four passes give twelve shots from three starting positions. Sizes step by
    // 7 (15, 22, 29, 36), and speeds run 2.5, 2.7, 2.9, 3.1.
    if (phase == 0 || phase == 1) {
      shotWarudaSpeed = 2.5f;
      // ばらばら弾
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            null,                                            // 撃つ場所（Vector3）
            180,                          // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        // Set before each use, and y stays 0. The first call of every pass gets null, so the x
        // left over from the previous pass never reaches it.
        difference.x = -0.4f;
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference,            // 撃つ場所（Vector3）
            180,                                               // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        // After this, difference keeps x 0.4 until the next pass resets it to -0.4 before use.
        difference.x = 0.4f;
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference,            // 撃つ場所（Vector3）
            180,                                               // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        // One speed step covers all three shots of a pass, so shots of the same pass share a
        // speed.
        shotWarudaSpeed += 0.2f;
      }
    } else if (phase == 2) {
      // Phase 2 goes back to one shot per pass, slower at 1.5 to 2.1. They start from a random
      // offset with x in -1 to 1 and y in 0 to 0.4, drawn once per call.
      shotWarudaSpeed = 1.5f;
      // ばらばら弾
      Vector2 difference_ = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0f, 0.4f));
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            1,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference_,            // 撃つ場所（Vector3）
            180,            // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            0,                                               // 弾の反射を開始するフレーム(0:最初から)
            5,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.2f;
      }
    }
    // Returns the input frame unchanged.
    return flame;
  }

  int ShotB_1(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    float shotWarudaSpeed;// 暗転時の弾の速度
    if (phase == 0 || phase == 1) {
      // Phases 0 and 1 queue four aimed colour-5 shots. Speeds are 1.0, 1.25, 1.5, 1.75 and sizes
      // 15, 22, 29, 36, with reflection arguments 10 and 20.
      shotWarudaSpeed = 1.0f;
      for (int i = 0; i < 4; i++) {
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            5,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            null,                                            // 撃つ場所（Vector3）
            null,                           // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            null,                          // 弾の方向の回転角度
            10,                                               // 弾の反射を開始するフレーム(0:最初から)
            20,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.25f;
      }
    }
    if (phase == 2) {
      // Phase 2 speeds are 1.3, 1.45, 1.6 and 1.75. The offset has x in -1.8 to 1.8 and y in -0.7
      // to 0.7, and the rotation falls in -10 to 10. Both are drawn once per call and shared by
      // all four shots.
      shotWarudaSpeed = 1.3f;
      Vector2 difference = new Vector2(UnityEngine.Random.Range(-1.8f, 1.8f), UnityEngine.Random.Range(-0.7f, 0.7f));
      float jiguzareo = UnityEngine.Random.Range(-10f, 10f);
      // ばらばら弾
      for (int i = 0; i < 4; i++) {
        // The reflection arguments are 30 and 20, as in ShotB's phase 2. The sizes step by 7
        // rather than ShotB's 3.
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                           // 弾を撃ち始めるフレーム
            710,                                             // 球の種類は前半２面の球
            5,                                               // 球色：緑色
            100 + i,                                         // 基点の球のID
            new Vector3(    15+i*7,   15+i*7,   1),          // 球のサイズ
            1,                                               // 球の図形の倍率 原則：１
            base.gameObject,                                 // 撃つ場所（GameObject）
            difference,            // 撃つ場所（Vector3）
            null,          // 撃つ方向(自機狙いの場合は無視)
            jiki,                                            // 弾が自機を狙う場合の自機
            null,                                            // ジャンプ先
            jiguzareo,                          // 弾の方向の回転角度
            30,                                               // 弾の反射を開始するフレーム(0:最初から)
            20,                                              // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                 // 暗転時の弾の速度
            1,                                               // 弾幕の方向の数
            15f,                                             // 弾幕の方向の角度
            1,                                               // 暗転時の弾の発射間隔
            10                                                // 暗転から解除までの時間
        );
        shotWarudaSpeed += 0.15f;
      }
    }
    // Returns the input frame unchanged, as every ShotA-ShotB_1 method does.
    return flame;
  }
}
