/*
 * Schedules enemy bullet streams for one of two patterns chosen by type, with phase changing their
 * counts, speeds and repeats. Each pattern calls the Enemy component's
 * FlameShotNWay_StartCoroutine once per bullet, passing a running frame value that grows after
 * every shot, and returns the frame reached after the last step. The Enemy reference is set in
 * Start, so Shot relies on Start having run first.
 */
using UnityEngine;

public class Enemy003_3Shot : MonoBehaviour, IEnemyShot {
	
	Enemy enemyEnemy;

	void Start()
	{
		enemyEnemy = GetComponent<Enemy>();
	}

	//弾を撃つメソッド
	public int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki)
	{
		// A type other than 0 or 1 schedules nothing and returns flame unchanged.
		if (type == 0) {
			flame =	ShotA (flame, phase, shotFrom, jiki);
		} else if (type == 1)	{
			flame =	ShotB (flame, phase, shotFrom, jiki);
		}
		return flame;
	}

	// 遅弾８
	int ShotA (int flame, int phase, GameObject shotFrom, GameObject jiki) {

		float speed = 2f ;
		float babySpeed ;
		int bulletNum ;
		int wayNum = 1 ;
		int wayAngle = 10 ;
		int stream ;

		if (phase == 0) {
			stream = 4;
			speed = 2f;
			babySpeed = 0.3f;
			bulletNum = 70 ;
		} else if (phase == 1) {
			stream = 7;
			speed = 1.2f;
			babySpeed = 0.3f;
			bulletNum = 70 ;
		} else {
			stream = 4;
			speed = 2.0f;
			babySpeed = 0.4f;
			bulletNum = 20 ;
		}

		int loop = 1 ;
		// Phases other than 0 and 1 run the three bursts twice. In phase 0, one burst adds
		// 4×6+70=94 frames, so one pass adds 3×94+50=332.
		if (phase != 0 && phase != 1) {
			loop = 2 ;
		}
		for (int j = 0; j < loop; j ++) {
			for (int k = 0; k < 3; k ++) {
				for (int i = 0; i < stream; i++) {
					enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 100 + i,
						new Vector3 (40, 40, 1.0f), 1f, gameObject, null, null, jiki, new Vector3 (0, 0, 0), 0f, 0, 20,
						speed + (i * babySpeed), 1, 10, wayNum, wayAngle);
					flame += 6;
				}
				flame += bulletNum ;

			}
			flame += 50 ;
		}

		return flame;
	}

	// 遅弾７
	int ShotB (int flame, int phase, GameObject shotFrom, GameObject jiki) {

		float speed = 1.5f ;
		float babySpeed = 1.5f ;
		int wayNum = 1 ;
		int wayAngle = 10 ;

		int stream ;
		if (phase == 0) {
			stream = 10;
			speed = 1.5f;
			babySpeed = 0.4f;

		} else if (phase == 1) {
			stream = 15;
			speed = 1.5f;
			babySpeed = 0.4f;

		} else {
			stream = 15;
			speed = 1.5f;
			babySpeed = 0.4f;
		}

		for (int i = 0; i < stream; i++) {
			enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 100 + i,
				new Vector3 (40, 40, 1.0f), 1f, gameObject, null, null, jiki, new Vector3 (0, 0, 0), 0f, 0, 20,
				speed + (i * babySpeed), 1, 10, wayNum, wayAngle);
			flame += 8;
		}

		// These three shots share one speed, speed+stream×babySpeed, which is 1.5+15×0.4=7.5 in
		// phases 1 and 2.
		if (phase == 1 || phase == 2) {
			for (int i = 0; i < 3; i++) {
				enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 100 + i,
					new Vector3 (40, 40, 1.0f), 1f, gameObject, null, null, jiki, new Vector3 (0, 0, 0), 0f, 0, 20,
					speed + (stream * babySpeed), 1, 10, wayNum, wayAngle);
				flame += 8;
			}
		}

		if (phase == 2) {
			for (int i = 0; i < 4; i++) {
				enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 100 + i,
					new Vector3 (40, 40, 1.0f), 1f, gameObject, null, null, jiki, new Vector3 (0, 0, 0), 0f, 0, 20,
					speed + (stream * babySpeed) - (i * speed), 1, 10, wayNum, wayAngle);
				flame += 8;
			}
			flame += 8;

			for (int i = 0; i < 2; i++) {
				enemyEnemy.FlameShotNWay_StartCoroutine (flame, 10, 1, 100 + i,
					new Vector3 (40, 40, 1.0f), 1f, gameObject, null, null, jiki, new Vector3 (0, 0, 0), 0f, 0, 20,
					speed + (stream * babySpeed) - (3 * speed), 1, 10, wayNum, wayAngle);
				flame += 16;
			}
		}
		return flame;
	}
}
