using UnityEngine;
 
public class ResourceEnemyName {
    public string GameName { get; private set; }
    public string EnemyName{ get; private set; }
    public string Level{ get; private set; }
    /// <summary>
    /// The warning argument is what EnemyName returns.
    /// </summary>
    public ResourceEnemyName(string gameName, string warning, string level) {
        this.GameName = gameName;
        this.EnemyName = warning;
        this.Level = level;
    }
}
