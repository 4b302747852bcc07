using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float speed;
    void Start()
    {
        // This needs a Rigidbody2D. The object drifts along its own up axis at a constant speed.
        GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed;
        AudioManager.GetInstance().PlaySeExplosion();
    }
    /// <summary>
    /// Unity animation events call methods by name; the explosion animation calls this when it ends.
    /// </summary>
    void OnAnimationFinish()
    {
        Destroy(gameObject);
    }
}
