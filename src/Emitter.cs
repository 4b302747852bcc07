/*
 * Holds wave objects and a wave index; its Start coroutine ends immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Emitter : MonoBehaviour
{
	public GameObject[] waves;

	int currentWave;

	IEnumerator Start ()
	{
		if (waves.Length == 0) {
		}
		yield break;
	}
}
