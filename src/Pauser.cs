/*
 * Freezes objects without touching Time.timeScale. Each Pauser joins a static list in Start and
 * leaves it in OnDestroy, and the static Pause and Resume walk that list. Pausing disables the
 * enabled Behaviours on the object and its children and remembers them, and resuming re-enables
 * only those.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ゲーム停止用クラス
/// </summary>
public class Pauser : MonoBehaviour
{
    /// <summary>
    /// Shared by all Pausers; a Pauser joins only after its Start has run.
    /// </summary>
    static List<Pauser> targets = new List<Pauser>();
    
    /// <summary>
    /// ポーズ時無効にするビヘイビアを配列に格納します
    /// </summary>
    Behaviour[] pauseBehavs;
    
    void Start()
    {
        targets.Add(this);
    }
    
    void OnDestroy()
    {
        targets.Remove(this);
    }
    
    /// <summary>
    /// 一時停止
    /// </summary>
    void OnPause()
    {
        // A second Pause is ignored, so the saved set is not replaced by an empty one.
        if (pauseBehavs != null) return;
        // The Pauser is itself a Behaviour and is disabled too; Resume still reaches it through
        // the static list.
        pauseBehavs = Array.FindAll(GetComponentsInChildren<Behaviour>(), delegate(Behaviour obj) { return obj.enabled; });
        foreach(Behaviour behav in pauseBehavs) behav.enabled = false;
    }
    
    /// <summary>
    /// 再開
    /// </summary>
    void OnResume()
    {
        if (pauseBehavs == null) return;
        foreach (Behaviour behav in pauseBehavs) behav.enabled = true;
        // Clearing the record lets the next Pause capture a fresh set.
        pauseBehavs = null;
    }
    
    /// <summary>
    /// シーン上の停止対象に一時停止を通知します
    /// </summary>
    public static void Pause()
    {
        foreach (Pauser target in targets) target.OnPause();
    }
    
    /// <summary>
    /// シーン上の再開対象に再開を通知します
    /// </summary>
    public static void Resume()
    {
        foreach (Pauser target in targets) target.OnResume();
    }
}
