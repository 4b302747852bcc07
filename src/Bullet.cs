/*
 * Gives the bullet a fixed velocity when it spawns and destroys it once its y leaves the band from
 * -4 to 4.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public float speed = 0.2f;
    public float lifeTime = 30f; // 弾の生存時間
    public float iryoku = 0f;
    public int power = 1;
    // Use this for initialization
    void Start () {
        // Direction comes from the rotation at spawn; a bullet turned 90° about z travels along -x
        // at speed.
        GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed;
    }
	
	// Update is called once per frame
	void Update () {
        // 画面外へ出たら削除
        if (transform.position.y > 4f)
        {
            Destroy(gameObject);
        }
        else if (transform.position.y < -4f)
        {
            Destroy(gameObject);
        }

        if (transform.position.y > 4f)
        {
            Destroy(gameObject);
            return;
        }
        else if (transform.position.y < -4f)
        {
            Destroy(gameObject);
        }
    }
   
   
}
