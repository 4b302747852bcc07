/*
 * Runs a three-phase boss encounter as a Unity component. Start sets the enemy's HP, waits for
 * GameStart, plays a scripted entrance and then runs three inline attack loops, with an
 * AddAttackPhase interlude after each of the first two. Update raises the shared phase field from
 * the HP ratio, and each loop breaks out of every frame wait once phase passes its own number. In
 * each cycle the enemy fires through IEnemyShot.Shot, spins right, eases to a stop, spins left and
 * eases again on a fixed frame schedule; the later loops also move to a random point. ShotB builds
 * fan-shaped volleys through Enemy.FlameShotNWay_StartCoroutine and returns the frame count
 * reached after scheduling them.
 */
using System.Collections;
using UnityEngine;
public class Game002_1 : MonoBehaviour, IGame {
  [SerializeField]
  public GameObject enemy;
  private string gamenName = "[ウェーブ管理]";
  private bool gameStart;
  // マネージャ
  private GameObject manager;
  private Manager ma;
  // UI
  private GameObject UI;
  private UI UIComponent;
  private int menuSelected;
  // スコア
  private GameObject Score;
  private Score ScoreScore;
  // 敵
  private Enemy enemyEnemy;
  private Spaceship enemySpaceShip;
  // 敵Hp
  private int initialEnemyHp = 25000;
  // 自機
  private GameObject jiki;
  private Vector2 moveToPosition;
  private IEnemyShot shot;
  // フェーズ移行条件
  private float[] NextPhaseRatio = { 0.7f, 0.4f, 0.0f, -999f};
  // 開幕利得フェーズ変化
  private int[] nextKaimakuPhaseFlame = { 100, 200, 60 };
  // フェーズ
  private int phase;
  private int kaimakuPhase;
  private int kaimakuPhaseFlameCounter;
  /// <summary>
  /// Holds the whole encounter: setup, the GameStart wait, the entrance and three attack loops
  /// written inline.
  /// </summary>
  private IEnumerator Start() {
    this.manager = GameObject.Find("Manager");
    this.ma = manager.GetComponent<Manager>();
    // UI
    this.UI = GameObject.Find("UI");
    this.UIComponent = UI.GetComponent<UI>();
    // menuSelected comes from a second GetComponent lookup on the same UI object.
    this.menuSelected = this.UI.GetComponent<UI>().menuSelected;
    // スコア
    this.Score = GameObject.Find("Score");
    this.ScoreScore = Score.GetComponent<Score>();

    this.jiki = GameManager.GetInstance().player;
    // 敵
    this.enemyEnemy = enemy.GetComponent<Enemy>();
    this.enemySpaceShip = enemy.GetComponent<Spaceship>();

    // Hp
    enemyEnemy.hp = this.initialEnemyHp;
    // Set before Start's first yield, so Update starts from a ratio of 25000 out of 25000 and
    // phase 0.
    enemyEnemy.maxHp = this.initialEnemyHp;

    // GameStart()が呼ばれるまで待機
    while (!this.gameStart) {
      yield return new WaitForEndOfFrame();
    }

    // This box is widened to ±999 for the entrance below and restored when the entrance ends.
    enemyEnemy.SetMoveLimit(-3.0f, 3.0f, -3.0f, 3.0f);

    int shotFlame = 0;
    // 点滅
    enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);
    
    // 開幕処理
    this.ma.OutputLog2(1, this.gamenName + "開幕処理開始");
    // Reassigned at the top of each loop to 100, 70 or 50 frames for the last hold of a cycle.
    int wait = 0;
    // Invincible through all three entrance waits.
    enemyEnemy.mutekiJikan = 999.0f;
    // 移動制限を解除
    enemyEnemy.SetMoveLimit(-999.0f, 999.0f, -999.0f, 999.0f);
    // First entrance wait of 100 frames, ended early only once phase passes 1.
    for (int i = 0; i < this.nextKaimakuPhaseFlame[0]; i++) {
      if (phase > 1) {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    int flame = 0;
    int flameMoveTo = this.nextKaimakuPhaseFlame[1];
    Vector3 MoveTo = new Vector3(0.0f, 1.7f, 0f);
    // The 200-frame move matches the wait loop below, so that wait normally ends as the move does.
    enemyEnemy.MoveFlame(flame, MoveTo, 1.0f, 1.0f, flameMoveTo);
    // n秒かけてEnemy1のいい位置に移動して停止
    for (int i = 0; i < this.nextKaimakuPhaseFlame[1]; i++) {
      // This wait and the 60-frame hold after MoveStop break only at phase 3, when HP reaches
      // zero.
      if (phase > 2) {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    enemyEnemy.MoveStop();
    for (int i = 0; i < this.nextKaimakuPhaseFlame[2]; i++) {
      if (phase > 2) {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    // スコアタイマースタート
    this.ScoreScore.StartTimer();
    // 無敵を解除
    enemyEnemy.mutekiJikan = 0.0f;
    // 移動制限処理
    enemyEnemy.SetMoveLimit(-3.0f, 3.0f, -3.0f, 3.0f);
    shotFlame = 0;
    this.ma.OutputLog2(1, this.gamenName + this.name + "開始");

    // Fetched only after the entrance, so the first Shot call is in the phase 0 loop.
    this.shot = enemy.GetComponent<IEnemyShot>();
    
    // Never reassigned, so every Shot call passes 0 as the pattern and the current phase as the
    // third argument.
    int shotA = 0;
    // Length of each eased rotation stop; the waits around a stop add or subtract it, so phase 0
    // totals 270 + 50 + 270 + wait = 690 frames per cycle.
    int smoothStopFlame = 20;
    // Phase 0 loop: each wait breaks once phase exceeds 0 and the check after it leaves the
    // do-while, so a threshold crossing cuts the cycle short rather than letting it finish.
    do {
      shotFlame = 0;
      wait = 100;
      // The returned frame count is stored in shotFlame, but phase 0 never uses it, and the
      // cycle length comes only from the fixed waits.
      shotFlame = this.shot.Shot(shotFlame, shotA, this.phase, this.enemy, this.jiki);
      
      // 回転
      enemyEnemy.StartRightRotation(1060);
      // wait-n秒かけて移動して停止
      for (int i = 0; i < 270-smoothStopFlame; i++) {
        if (phase > 0) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 0) {
        break;
      }
      // The 70-frame wait after this covers the 20 stop frames plus a 50-frame pause.
      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      for (int i = 0; i < 50+smoothStopFlame; i++) {
        if (phase > 0) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 0) {
        break;
      }

      // The left spin mirrors the right one; the cycle's last hold is wait + 20 = 120 frames.
      enemyEnemy.StartLeftRotation(1060);
      for (int i = 0; i < 270-smoothStopFlame; i++) {
        if (phase > 0) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 0) {
        break;
      }
      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      // If phase passes 0 during this last hold, the break lands on the loop condition, which is
      // then false.
      for (int i = 0; i < wait+smoothStopFlame; i++) {
        if (phase > 0) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
    } while (this.phase <= 0);

    //隠れ復活処理
    yield return StartCoroutine(this.AddAttackPhase(240));

    // Phase 1 loop at spin speed 1420: 340 + 70 + 340 + 90 = 840 frames per cycle, breaking once
    // phase exceeds 1. As a do-while it fires one Shot and starts a move even if phase passed 1
    // during the interlude, then exits at the first check.
    do {
      shotFlame = 0;
      wait = 70;
      // The third argument is the live phase, normally 1 here.
      shotFlame = this.shot.Shot(shotFlame, shotA, this.phase, this.enemy, this.jiki);
      
      // 回転
      enemyEnemy.StartRightRotation(1420);
      // wait-n秒かけて移動して停止
      Vector2 pos1;
      // The bounds are rebuilt every cycle and passed with the current position to
      // ma.RanadomHankei; y tops out at 1.8.
      float hankei = 1.5f;
      float minX = -2.0f;
      float maxX = 2.0f;
      float minY = 1.5f;
      float maxY = 1.8f;
      pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, hankei, minX, maxX, minY, maxY);
      // The move starts at shotFlame/3 and lasts shotFlame frames. Example: shotFlame 90 gives a
      // start at frame 30. The division is integer before FloorToInt.
      enemyEnemy.MoveFlame(Mathf.FloorToInt(shotFlame/3), pos1, 1.0f, 1.0f, shotFlame);
      // These waits are fixed, so the cycle length does not depend on shotFlame even though the
      // move lasts shotFlame frames.
      for (int i = 0; i < 360-smoothStopFlame; i++) {
        if (phase > 1) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 1) {
        break;
      }

      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      for (int i = 0; i < 50+smoothStopFlame; i++) {
        if (phase > 1) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 1) {
        break;
      }

      enemyEnemy.StartLeftRotation(1420);
      for (int i = 0; i < 360-smoothStopFlame; i++) {
        if (phase > 1) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 1) {
        break;
      }
      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      for (int i = 0; i < wait+smoothStopFlame; i++) {
        if (phase > 1) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }

    } while (this.phase <= 1);

    // Swapped once phase passes 1, before the second interlude.
    enemyEnemy.ChangeBreakSpriteAndCollisopn();

    // Second interlude, with the same 240-frame hold, before the phase 2 attacks.
    yield return StartCoroutine(this.AddAttackPhase(240));

    // Phase 2 loop at spin speed 500: 110 + 20 + 110 + 70 = 310 frames per cycle. It runs until
    // phase becomes 3 at zero HP, after which Start returns.
    do {
      shotFlame = 0;
      wait = 50;
      shotFlame = this.shot.Shot(shotFlame, shotA, this.phase, this.enemy, this.jiki);
      
      // 回転
      enemyEnemy.StartRightRotation(500);
      // wait-n秒かけて移動して停止
      Vector2 pos1;
      float hankei = 1.5f;
      float minX = -2.0f;
      float maxX = 2.0f;
      float minY = 1.5f;
      float maxY = 1.8f;
      pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, hankei, minX, maxX, minY, maxY);
      // Here the move starts at shotFlame/4. Example: shotFlame 120 gives a start at frame 30.
      enemyEnemy.MoveFlame(Mathf.FloorToInt(shotFlame/4), pos1, 1.0f, 1.0f, shotFlame);
      for (int i = 0; i < 130-smoothStopFlame; i++) {
        if (phase > 2) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 2) {
        break;
      }
      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      // Holds only the 20 stop frames here, with no extra pause as in the earlier loops' first
      // stop.
      for (int i = 0; i < smoothStopFlame; i++) {
        if (phase > 2) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 2) {
        break;
      }
      enemyEnemy.StartLeftRotation(500);
      for (int i = 0; i < 130-smoothStopFlame; i++) {
        if (phase > 2) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
      if (phase > 2) {
        break;
      }
      enemyEnemy.StartStopRotationSmooth(smoothStopFlame);
      for (int i = 0; i < wait+smoothStopFlame; i++) {
        if (phase > 2) {
          break;
        }
        yield return new WaitForEndOfFrame();
      }
    } while (this.phase <= 2);
    // 終了
  }
  /// <summary>
  /// Runs every frame, before GameStart too, and moves phase and the entrance step at most once
  /// each per frame.
  /// </summary>
  void Update () {
    // フェーズ進行
    if (this.phase < this.NextPhaseRatio.Length - 1) {
      // With 25000 HP and thresholds 0.7, 0.4 and 0.0, phase moves from 0 to 1 at 17500 HP, from 1
      // to 2 at 10000 and from 2 to 3 at 0; the guard keeps the index within 0..2.
      if ((float)enemyEnemy.hp / (float)this.initialEnemyHp <= this.NextPhaseRatio[phase]) {
        this.ma.OutputLog2(1, this.gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase+1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
        this.phase++;
      }
    }
    // 開幕処理進行
    if (this.kaimakuPhase < this.NextPhaseRatio.Length - 1) {
      // The guard uses NextPhaseRatio's length, 4, so kaimakuPhase stops at 3 and indexes the
      // three-entry nextKaimakuPhaseFlame only as 0..2; a step of 100 advances when the counter
      // reaches 101.
      this.kaimakuPhaseFlameCounter++;
      if (this.nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter) {
        this.kaimakuPhase++;
        this.kaimakuPhaseFlameCounter = 0;
      }
    }
  }
  // 追加攻撃フェーズ
  private IEnumerator AddAttackPhase(int stopFlame) {
    // 無敵
    enemyEnemy.mutekiJikan = 999.0f;
    // 移動停止
    enemyEnemy.MoveStop();
    // 回転停止
    enemyEnemy.StopAllRotation();
    // 爆発して敵を再出現
    enemy.SetActive(false);
    // Invincible through ExplosionHalf and the stopFlame hold, for example ExplosionHalf plus 240
    // frames, then vulnerable for 20 frames before the next loop starts.
    enemy.SetActive(true);
    // n秒かけて徐々に弾を消滅
    GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag ("EnemyBullet");
    // Every EnemyBullet-tagged object must carry Bullet2; the fades run on this component, are not
    // awaited and overlap ExplosionHalf.
    foreach (GameObject enemyBullet in enemyBullets){
      StartCoroutine(enemyBullet.GetComponent<Bullet2>().FadeOut(60));
    }
    // Explosion
    yield return StartCoroutine(enemyEnemy.ExplosionHalf());
    // n秒待って
    yield return new WaitForFrame(stopFlame);
    // 無敵解除
    enemyEnemy.mutekiJikan = 0.0f;
    // 20フレーム待機
    yield return new WaitForFrame(20);
  }
  // 追加攻撃フェーズ補完移動あり（おそらく不要）
  private IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel) {
    // 無敵
    enemyEnemy.mutekiJikan = 999.0f;
    // n秒移動停止
    enemyEnemy.MoveStop();
    // 爆発して敵を再出現
    enemy.SetActive(false);
    // This variant keeps rotation running and moves to MoveTo after the explosion hold;
    // invincibility then lasts flameMoveTo + stopFlameAfterInvincibleCancel more frames, for
    // example 120 + 60 = 180.
    enemy.SetActive(true);
    // n秒かけて徐々に弾を消滅
    GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag ("EnemyBullet");
    foreach (GameObject enemyBullet in enemyBullets){
      StartCoroutine(enemyBullet.GetComponent<Bullet2>().FadeOut(60));
    }
    // Explosion
    yield return StartCoroutine(enemyEnemy.ExplosionHalf());

    // n秒待って
    yield return new WaitForFrame(stopFlameAfterExplosion);
    // m秒かけて反転移動して停止
    enemyEnemy.MoveFlame(0, MoveTo, 1.0f, 1.0f, flameMoveTo);
    // n秒待って
    yield return new WaitForFrame(flameMoveTo + stopFlameAfterInvincibleCancel);
    // 無敵解除
    enemyEnemy.mutekiJikan = 0.0f;
    // 20フレーム待機
    yield return new WaitForFrame(20);
  }

  /// <summary>
  /// Only releases Start's wait loop; calling it again changes nothing.
  /// </summary>
  public void GameStart() {
    this.gameStart = true;
  }
  // 敵のHPを返す
  public int GetEnemyHp() {
    return this.enemyEnemy.hp;
  }
  // 敵の初期HPを返す
  public int GetInitialEnemyHp() {
    return this.initialEnemyHp;
  }
  /// <summary>
  /// Schedules fan volleys through enemyEnemy.FlameShotNWay_StartCoroutine from frame flame on and
  /// returns the frame reached after them. Phase 0 and 2 fire six mirrored rounds, and phase 1
  /// fires three rounds laid around the angle to jiki. Any other phase sets the else-branch values
  /// but schedules nothing and returns flame unchanged.
  /// </summary>
  private int ShotB(int flame, int phase, GameObject shotFrom, GameObject jiki) {
    float bulletSpeed;
    int bulletNum = 1; // 弾数(1:単発 2:近づいて拡散)
    int eraseBullet = 0; // 弾を消すか(0:消す 1:消さない)

    int nove;
    float startKaku, endKaku, startScale, endScale;
    int spanFlame;
    // Phase 0 set: a 55° sweep from 165 to 220, scale 20 to 80 and a 70-frame gap after each
    // round.
    if (phase == 0) {
      bulletSpeed = 1.0f;
      nove = 30 ;
      startKaku = 165.0f;
      endKaku = 220.0f;
      startScale = 20.0f;
      endScale = 80.0f;
      spanFlame = 70;
    } else if (phase == 1) {
      // Phase 1 set: a 40° sweep from 150 to 190 and scale 20 to 150.
      bulletSpeed = 1.0f;
      nove = 30 ;
      startKaku = 150.0f;
      endKaku = 190.0f;
      startScale = 20.0f;
      endScale = 150.0f;
      spanFlame = 100;
    } else {
      // Phase 2 and any other value: an 80° sweep from 130 to 210, scale 15 to 300 and a 115-frame
      // gap per round.
      bulletSpeed = 1.0f;
      nove = 30 ;
      startKaku = 130.0f;
      endKaku = 210.0f;
      startScale = 15.0f;
      endScale = 300.0f;
      spanFlame = 115;
    }
    // Per-step angle over nove = 30 steps: 55/30 ≈ 1.833° in phase 0, 40/30 ≈ 1.333° in phase 1
    // and 80/30 ≈ 2.667° otherwise.
    var spanKaku = (endKaku - startKaku) / nove;
    // Per-step scale growth: 60/30 = 2, 130/30 ≈ 4.333 and 285/30 = 9.5 for the three sets.
    var spanScalr = (endScale - startScale) / nove;
    // Each of the six rounds fires a 30-call trail, then a 31-call fan, then mirrors the sweep for
    // the next round.
    if (phase == 0 || phase == 2) {
      for (int j = 0; j< 6; j++) {
        // Trail: one call per frame, all at startKaku + 30·spanKaku, the sweep's far end (220° on
        // phase 0's first round), with scale growing by spanScalr and the frame-count argument
        // falling from 30 to 1.
        for (int i = 0; i < nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  500 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  startKaku + 30 * spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  30 - i, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
          // One frame per trail call, so the trail spans 30 frames and the fan below lands on the
          // frame after it.
          flame++;
        }
        // Fan: i runs 0..30 inclusive, so 31 calls share one frame and sweep from startKaku to
        // startKaku + 30·spanKaku, which is 165° to 220° on phase 0's first round.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  startKaku + i * spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
        // Each round takes 30 + spanFlame frames, so six rounds add 600 to flame in phase 0 and
        // 870 in phase 2.
        flame += spanFlame;
        endKaku = 180.0f - startKaku + 180.0f;
        // Mirror about 180°: startKaku becomes 360 − startKaku and spanKaku flips sign, so phase 0
        // rounds alternate between sweeping 165 to 220 and 195 to 140.
        startKaku = 180.0f - startKaku + 180.0f;
        spanKaku *= -1;
      }
    }
    // Phase 1 lays its rounds around centerKaku, the angle Manager reports from this GameObject to
    // jiki, taken once before the loop.
    if (phase == 1) {
      var centerKaku = Manager.GetInstance().GetGameobjectToGameobjectKakudo(gameObject, jiki);
      // Round j shifts every angle by j·30, so the three rounds sit 30° apart.
      for (int j = 0; j< 3; j++) {
        for (int i = 0; i < nove; i++){
          // The trail's angle reduces to centerKaku + 30j because 30·spanKaku is 40 here; for
          // example, centerKaku 120 gives 120°, 150° and 180° over the rounds.
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  500 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f + j*30 + 30*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  30 - i, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
          // Only this trail moves flame, by 30 per round, so the phase 1 branch returns flame +
          // 90.
          flame++;
        }
        // Five 31-call fans share the frame after the trail, each sweeping 40° from centerKaku −
        // 40 + j·30 plus 0, −70, −140, +70 or +140; with centerKaku 120 and j 0 this one covers
        // 80° to 120°.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f + j*30 + i*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
        // Offset −70: 10° to 50° in that example.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f - 70.0f + j*30 + i*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
        // Offset −140: −60° to −20° in that example.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f - 140.0f + j*30 + i*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
        // Offset +70: 150° to 190° in that example.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f + 70.0f + j*30 + i*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
        // Offset +140: 220° to 260° in that example.
        for (int i = 0; i <= nove; i++){
          enemyEnemy.FlameShotNWay_StartCoroutine(
                                                  flame, // ルート要素時の出現フレーム、子要素時の開始フレーム
                                                  720, // 消滅フレーム、ずっと画面内にいたら消滅させない
                                                  4, // パーツの数
                                                  1000 - i, // 要素数、バレット数、総弾数
                                                  new Vector3(startScale + i * spanScalr, startScale + i * spanScalr, 1.0f), // スケール
                                                  1.0f,          // パーツ全体のリーチ
                                                  gameObject,        // ショットを撃っているゲームオブジェクト
                                                  null, // パーツおよびバレットsprite配列
                                                  centerKaku - 40.0f + 140.0f + j*30 + i*spanKaku,  // パーツ配置起点の三角関数用角度
                                                  jiki, // ターゲットゲームオブジェクト
                                                  new Vector3(0.0f, 0.0f, 0.0f), // ターゲットへの角度（自機を狙うならば不要）
                                                  0.0f,          // ターゲットへの角度補正
                                                  0, // 弾送りフレーム数
                                                  30, // バレットの数（毎フレーム何発の弾を撃つか）
                                                  bulletSpeed,   // スピード
                                                  1,          // 子要素のタイプ(Addだと間違えて使うので明確に区別した)
                                                  10.0f,          // バレット発射速度ズレ設定用(等速で進むように)
                                                  bulletNum,      // 弾数
                                                  eraseBullet    // 弾を消す
                                                  );
        }
      }
    }
    // Returns flame plus the scheduled span, or the input value when neither branch fired.
    return flame;
  }
}
