/*
 * Contract for shooting: takes flame, type, phase, source object and jiki, returns int.
 */
using UnityEngine;

public interface IEnemyShot
{
    int Shot(int flame, int type, int phase, GameObject shotFrom, GameObject jiki);
}
