/*
 * Contract for a game: start it and report initial and current enemy HP.
 */
using UnityEngine;

public interface IGame
{
    void GameStart();
    int GetInitialEnemyHp();
    int GetEnemyHp();
}
