/*
 * Schedules one enemy's bullet patterns by turning a numeric pattern type into a series of
 * FlameShotNWay_StartCoroutine calls on the Enemy component of the same GameObject. Shot is the
 * only public entry point. It maps each type code to a pattern method and a difficulty of 1 or 2,
 * then returns whatever frame value that method gives back. Each pattern method takes a starting
 * frame and queues its volleys either all at that frame or at frames it advances step by step. It
 * returns the frame it has advanced to, which is the input frame when every volley shares one
 * start. Start has to cache the Enemy component before Shot is first called.
 */
using System;
using System.Reflection;
using UnityEngine;
/**
 * 敵弾幕0010：一面前半
 * Enemy0009から呼ばれる。
 */
public class EnemyShot0010 : MonoBehaviour,IEnemyShot {
  // 定数
  private const int HIDARI_MAWARI = 0;
  /// <summary>
  /// Compared against the kanitenHoukou argument in ShotA. A match sets kankakuSign to -1, which
  /// mirrors every angle offset there; any other value keeps the sign at 1.
  /// </summary>
  private const int MIGI_MAWARI = 1;
  /// <summary>
  /// Difficulty codes are tested by Phase0ShotA, Phase0ShotB and Phase2ShotB. Any value other than
  /// 0 or 1 takes the final else branch, so the 2 that Shot passes for 200-series types selects the
  /// hardest settings.
  /// </summary>
  private const int DIFFICULTY_0 = 0;
  private const int DIFFICULTY_1 = 1;
  private const int DIFFICULTY_2 = 2;
  /// <summary>
  /// Used as a sign multiplier, not only as a tag. Phase0ShotB multiplies both its starting twist
  /// angle and its per-volley step by it, so 1 and -1 give mirror-image spirals.
  /// </summary>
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
    // field, so a Shot call that arrives before Start has run would dereference null.
    this.enemyEnemy = this.GetComponent<Enemy>();
    this.enemySpaceship = this.GetComponent<Spaceship>();
  }
  /**
   * 球を出す。
   */
  public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki) {
    // Type codes come in groups. The 100 series passes difficulty 1 and the 200 series passes
    // difficulty 2 to the same methods. The tens digit picks the pattern family: 0 gives
    // Phase0ShotA/B, 1 gives Phase1ShotA/B and 2 gives Phase2ShotB. For x01/x02 the units digit
    // picks the twist direction. The phase argument is passed through untouched.
    if (type == 10) {        // 何もしない
      // Types 10 and 11 only log an error and then reach the final return with the frame
      // unchanged. Unlisted types throw instead.
      Debug.LogError("今、ここは使ってない！");
    } else if (type == 11) { // 使ってない
      Debug.LogError("今、ここは使ってない！");
    } else if (type == 100) {
      // Type 100 queues the aimed three-layer five-way volleys at difficulty 1. The speed gap
      // between layers is 0.2, and the frame comes back advanced by 350.
      flame =   this.Phase0ShotA        (flame, phase, shotFrom, jiki, 1);
    } else if (type == 101) {
      // Types 101 and 102 differ only in the last argument, TOKEI_HINERI (1) or HAN_TOKEI_HINERI
      // (-1). Phase0ShotB uses it to mirror its spiral, and either returns the frame advanced by
      // 21.
      flame =   this.Phase0ShotB         (flame, phase, shotFrom, jiki, 1, TOKEI_HINERI);
    } else if (type == 102) {
      flame =   this.Phase0ShotB         (flame, phase, shotFrom, jiki, 1, HAN_TOKEI_HINERI);
    
    } else if (type == 110) {
      // Types 110 and 111 each queue nine volleys at the same frame and return it unchanged. 110
      // gives nine-way colour-4 volleys with base IDs from 100; 111 gives ten-way colour-5 volleys
      // with base IDs from 200.
      flame =   this.Phase1ShotA    (flame, phase, shotFrom, jiki, 1);
    } else if (type == 111) {
      flame =   this.Phase1ShotB        (flame, phase, shotFrom, jiki, 1);
    
    } else if (type == 120) {
      // Type 120 gives Phase2ShotB difficulty 1, which yields fans of 11 and 10 directions at 13f.
      // Type 220 below yields 19 and 18 directions at 5f.
      flame =   this.Phase2ShotB        (flame, phase, shotFrom, jiki, 1);
    
    } else if (type == 200) {
      // The 200 series repeats types 100-102 and 120 with difficulty 2. It has no 210 or 211, so
      // those codes reach the throw.
      flame =   this.Phase0ShotA        (flame, phase, shotFrom, jiki, 2);
    } else if (type == 201) {
      flame =   this.Phase0ShotB         (flame, phase, shotFrom, jiki, 2, TOKEI_HINERI);
    } else if (type == 202) {
      flame =   this.Phase0ShotB         (flame, phase, shotFrom, jiki, 2, HAN_TOKEI_HINERI);
    
    } else if (type == 220) {
      flame =   this.Phase2ShotB        (flame, phase, shotFrom, jiki, 2);
    } else {
      // The message is built from the class's full name, the running method's name as
      // MethodBase.GetCurrentMethod reports it (Shot here) and the rejected type value.
      throw new Exception("[" + this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name + "] typeが不正です type=" + type);
    }
    // Returns the frame as advanced by the chosen pattern. Starting at frame 0, type 100 or 200
    // returns 350, types 101, 102, 201 and 202 return 21, and types 110, 111, 120 and 220 return
    // 0.
    return flame;
  }
  /**
   * 球１を撃つ。
   */
  int ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki, int kanitenHoukou) {
    // These three locals feed the calls below in different ways. shotWarudaSpeed and
    // shotWarudaShotFlame go into every call. shotKankakuWarudaFalse is passed as an argument only
    // in the first call; after that it serves as the 10-frame step between the phase-0 follow-ups.
    float shotWarudaSpeed = 8f;     // 暗転時の弾の速度
    int shotWarudaShotFlame = 5;    // 暗転時の弾の発射間隔
    int shotKankakuWarudaFalse = 10;// 暗転から解除までの時間
    // kankakuSign multiplies every angle offset. When kanitenHoukou equals MIGI_MAWARI, the
    // offsets -70, -20, 0, +20, +70 become +70, +20, 0, -20, -70, so the sweep crosses the
    // player's direction from the other side.
    int kankakuSign = 1;
    // Measured once, before any call. Every volley, including those scheduled at later frames, is
    // therefore offset from this same angle rather than from a fresh one.
    float shotFromToJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(shotFrom, jiki);
    if (kanitenHoukou == MIGI_MAWARI) {
      kankakuSign = -1;
    }
    // ▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼◆１面前半の弾
    if (phase == 0 | phase == 1 | phase == 2) {
      // ▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼  球２  ▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼▼
      for (int i = 0; i < 1; i++) {
        // The opening shot passes 3 directions and 15f, centred 70 degrees to one side of the
        // shotFrom-to-jiki angle. For phases 1 and 2 this is the only call made.
        this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                      // 弾を撃ち始めるフレーム
          710,                                        // 球の種類は前半２面の球
          5,                                          // 球色：赤色
          40,                                      // 基点の球のID
          new Vector3(   40,    40,    1 ),                 // 球のサイズ
          1,                                          // 球の図形の倍率 原則：１
          base.gameObject,                            // 撃つ場所（GameObject）
          null,                                       // 撃つ場所（Vector3）
          shotFromToJikiKakudo    - 70*kankakuSign,   // 撃つ方向(自機狙いの場合は無視)
          null,                                       // 弾が自機を狙う場合の自機
          null,                                       // ジャンプ先
          null,                                       // 弾の方向の回転角度
          10,                                          // 弾の反射を開始するフレーム(0:最初から)
          40,                                         // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                // 暗転時の弾の速度
          3,                                          // 弾幕の方向の数
          15f,                                        // 弾幕の方向の角度
          shotKankakuWarudaFalse,                     // 暗転時の弾の発射間隔
          shotWarudaShotFlame                         // 暗転から解除までの時間
        );
        // The 15-frame step runs for phases 0, 1 and 2. Any other phase skips the whole block, so
        // ShotA then only logs and returns the input frame.
        flame += 15;
        // Only phase 0 adds the four follow-ups. Phase 0 therefore returns the input plus 40 (15 +
        // 10 + 10 + 5), while phases 1 and 2 return the input plus 15.
        if (phase == 0) {
          // Worked example with kankakuSign 1 and the player at 90: the five calls point at 20,
          // 70, 90, 110 and 160, and they start at frames +0, +15, +25, +35 and +40.
          this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                      // 弾を撃ち始めるフレーム
            710,                                        // 球の種類は前半２面の球
            5,                                          // 球色：赤色
            40,                                      // 基点の球のID
            new Vector3(   40,    40,    1 ),                 // 球のサイズ
            1,                                          // 球の図形の倍率 原則：１
            base.gameObject,                            // 撃つ場所（GameObject）
            null,                                       // 撃つ場所（Vector3）
            shotFromToJikiKakudo    - 20*kankakuSign,   // 撃つ方向(自機狙いの場合は無視)
            null,                                       // 弾が自機を狙う場合の自機
            null,                                       // ジャンプ先
            null,                                       // 弾の方向の回転角度
            10,                                          // 弾の反射を開始するフレーム(0:最初から)
            40,                                         // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                // 暗転時の弾の速度
            1,                                          // 弾幕の方向の数
            0f,                                        // 弾幕の方向の角度
            7,                                          // 暗転時の弾の発射間隔
            shotWarudaShotFlame                         // 暗転から解除までの時間
          );
          // Steps by shotKankakuWarudaFalse (10), so the next, unoffset shot starts 10 frames
          // after the -20 shot.
          flame += shotKankakuWarudaFalse;
          this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                      // 弾を撃ち始めるフレーム
            710,                                        // 球の種類は前半２面の球
            5,                                          // 球色：赤色
            40,                                      // 基点の球のID
            new Vector3(   40,    40,    1 ),                 // 球のサイズ
            1,                                          // 球の図形の倍率 原則：１
            base.gameObject,                            // 撃つ場所（GameObject）
            null,                                       // 撃つ場所（Vector3）
            shotFromToJikiKakudo    ,                   // 撃つ方向(自機狙いの場合は無視)
            null,                                       // 弾が自機を狙う場合の自機
            null,                                       // ジャンプ先
            null,                                       // 弾の方向の回転角度
            10,                                          // 弾の反射を開始するフレーム(0:最初から)
            40,                                         // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                // 暗転時の弾の速度
            1,                                          // 弾幕の方向の数
            0f,                                        // 弾幕の方向の角度
            5,                                          // 暗転時の弾の発射間隔
            shotWarudaShotFlame                         // 暗転から解除までの時間
          );
          flame += shotKankakuWarudaFalse;
          // Across the four follow-ups, the argument before shotWarudaShotFlame drops 7, 5, 3, 2
          // while the angle offset moves from -20 through 0 to +20 and then +70.
          this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                      // 弾を撃ち始めるフレーム
            710,                                        // 球の種類は前半２面の球
            5,                                          // 球色：赤色
            40,                                      // 基点の球のID
            new Vector3(   40,    40,    1 ),                 // 球のサイズ
            1,                                          // 球の図形の倍率 原則：１
            base.gameObject,                            // 撃つ場所（GameObject）
            null,                                       // 撃つ場所（Vector3）
            shotFromToJikiKakudo    + 20*kankakuSign,              // 撃つ方向(自機狙いの場合は無視)
            null,                                       // 弾が自機を狙う場合の自機
            null,                                       // ジャンプ先
            null,                                       // 弾の方向の回転角度
            10,                                          // 弾の反射を開始するフレーム(0:最初から)
            40,                                         // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                // 暗転時の弾の速度
            1,                                          // 弾幕の方向の数
            0f,                                        // 弾幕の方向の角度
            3,                                          // 暗転時の弾の発射間隔
            shotWarudaShotFlame                         // 暗転から解除までの時間
          );
          // Only 5 frames here instead of 10. The closing three-way shot at +70 follows the +20
          // shot after half the earlier gap.
          flame += 5;
          this.enemyEnemy.FlameShotNWay_StartCoroutine(
            flame,                                      // 弾を撃ち始めるフレーム
            710,                                        // 球の種類は前半２面の球
            5,                                          // 球色：赤色
            40,                                      // 基点の球のID
            new Vector3(   40,    40,    1 ),                 // 球のサイズ
            1,                                          // 球の図形の倍率 原則：１
            base.gameObject,                            // 撃つ場所（GameObject）
            null,                                       // 撃つ場所（Vector3）
            shotFromToJikiKakudo    + 70*kankakuSign,    // 撃つ方向(自機狙いの場合は無視)
            null,                                       // 弾が自機を狙う場合の自機
            null,                                       // ジャンプ先
            null,                                       // 弾の方向の回転角度
            10,                                          // 弾の反射を開始するフレーム(0:最初から)
            40,                                         // 弾の反射を終了するフレーム(0:最後まで)
            shotWarudaSpeed,                                // 暗転時の弾の速度
            3,                                          // 弾幕の方向の数
            15f,                                        // 弾幕の方向の角度
            2,                                          // 暗転時の弾の発射間隔
            shotWarudaShotFlame                         // 暗転から解除までの時間
          );
        }
      }
    }
    // ▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲  球１終了  ▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲
    // ▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲▲◆１面前半の弾
    Debug.Log("EnemyShot0010 flame=" + flame);
    // Logs the advanced frame on every call, including a phase outside 0-2 where nothing was
    // queued.
    return flame;
  }
  /**
   * 球の出し方：8方向、惑い弾
   */
  int Phase0ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    // The volleys are aimed through jiki, with no fixed direction. Each pass queues three five-way
    // layers at one frame that differ only in base ID (42, 41, 40) and speed. The first loop runs
    // three passes 50 frames apart; after a 20-frame pause, a second loop runs six faster passes
    // 30 frames apart. MetEnemyShotNWayLoop (3) goes in the last argument slot of every call, the
    // slot other methods fill with shotWarudaShotFlame.
    int MetEnemyShotNWayLoop = 3; // 弾幕の出す回数
    float AddKakudoEnemyShotNWay;
    // The value is subtracted from the speed argument, once for the ID 41 layer and twice for ID
    // 40. At difficulty 1 (0.2) the first loop's layers move at 3, 2.8 and 2.6. At difficulty 2
    // (0.6) they move at 3, 2.4 and 1.8, so the layers separate more.
    if (difficulty == DIFFICULTY_0) {
      AddKakudoEnemyShotNWay = 0.2f;
    } else if (difficulty == DIFFICULTY_1) {
      AddKakudoEnemyShotNWay = 0.2f;
    } else {
      AddKakudoEnemyShotNWay = 0.6f;
    }
    // Never changed, so every call in this method gets a rotation argument of 0f.
    float SisyaKakudoEnemyShotNWay = 0f;
    // Each pass queues all three layers at the current frame and then moves on 50 frames. Three
    // passes start at +0, +50 and +100 and leave the frame at +150.
    for (int i = 0; i < 3; i++) {
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          42,                                           // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          3f, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                            // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          41,                                           // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                         // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          3f - AddKakudoEnemyShotNWay, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                            // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          40,                                              // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          3f - AddKakudoEnemyShotNWay*2f, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                                 // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      flame += 50;
    }
    // A 20-frame pause, so the first volley of the faster loop starts at +170 from the input
    // frame.
    flame += 20;
    // Six passes at base speed 4 start at +170, +200, … +320. Layer speeds are 4, 3.8, 3.6 at
    // difficulty 1, or 4, 3.4, 2.8 at difficulty 2.
    for (int i = 0; i < 6; i++) {
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          42,                                           // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          4f, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                            // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          41,                                           // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                         // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          4f - AddKakudoEnemyShotNWay, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                            // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          40,                                              // 基点の球のID
          new Vector3(    30,   30,   1),                       // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoEnemyShotNWay,                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          4f - AddKakudoEnemyShotNWay*2f, // 暗転時の弾の速度
          5,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1 ,                                            // 暗転時の弾の発射間隔
          MetEnemyShotNWayLoop                                               // 暗転から解除までの時間
      );
      flame += 30;
    }
    // Returns the input plus 350 (150 from the first loop, the 20-frame pause and 180 from the
    // second). The last volley starts 30 frames before this value.
    return flame;
  }
  /**
   * 球の出し方：周回弾、自機狙い弾
   */
  int Phase0ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty, int hineriHoukou) {
    // Queues ten volleys. Each volley is a three-way centre shot plus two three-way side shots 70
    // degrees either side, and the whole group turns a little further with each volley to form a
    // spiral.
    float shotWarudaSpeed = 4f; // 暗転時の弾の速度
    int shotWarudaShotFlame = 3;// 暗転時の弾の発射間隔
    // The initial twist is -7.5 times the direction sign: -7.5 for TOKEI_HINERI (1) and +7.5 for
    // HAN_TOKEI_HINERI (-1).
    float SisyaKakudoCirculation = -7.5f*hineriHoukou;
    float addKakudoCirculation; // 円形発射の１つ１つ追加する角度
    // The step is also multiplied by hineriHoukou where it is applied, so it always grows the
    // twist in the sign it started with. Difficulty 1 adds 1.1 in size per volley; difficulty 2
    // adds 3.5.
    if (difficulty == DIFFICULTY_0) {
      addKakudoCirculation =  -1.1f;
    } else if (difficulty == DIFFICULTY_1) {
      addKakudoCirculation = -1.1f;
    } else {
      addKakudoCirculation =  -3.5f;
    }
    
    // Measured once. Each volley adds its twist to this fixed angle rather than re-measuring the
    // angle to jiki.
    float shotFromToJikiKakudo = Manager.GetInstance().GetGameobjectToGameobjectKakudo(shotFrom, jiki);
    // Worked example, clockwise at difficulty 1: the twist runs -7.5, -8.6, -9.7, … -17.4 over the
    // ten volleys. At difficulty 2 it runs from -7.5 to -39. Counter-clockwise gives the same
    // values with a positive sign.
    for (int i = 0; i < 10; i++) {
      // The centre shot's base ID 100 + i differs per volley (100-109) and it uses 18f between
      // directions. Both side shots reuse base ID 40 and use 15f.
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          100 + i,                                              // 基点の球のID
          new Vector3(    30,   30,   1),                  // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          shotFromToJikiKakudo  + SisyaKakudoCirculation,  // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoCirculation,                          // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          3,                                               // 弾幕の方向の数
          18f,                                             // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
      );
      // The same twist is added before the -70 offset, so both side shots turn with the centre.
      // The twist also goes in as the rotation argument of all three calls.
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
         40,                                              // 基点の球のID
          new Vector3(    30,   30,   1),                  // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          shotFromToJikiKakudo  + SisyaKakudoCirculation    - 70,   // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoCirculation,                          // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          3,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
      );
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
          flame,                                           // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          40,                                              // 基点の球のID
          new Vector3(    30,   30,   1),                  // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          shotFromToJikiKakudo  + SisyaKakudoCirculation    + 70,   // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          SisyaKakudoCirculation,                                 // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          40,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          3,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
      );
      // Applied after the three calls, so the first volley uses the initial twist of ±7.5.
      SisyaKakudoCirculation += addKakudoCirculation * hineriHoukou;
      // The first gap is 3 frames and the rest are 2. The ten volleys start at +0, +3, +5, … +19,
      // and the method returns the input plus 21.
      if (i == 0) {
        flame += 3;
      } else {
        flame += 2;
      }
    }
    return flame;
  }
  /// <summary>
  /// Queues nine aimed nine-way colour-4 volleys, all at the input frame, with base IDs 100-108.
  /// Size and speed grow with i.
  /// </summary>
  int Phase1ShotA(int flame, int phase, GameObject shotFrom, GameObject jiki, int kanitenHoukou) {
    float shotWarudaSpeed = 0.4f; // 暗転時の弾の速度
    int shotWarudaShotFlame = 10;// 暗転時の弾の発射間隔
    // With i from 0 to 8, sizes run 15 to 39 in steps of 3 and speeds run 0.4 to 1.6 in steps of
    // 0.15. The reflection arguments are 10 and 20.
    for (int i = 0; i < 9; i++) {
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
      flame,                                          // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          4,                                               // 球色：緑色
          100 + i,                                              // 基点の球のID
          new Vector3(    15+i*3,   15+i*3,   1),                  // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          null,                          // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          20,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          9,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
      );
      // The speed rises after each call while flame never changes here, so all nine calls share
      // the same start frame.
      shotWarudaSpeed += 0.15f;
    }
    // Returns the input frame unchanged; the caller's timeline does not move.
    return flame;
  }
  /// <summary>
  /// Same schedule as Phase1ShotA, but with colour 5, base IDs 200-208 and 10 directions instead of
  /// 9. Sizes and speeds are again 15-39 and 0.4-1.6.
  /// </summary>
  int Phase1ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki, int kanitenHoukou) {
    float shotWarudaSpeed = 0.4f; // 暗転時の弾の速度
    int shotWarudaShotFlame = 10;// 暗転時の弾の発射間隔
    for (int i = 0; i < 9; i++) {
      this.enemyEnemy.FlameShotNWay_StartCoroutine(
      flame,                                          // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          5,                                               // 球色：赤色
          200 + i,                                              // 基点の球のID
          new Vector3(    15+i*3,   15+i*3,   1),                  // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          null,                          // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          20,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          10,                                               // 弾幕の方向の数
          15f,                                             // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
      );
      shotWarudaSpeed += 0.15f;
    }
    // Returns the input frame unchanged, as all nine calls were queued at it.
    return flame;
  }
	/**
   * 球の出し方:N方向弾
   */
  int Phase2ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki, int difficulty) {
    // Queues two aimed fans at the same frame. The first is small and slower; the second is larger
    // and faster, with one direction fewer.
    float shotWarudaSpeed;      // 暗転時の弾の速度
    int shotWarudaShotFlame = 10;// 暗転時の弾の発射間隔
    int loop;
    float kakudo;
    
    // Difficulty sets the direction count and spacing. 0 gives 13 at 10f, 1 gives 11 at 13f, and
    // anything else (the 2 from Shot) gives 19 at 5f.
    if (difficulty == DIFFICULTY_0) {
      loop = 13;
      kakudo = 10f;
    } else if (difficulty == DIFFICULTY_1) {
      loop = 11;
      kakudo = 13f;
    } else {
      loop = 19;
      kakudo = 5f;
    }
    shotWarudaSpeed = 2f;
    // First fan: colour 5, size 10, speed 2, with loop directions. Both reflection-frame arguments
    // are 10 in this call and the next.
    this.enemyEnemy.FlameShotNWay_StartCoroutine(
      flame,                                          // 弾を撃ち始めるフレーム
          710,                                             // 球の種類は前半２面の球
          5,                                               // 球色：赤色
          40,                                              // 基点の球のID
          new Vector3(    10,   10,    1 ),                // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          null,                                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          10,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          loop,                                            // 弾幕の方向の数
          kakudo,                                            // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
    );
    // Second fan: colour 1, size 20, speed 3, with loop - 1 directions, for example 10 at
    // difficulty 1 or 18 at difficulty 2.
    shotWarudaSpeed = 3f;
    this.enemyEnemy.FlameShotNWay_StartCoroutine(
      flame,                                          // 弾を撃ち始めるフレーム
      710,                                             // 球の種類は前半２面の球
          1,                                               // 球色
          40,                                              // 基点の球のID
          new Vector3(    20,   20,    1 ),                // 球のサイズ
          1,                                               // 球の図形の倍率 原則：１
          base.gameObject,                                 // 撃つ場所（GameObject）
          null,                                            // 撃つ場所（Vector3）
          null,                                            // 撃つ方向(自機狙いの場合は無視)
          jiki,                                            // 弾が自機を狙う場合の自機
          null,                                            // ジャンプ先
          null,                                            // 弾の方向の回転角度
          10,                                               // 弾の反射を開始するフレーム(0:最初から)
          10,                                              // 弾の反射を終了するフレーム(0:最後まで)
          shotWarudaSpeed,                                 // 暗転時の弾の速度
          loop-1,                                          // 弾幕の方向の数
          kakudo,                                            // 弾幕の方向の角度
          1,                                               // 暗転時の弾の発射間隔
          shotWarudaShotFlame                                               // 暗転から解除までの時間
    );
    // Both fans share the input frame, which is returned unchanged.
    return flame;
  }
}
