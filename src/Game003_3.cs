/*
 * Drives one enemy's fight as a long Start coroutine. It caches the Manager, UI, Score, player and
 * enemy components, sets the enemy hp, then waits until GameStart sets gameStart. After an opening
 * timed by nextKaimakuPhaseFlame it loops attack patterns: each calls shot.Shot, waits the number
 * of frames it returns, and moves and rotates the enemy. Update alone advances phase, from the
 * enemy's remaining hp ratio. The coroutine polls phase each frame to leave the current loop, then
 * runs AddAttackPhase or AddAttackPhaseAndMove before the next loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game003_3 : MonoBehaviour,IGame
{

	[SerializeField] private GameObject enemy;

	bool gameStart;

	GameObject manager;
	Manager ma;

	GameObject UI;
	UI UIComponent;

	//UIから帰ってきたメインメニュウの値
	int menuSelected;

	//スコア
	GameObject Score;

	Score ScoreScore;

	Enemy  enemyEnemy;

	Spaceship enemySpaceShip;

	Enemy1Shot1 enemyEnemy1Shot1;

	int enemyNo,enemyFirstHp;

	GameObject jiki;

	//ギミック、レベル
	int level;
	//ギミック、左右移動
	Vector2 moveToPosition;
	//フェイズ、敵の攻撃
	int attackPhase;

	GameObject err;

	IEnemyShot shot;

	int phase;

	int kaimakuPhase;

	int kaimakuPhaseFlameCounter;


	/// <summary>
	/// Returning IEnumerator makes Unity run Start as a coroutine; everything before the first
	/// yield runs before the first Update, so enemyEnemy is set when Update first reads it.
	/// </summary>
	IEnumerator Start()
	{



		manager = GameObject.Find("Manager");
		ma = manager.GetComponent<Manager>();

		//UI情報取得
		UI = GameObject.Find("UI");
		UIComponent = UI.GetComponent<UI>();

		menuSelected = UI.GetComponent<UI>().menuSelected;

		//敵番号を取得
		enemyNo = UIComponent.GetEmemySelected();

		//スコア情報取得
		Score = GameObject.Find("Score");
		ScoreScore = Score.GetComponent<Score>();

		//自分機体を取得
		jiki = GameManager.GetInstance().player;
		ma.OutputLog2(1,gamenName+"敵を取得した "+enemy.name);
		//自己の敵プレハブを取得
		enemyEnemy = enemy.GetComponent<Enemy>();
		enemySpaceShip = enemy.GetComponent<Spaceship>();
		enemyEnemy1Shot1 = enemy.GetComponent<Enemy1Shot1>();


		// hp and maxHp both start at initialEnemyHp, which Update also uses as the divisor for the
		// phase thresholds.
		enemyEnemy.hp = initialEnemyHp;//HP
		enemyEnemy.maxHp = initialEnemyHp;

		// GameStart must be called from outside, or the coroutine polls here every frame
		// indefinitely.
		while (gameStart == false)
		{
			yield return new WaitForEndOfFrame();
		}



		enemyEnemy.SetMoveLimit(-3.0f, 3.0f, -3.0f, 3.0f);


		attackPhase = 1;

		int flame = 0;

		enemyEnemy.StartSmoothBlinkMinMaxMaxMin(60);

		//左右１８０度反転
		enemyEnemy.ChangeEnemyRotation(180);

		ma.OutputLog2(1,gamenName+"開幕処理開始");

		int wait = 0;

		//無敵
		enemyEnemy.mutekiJikan = 999;



		// The three opening waits take nextKaimakuPhaseFlame's 100, 200 and 60 frames in order;
		// the move to (0, 1.7) gets the 200-frame span, so it ends with the second wait.
		for (int i = 0;i < nextKaimakuPhaseFlame[0];i++)
		{
			if(phase > 1)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		int startFlame = 0;
		int flameMoveTo = nextKaimakuPhaseFlame[1];
		Vector3 moveTo = new Vector3(0.0f,1.7f,0.0f);
		enemyEnemy.MoveFlame(startFlame, moveTo, 1.0f, 1.0f, flameMoveTo);
		for (int i = 0;i < nextKaimakuPhaseFlame[1];i++)
		{
			if(phase > 2)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}

		enemyEnemy.MoveStop();

		for (int i = 0;i < nextKaimakuPhaseFlame[2];i++)
		{
			if(phase > 2)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		// The timer starts only after the opening waits, so the recorded time leaves out those
		// frames and the wait for gameStart.
		ScoreScore.StartTimer();
		//無敵解除
		enemyEnemy.mutekiJikan = 0;
		flame = 0;
		ma.OutputLog2(1,gamenName+this.name+"開始");

		shot = enemy.GetComponent<IEnemyShot>();

		// shotA and shotB are passed to Shot with the current phase; the frame count it returns
		// sets both the MoveFlame duration and how long the loop waits.
		int shotA = 13;
		int shotB = 23;
		int smoothStopWait;
		do
		{





			flame = 0;
			wait = 100;
			smoothStopWait = 0;
				// Shot is called with flame 0 and its result replaces flame; RanadomHankei then
				// gets the current position, hankei and the x and y bounds for the move target.
				flame = shot.Shot(flame, shotA, phase, enemy, jiki);
			{
				float hankei = 1.0f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(3 * 360);

			// Every wait loop yields once per frame and breaks once Update moves phase past 0; the
			// check after each loop then leaves the do-while instead of firing the next shot.
			for (var i = 0; i < flame; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 0)
			{
				break;
			}
			for (var i = 0; i < wait; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 0)
			{
				break;
			}

			//弾
			flame = 0;
			wait = 100 ;
			smoothStopWait = 20;
			flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			{
				float hankei = 0.3f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(81);


			// Ending this loop smoothStopWait frames early lets the 20-frame smooth stop finish
			// with the shot; Shot returning 120 waits 100 frames, then calls
			// StartStopRotationSmooth(20). A result of 20 or less skips the loop.
			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 0)
			{
				break;
			}





			flame = 0;
			wait = 130;
			smoothStopWait = 20;
			flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			{
				float hankei = 0.3f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(81);

			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 0)
			{
				break;
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 0)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
		} while (phase <= 0);



		// Reached only after phase exceeds 0; it blocks until the transition finishes, so no shot
		// starts during it.
		yield return StartCoroutine(AddAttackPhase(240));

		do
		{




			flame = 0;
			wait = 50;
				flame = shot.Shot(flame, shotA, phase, enemy, jiki);
			{
				float hankei = 1.0f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(3 * 360);


			for (var i = 0; i < flame; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 1)
			{
				break;
			}
			for (var i = 0; i < wait; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 1)
			{
				break;
			}
			//弾
			flame = 0;
			wait = 100 ;

			smoothStopWait = 20;
			flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			{
				float hankei = 0.3f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(flame);

			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 1)
			{
				break;
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 1)
			{
				break;
			}




			flame = 0;
			wait = 130;
			smoothStopWait = 20;
				flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			{
				float hankei = 0.3f;
				float minX = -2.0f;
				float maxX = 2.0f;
				float minY = 1.5f;
				float maxY = 1.8f;
				moveToPosition = ma.RanadomHankei(enemy.transform.position, hankei,minX,maxX,minY,maxY);
				enemyEnemy.MoveFlame(0, moveToPosition, 1.0f, 1.0f, flame);
			}
			enemyEnemy.StartLeftRotation(flame);

			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 1)
			{
				break;
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 1)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
		} while (phase <= 1);





		enemyEnemy.ChangeBreakSpriteAndCollisopn();


		// After a 60-frame pause the enemy moves to (0, 0.5) over 160 frames, and mutekiJikan
		// stays at 999 for WaitForFrame(60 + 140 = 200) after the move starts.
		yield return StartCoroutine(AddAttackPhaseAndMove(60, new Vector3(0.0f, 0.5f, 0.0f), 160, 140));


		// In this last loop the enemy only rotates, and the loop runs until phase exceeds 2, which
		// Update sets when hp reaches 0.
		do
		{
			flame = 0;
			wait = 50;
			flame = shot.Shot(flame, shotA, phase, enemy, jiki);//白
			Debug.Log("Rank2 白円弾のflame=" + flame);
			enemyEnemy.StartLeftRotation(flame);
			for (var i = 0; i < flame; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 2)
			{
				break;
			}
			for (var i = 0; i < wait; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 2)
			{
				break;
			}
			flame = 0;
			wait = 120;
			smoothStopWait = 20;
			flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			Debug.Log("Rank2 うねうね弾１のflame=" + flame);
			enemyEnemy.StartLeftRotation(flame);
			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 2)
			{
				break;
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			if (phase > 2)
			{
				break;
			}
			flame = 0;
			wait = 140;
			smoothStopWait = 20;
			flame = shot.Shot(flame, shotB, phase, enemy, jiki);
			Debug.Log("Rank2 うねうね弾２のflame=" + flame);
			enemyEnemy.StartLeftRotation(flame);

			for (var i = 0; i < flame - smoothStopWait; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			if (phase > 2)
			{
				break;
			}
			enemyEnemy.StartStopRotationSmooth(smoothStopWait);

			for (var i = 0; i < wait; i++)
			{
				if (phase > 2)
				{
					break;
				}
				yield return new WaitForEndOfFrame();
			}
		} while (phase <= 2);


	}


	void Update()
	{
		// phase rises one step per frame at most. With 30000 hp: 24000 (0.8) moves 0 to 1, 15000
		// (0.5) moves 1 to 2, and 0 moves 2 to 3. A hit past two thresholds takes two frames. At
		// phase 3 the Length - 1 bound stops it, so the -999 entry is never compared.
		if (phase < NextPhaseRatio.Length - 1 && (float)enemyEnemy.hp / (float)initialEnemyHp <= NextPhaseRatio[phase])
		{
			ma.OutputLog2(1, gamenName+"フェーズ進行 Game" + UIComponent.GameNo + ",フェーズ" + phase + "->" + (phase + 1)
				+",タイム="+ScoreScore.GetTime().ToString("0.000")+",被弾="+ScoreScore.GetBomberd()
				+",プレイヤー名"+ScoreScore.GetPlayerName()
			);
			phase++;
		}
		// Counts from the first Update, before gameStart; with 100, 200 and 60 the index steps
		// after 101, 201 and 61 frames and stops at 3, past the last entry.
		if (kaimakuPhase < NextPhaseRatio.Length - 1)
		{
			kaimakuPhaseFlameCounter++;

			if (nextKaimakuPhaseFlame[kaimakuPhase] < kaimakuPhaseFlameCounter)
			{
				kaimakuPhase++;
				kaimakuPhaseFlameCounter = 0;
			}
		}

	}


	//
	//全攻撃とめる
	//
	IEnumerator AddAttackPhase(int stopFlame)
	{
		// This opening is shared by both transitions: mutekiJikan is set to 999, movement and
		// rotation stop, and each EnemyBullet object gets its own FadeOut coroutine, run by this
		// component.
		enemyEnemy.mutekiJikan = 999;

		enemyEnemy.MoveStop();

		enemyEnemy.StopAllRotation();
		//異常が発生した と勝手に吐き出すときがある
		//!!! 仮対処として　ばつ
		enemy.SetActive(false);
		// Reactivation leaves the enemy active; Unity stops coroutines running on the enemy's
		// components when it is deactivated.
		enemy.SetActive(true);

		var tagObject = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach (var value in tagObject)
		{
			//オブジェクトごとにフェードさせないと自分だけフェードしてしまう。
			StartCoroutine(value.GetComponent<Bullet2>().FadeOut(60));
		}

		// ExplosionHalf is awaited, so the WaitForFrame pause begins only after it ends.
		yield return StartCoroutine(enemyEnemy.ExplosionHalf());



		yield return new WaitForFrame(stopFlame);


		// mutekiJikan is reset before the final WaitForFrame(20), so the reset comes before
		// control returns to Start and the next loop fires.
		enemyEnemy.mutekiJikan = 0;

		yield return new WaitForFrame(20);
	}

	//↑＋特定位置に移動。
	IEnumerator AddAttackPhaseAndMove(int stopFlameAfterExplosion, Vector3 MoveTo, int flameMoveTo, int stopFlameAfterInvincibleCancel)
	{
		enemyEnemy.mutekiJikan = 999;

		enemyEnemy.MoveStop();

		enemyEnemy.StopAllRotation();
		//異常が発生した と勝手に吐き出すときがある
		//!!! 仮対処として　ばつ
		enemy.SetActive(false);
		enemy.SetActive(true);

		var tagObject = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach (var value in tagObject)
		{
			//オブジェクトごとにフェードさせないと自分だけフェードしてしまう。
			StartCoroutine(value.GetComponent<Bullet2>().FadeOut(60));
		}

		yield return StartCoroutine(enemyEnemy.ExplosionHalf());


		yield return new WaitForFrame(stopFlameAfterExplosion);


		// The final loop issues no moves, so the enemy stays where this move leaves it.
		enemyEnemy.MoveFlame(0, MoveTo, 1.0f, 1.0f, flameMoveTo);

		yield return new WaitForFrame(stopFlameAfterExplosion + stopFlameAfterInvincibleCancel);


		enemyEnemy.mutekiJikan = 0;

		yield return new WaitForFrame(20);
	}

	//StartでこのＩのスタートを作動させるため
	public void GameStart() {
		gameStart = true;
	}

	public int GetEnemyHp()
	{
		return enemyEnemy.hp;
	}

	public int GetInitialEnemyHp()
	{
		return initialEnemyHp;
	}

	/// <summary>
	/// Changing this rescales both the enemy's hp and every phase threshold, since Update divides
	/// by it.
	/// </summary>
	int initialEnemyHp = 30000;
	string gamenName = "[ウェーブ管理]";



	//何パーセント少なくなったかで判定を作って次のフェイズに移行
	float[] NextPhaseRatio = { 0.8f, 0.5f, 0.0f, -999f };


	/// <summary>
	/// Frames per opening step, read by index 0 to 2 in Start and in Update's counter.
	/// </summary>
	int[] nextKaimakuPhaseFlame = { 100, 200, 60 };


}
