/*
 * Plays a short fade-and-rise on the sprite it sits on, then removes its GameObject. Start records
 * the starting position and starts the coroutine. Each step lowers alpha by 0.04 and raises y by
 * 0.03, then waits five frames, so the effect takes about 25 steps, roughly 125 frames, and rises
 * about 0.75 units.
 */
using System.Collections;
using UnityEngine;
 
// +10効果
public class TimePlus10 : MonoBehaviour {
    private SpriteRenderer spriteRenderer;          // スプライトレンダラー
    /// <summary>
    /// A copy of the starting position. Each step writes it back to the transform, so other
    /// movement of this object during the effect is overwritten.
    /// </summary>
    private Vector3 position; // 元の座標
 
    // 初期化
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        position       = transform.position;
 
        StartCoroutine( Effect() );
    }
 
    // 効果
    private IEnumerator Effect()
    {
        // A single wait object is reused for every yield instead of making a new one per frame.
        var wait = new WaitForEndOfFrame();
        spriteRenderer.color = new Color( 1f, 1f, 1f, 1f );
 
        for ( int i = 0; i < 0 ; i ++ ) {
            yield return wait;
        }

        float alpha = 1f;
        // Floating-point steps of 0.04 from 1 may leave a tiny positive alpha, so the loop can run
        // a 26th step before stopping.
        while ( alpha > 0f ) {
            spriteRenderer.color = new Color( 1f, 1f, 1f, alpha );  // アルファを設定
            alpha -= 0.04f;                                         // アルファ値を減らす
            position.y += 0.03f;                                    // y座標を増やす
            transform.position              = position;             // 座標を変更
 
            for ( int i = 0; i < 5 ; i ++ ) {
                yield return wait;  // 数フレーム待機
            }
        }
 
        // Unity's overloaded null check is false once this component has been destroyed, which
        // guards the Destroy call.
        if ( this != null ) {
            Destroy( gameObject );  // ゲームオブジェクトを削除
        }
    }
}
