/*
 * Moves a bullet that waits stopFlame frames, accelerates to maxSpeed, and is destroyed once it
 * leaves the ±6 square. FadeOut, run as a coroutine, shares alpha and isFadeout with Start, then
 * fades the bullet and destroys it.
 */
using UnityEngine;
using System.Collections;

public class Bullet2 : MonoBehaviour {

    public int power = 1;
    public float iryoku = 0f;
    public int stopFlame = 0;
    public int reachMaxSpeedFlame = 0;
    public float maxSpeed = 0f;
    private float speed = 0f;
    
    // Use this for initialization
    IEnumerator Start () {
        spriteRenderer = this.GetComponent<SpriteRenderer>();

        yield return new WaitForFrame(stopFlame);

        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        alpha = 1f;
        isFadeout = false;
        // Speed grows linearly: a maxSpeed of 3 over 3 frames gives 1, 2, 3; with
        // reachMaxSpeedFlame at 0 the loop is skipped.
        for (int i = reachMaxSpeedFlame; i > 0; i--)
        {
            speed += maxSpeed / reachMaxSpeedFlame;
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed;
            yield return wait;
        }
        // Sets exactly maxSpeed, which covers the skipped ramp and any float drift from summing.
        GetComponent<Rigidbody2D>().velocity = transform.up.normalized * maxSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        // 画面外へ出たら削除
        if (transform.position.x > 6f)
        {
            Destroy(gameObject);
        }
        else if (transform.position.x < -6f)
        {
            Destroy(gameObject);
        }

        if (transform.position.y > 6f)
        {
            Destroy(gameObject);
            return;
        }
        else if (transform.position.y < -6f)
        {
            Destroy(gameObject);
            return;
        }
    }



    private SpriteRenderer spriteRenderer;
    private float alpha;
    private bool isFadeout;

    public IEnumerator FadeOut(int fadeOutFlame)
    {
        //フェードアウト処理中なら処理しない
        if (isFadeout)
        {
            // A repeat call ends here, so only the first fade runs.
            yield break;
        }
        //フェードアウト処理中
        isFadeout = true;

        //弾の当たり判定を消す
        gameObject.layer = 13;

        //仕様フレーム数から一フレーム辺りの透明度を計算する
        float alphaPerFlame = (1.0f / fadeOutFlame) * 5;

        int flame = 5;

        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // If FadeOut starts during the stopFlame wait, alpha is still 0, so the loop is skipped
        // and the bullet is destroyed at once.
        while (alpha > 0)
        {
            //フェードアウト中にオブジェクトが削除されていたら処理終了
            if (this == null)
            {
                yield break;
            }

            //透明度減算
            alpha -= alphaPerFlame;

            //スプライトの色の設定
            spriteRenderer.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, alpha);

            for (int i = 0; i < flame; i++)
            {
                yield return wait;
            }

        }

        //終了判定と削除
        if (this != null)
        {
            Destroy(gameObject);
        }
        yield break;
    }


}
