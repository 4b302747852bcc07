/*
 * A fixed lookup table of rows, each holding a game name, an enemy name and a level, read by
 * integer index. The constructor stores itself in a static field, so GetInstance returns whichever
 * instance was built most recently. The three getters index the same array, so every valid index
 * runs from 0 to 21.
 */
using UnityEngine;
 
public class ResourceEnemyNames {
    private static ResourceEnemyNames _RespuceEnemyNames;
    public ResourceEnemyNames()
    {
        // Each new instance replaces the previous one here, and earlier instances stay usable only
        // through references already held.
        _RespuceEnemyNames = this;
    }
 
    /// <summary>
    /// Returns the instance made last (the Manager makes one), and null until one is made.
    /// </summary>
    public static ResourceEnemyNames GetInstance()
    {
        return _RespuceEnemyNames;
    }
    /// <summary>
    /// Indexes EnemyNames directly, so an index below 0 or above 21 throws
    /// IndexOutOfRangeException. The same holds for GetEnemyName and GetLevel.
    /// </summary>
    public string GetGameName(int i) {
        return EnemyNames[i].GameName;
    }

    public string GetEnemyName(int i) {
        return EnemyNames[i].EnemyName;
    }

    public string GetLevel(int i) {
        return EnemyNames[i].Level;
    }

    /// <summary>
    /// Row 0 repeats one marker string in all three fields, so real entries begin at index 1, which
    /// matches ENEMY1. The table has 22 rows. The Level column holds ■ marks in some rows and digit
    /// text in others, and it is returned as it is stored.
    /// </summary>
    public ResourceEnemyName[] EnemyNames = {
        new ResourceEnemyName("#配列0は使用してはあかんよ#","#配列0は使用してはあかんよ#","#配列0は使用してはあかんよ#"),
        new ResourceEnemyName("ENEMY1","NULLON","■"),
        new ResourceEnemyName("ENEMY2","HANIHOU","■"),
        new ResourceEnemyName("ENEMY3","VELBEBEX","■"),
        new ResourceEnemyName("ENEMY4","KAYOTA","■■"),
        new ResourceEnemyName("ENEMY5","HANITO","■■■"),
        new ResourceEnemyName("ENEMY6","NULLON α","■"),
        new ResourceEnemyName("ENEMY7","ETEUS","■■"),
        new ResourceEnemyName("ENEMY8","VELBEBEX α","8"),
        new ResourceEnemyName("ENEMY9","EHIMON","9"),
        new ResourceEnemyName("ENEMY10","RAMUH","10"),
        new ResourceEnemyName("ENEMY11","KAYOTA α","11"),
        new ResourceEnemyName("ENEMY12","NORK","12"),
        new ResourceEnemyName("ENEMY13","KAYOTA β","13"),
        new ResourceEnemyName("ENEMY14","EHIMON α","14"),
        new ResourceEnemyName("ENEMY15","YOTA","15"),
        new ResourceEnemyName("ENEMY16","YOTA α","16"),
        new ResourceEnemyName("ENEMY17","17","17"),
        new ResourceEnemyName("ENEMY18","18","18"),
        new ResourceEnemyName("ENEMY19","19","19"),
        new ResourceEnemyName("ENEMY20","20","20"),
        new ResourceEnemyName("ENEMY21","21","21")
    };
}
