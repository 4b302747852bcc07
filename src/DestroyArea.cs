/*
 * Destroys any object whose collider leaves this object's trigger area.
 */
using UnityEngine;

public class DestroyArea : MonoBehaviour {

    //管理エリア外なら削除
    void OnTriggerExit2D(Collider2D c)
    {
        Destroy(c.gameObject);
    }

}
