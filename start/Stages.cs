// The player prefab and the stage prefabs of GameManager.game[0..16].
using UnityEngine;

namespace Start
{
    public static partial class Scene
    {
        static class Stages
        {
            public static void Build(GameManager gm)
            {
                Engine.BuildingPrefab = true;
                gm.playerPrefab = new GameObject("Player");
                Set(gm, "game", new GameObject[17]);
                Engine.BuildingPrefab = false;
            }
        }
    }
}
