/*
 * Runs one boss encounter as a Unity component. Start is a coroutine that sets the enemy's HP,
 * waits for GameStart and plays a scripted entrance. It then chains three attack coroutines, with
 * an AddAttackPhase interlude after each of the first two. Update raises the shared phase field
 * from the enemy's remaining HP ratio, and every attack loop polls that field to know when to
 * stop. Each attack pass uses the frame count returned by IEnemyShot.Shot as both its move length
 * and its wait.
 */
using System.Collections;
using UnityEngine;
public class Game0013_1 : MonoBehaviour, IGame {
  /// <summary>
  /// Set in the Inspector; Start takes its Enemy, Spaceship and IEnemyShot components, so the
  /// object must carry them.
  /// </summary>
  [SerializeField]
  public GameObject enemy;
  private string gamenName = "[ウェーブ管理]";
  /// <summary>
  /// Set only by GameStart; Start polls it once per frame before the entrance begins.
  /// </summary>
  private bool gameStart;
  // マネージャ
  private GameObject manager;
  private Manager ma;
  // UI
  private GameObject UI;
  private UI UIComponent;
  // スコア
  private GameObject Score;
  private Score ScoreScore;
  // 敵
  private Enemy enemyEnemy;
  private Spaceship enemySpaceShip;
  // 敵Hp
  private int initialEnemyHp = 30000;
  // 敵番号
  private int enemyNo;
  // 敵の回転速度
  private int rotarionSpeed = 200;
  // 自機
  private GameObject jiki;
  private Vector2 moveToPosition;
  private IEnemyShot shot;
  //フェーズ
  private int workPhase;
  // フェーズ移行条件
  private float[] NextPhaseRatio = { 0.85f, 0.6f, 0.0f, -999f};
  // 開幕利得フェーズ変化
  private int[] nextKaimakuPhaseFlame = { 100, 200, 60 };
  //Patternの位置
  private float hankei, minX, maxX, minY, maxY;
  private int smoothStopWait;
  // フェーズ
  private int phase;
  /// <summary>
  /// Entrance step index that Update moves from 0 up to 3, using nextKaimakuPhaseFlame as each
  /// step's length.
  /// </summary>
  private int kaimakuPhase;
  private int kaimakuPhaseFlameCounter;
  private IEnumerator Start() {
    this.manager = GameObject.Find("Manager");
    this.ma = manager.GetComponent<Manager>();
    this.UI = GameObject.Find("UI");
    this.UIComponent = UI.GetComponent<UI>();
    this.enemyNo = UIComponent.GetEmemySelected();
    this.Score = GameObject.Find("Score");
    this.ScoreScore = Score.GetComponent<Score>();
    this.jiki = GameManager.GetInstance().player;
    this.ma.OutputLog2(1, this.gamenName + "敵を取得した " + this.enemy.name);
    this.enemyEnemy = enemy.GetComponent<Enemy>();
    this.enemySpaceShip = enemy.GetComponent<Spaceship>();
    // Hp
    enemyEnemy.hp = this.initialEnemyHp;
    // Set before Start's first yield, so Update's first ratio check sees 30000 of 30000 and leaves
    // phase at 0.
    enemyEnemy.maxHp = this.initialEnemyHp;
        
    // GameStart()が呼ばれるまで待機
    while (!this.gameStart) {
      yield return new WaitForEndOfFrame();
    }
    // This ±3 box is widened to ±999 a few lines down for the entrance and applied again only
    // after the entrance ends.
    enemyEnemy.SetMoveLimit(-3.0f, 3.0f, -3.0f, 3.0f);

    // 点滅
    enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);
    // 開幕処理
    this.ma.OutputLog2(1, this.gamenName + "開幕処理開始");
    // Invincible for the whole entrance; cleared after the third wait, together with restoring the
    // ±3 box.
    enemyEnemy.mutekiJikan = 999.0f;
    // 移動制限を解除
    enemyEnemy.SetMoveLimit(-999.0f, 999.0f, -999.0f, 999.0f);
    // First entrance wait of 100 frames, ended early only if phase has already passed 1.
    for (int i = 0; i < this.nextKaimakuPhaseFlame[0]; i++) {
      if (phase > 1) {
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    int flame = 0;
    // The move to (0, 1.7) gets the same 200 frames as the wait loop below, so that wait normally
    // ends as the move does.
    int flameMoveTo = this.nextKaimakuPhaseFlame[1];
    Vector3 MoveTo = new Vector3(0.0f, 1.7f, 0f);
    enemyEnemy.MoveFlame(flame, MoveTo, 1.0f, 1.0f, flameMoveTo);
    // n秒かけてEnemy1のいい位置に移動して停止
    for (int i = 0; i < this.nextKaimakuPhaseFlame[1]; i++) {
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
    this.ma.OutputLog2(1, this.gamenName + this.name + "開始");
        

    this.shot = enemy.GetComponent<IEnemyShot>();
    // workPhase names the phase each attack coroutine belongs to; Phase0, Phase1 and Phase2 loop
    // while phase equals it.
    this.workPhase = 0;
    // 通常フェーズ1
    yield return StartCoroutine(this.Phase0());
    
    // 追加攻撃フェーズ
    yield return StartCoroutine(this.AddAttackPhase(240));

    // 通常フェーズ2
    this.workPhase = 1;
    // If HP crossed the 0.6 threshold during the interlude, phase is already 2 here, and Phase1
    // fires one pass and starts its move before exiting.
    yield return StartCoroutine(this.Phase1());

    // 破損、攻撃フェーズ
    enemyEnemy.ChangeBreakSpriteAndCollisopn();

    yield return StartCoroutine(this.AddAttackPhase(240));

    // 通常フェーズ3
    this.workPhase = 2;
        
    // Final attack; it loops until phase becomes 3 at zero HP, which ends Start.
    yield return StartCoroutine(this.Phase2());


  }

  /// <summary>
  /// Phase 0 attack: one opening pass with pattern 101, then repeating passes with 111 until phase
  /// leaves workPhase.
  /// </summary>
  private IEnumerator Phase0() {
    // NWayなしだとShotEnd()は未定義
    int flame = 0;
    // Passed as Shot's third argument in every call in the three attack coroutines.
    int dummy = 999;
    // Single-iteration loop for the opening pass; its early exit below keeps a phase change from
    // starting the repeating passes.
    for (int i = 0; i < 1; i++) {
      flame = 0;

      // Starts at frame 0; the returned count becomes both the move length and the wait length.
      flame = this.shot.Shot(flame, 101, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        // pos1 is compared with the position before the move runs: a target to the left spins
        // left, and any other target, even one straight above, spins right.
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      // Waits up to flame frames but returns once phase changes; for example, flame 240 with a
      // threshold crossed on frame 50 ends after about 50 frames.
      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

      // 待機の間に別フェーズに移行したら、中断
      if (this.phase != this.workPhase)
        yield break;
    }
      
    // shotpattern無限ループ
    do {

      flame = 0;

      flame = this.shot.Shot(flame, 111, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      // The do-while condition is checked after the wait, so a phase change ends the loop at once
      // instead of firing another pattern.
      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

    } while (this.phase == this.workPhase);
  }
  private IEnumerator Phase1() {
    // NWayなしだとShotEnd()は未定義
    int flame = 0;
    int dummy = 999;
    for (int i = 0; i < 1; i++) {
      flame = 0;

      flame = this.shot.Shot(flame, 201, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

      // 待機の間に別フェーズに移行したら、中断
      if (this.phase != this.workPhase)
        yield break;
    }
      
    // shotpattern無限ループ
    do {

      flame = 0;

      flame = this.shot.Shot(flame, 211, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

    } while (this.phase == this.workPhase);
  }
  private IEnumerator Phase2() {
    // NWayなしだとShotEnd()は未定義
    int flame = 0;
    int dummy = 999;
    for (int i = 0; i < 1; i++) {
      flame = 0;

      flame = this.shot.Shot(flame, 101, dummy, this.enemy, this.jiki);
      // The frame count returned by the first pattern is the second call's frame argument, and
      // only the second return sizes the move and the wait.
      flame = this.shot.Shot(flame, 201, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

      // 待機の間に別フェーズに移行したら、中断
      if (this.phase != this.workPhase)
        yield break;
    }
      
    // shotpattern無限ループ
    do {

      flame = 0;

      flame = this.shot.Shot(flame, 111, dummy, this.enemy, this.jiki);
      flame = this.shot.Shot(flame, 211, dummy, this.enemy, this.jiki);
      Debug.Log("flame="+flame);
      // 移動
      this.hankei = 1.5f;
      this.minX = -2.0f;
      this.maxX = 2.0f;
      this.minY = 1.5f;
      this.maxY = 2.0f;
      Vector2 pos1 = ma.RanadomHankei((Vector2)this.enemy.transform.position, this.hankei, minX, maxX, minY, maxY);
      enemyEnemy.MoveFlame(0, pos1, 1.0f, 1.0f, flame);
      // 移動方向に応じて回転レバー
      if (pos1.x < this.enemy.transform.position.x) {
        this.enemyEnemy.StartLeftRotation(this.rotarionSpeed);
      } else {
        this.enemyEnemy.StartRightRotation(this.rotarionSpeed);
      }

      yield return StartCoroutine(this.WaitUntilNextPhase(this.workPhase, flame));

    } while (this.phase == this.workPhase);
  }
  /// <summary>
  /// Runs every frame from the start, including before GameStart, and advances phase and the
  /// entrance step at most once each per frame.
  /// </summary>
  void Update () {
    // フェーズ進行
    if (this.phase < this.NextPhaseRatio.Length - 1) {
      // With 30000 HP and thresholds 0.85, 0.6 and 0.0, phase moves from 0 to 1 at 25500 HP, from
      // 1 to 2 at 18000 and from 2 to 3 at 0; the guard above keeps the index within 0..2. A hit
      // crossing two thresholds advances over two frames.
      if ((float)enemyEnemy.hp / (float)this.initialEnemyHp <= this.NextPhaseRatio[phase]) {
        this.ma.OutputLog2(1, this.gamenName + "フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase+1) + ",タイム=" + ScoreScore.GetTime().ToString("0.000") + ",被弾=" + ScoreScore.GetBomberd() + ",プレイヤー名" + ScoreScore.GetPlayerName());
        this.phase++;
      }
    }
    // 開幕処理進行
    if (this.kaimakuPhase < this.NextPhaseRatio.Length - 1) {
      // The guard reuses NextPhaseRatio's length, 4, so kaimakuPhase stops at 3 and indexes
      // nextKaimakuPhaseFlame only as 0..2; a 100-frame step advances when the counter reaches
      // 101.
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
    // The invincibility set above lasts through ExplosionHalf and the stopFlame hold, for example
    // ExplosionHalf plus 240 frames, and is cleared 20 frames before the next attack starts.
    enemy.SetActive(true);
    // n秒かけて徐々に弾を消滅
    GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag ("EnemyBullet");
    // The fades are started on this component and not awaited, so their 60 frames overlap
    // ExplosionHalf; every EnemyBullet-tagged object must carry Bullet2.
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
    // Unlike AddAttackPhase, this leaves rotation running and moves to MoveTo after the explosion
    // hold; invincibility then lasts flameMoveTo + stopFlameAfterInvincibleCancel more frames, for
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
  /// Yields one WaitForEndOfFrame per frame up to waitFlame times and stops as soon as phase
  /// differs from nowPhase; with waitFlame 0, or a phase already changed, it finishes without
  /// yielding.
  /// </summary>
  private IEnumerator WaitUntilNextPhase(int nowPhase, int waitFlame) {
    for (int i = 0; i < waitFlame; i++) {
      if (this.phase != nowPhase)
        break;
      yield return new WaitForEndOfFrame();
    }
  }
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

}
