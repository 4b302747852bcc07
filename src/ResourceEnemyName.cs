using UnityEngine;
 
public class ResourceEnemyName {
    public string GameName { get; private set; }
    public string EnemyName{ get; private set; }
    public string Level{ get; private set; }
    /// <summary>
    /// The enemyName argument is what EnemyName returns.
    /// </summary>
    public ResourceEnemyName(string gameName, string enemyName, string level) {
        this.GameName = gameName;
        this.EnemyName = enemyName;
        this.Level = level;
    }
}
