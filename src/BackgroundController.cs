/*
 * Moves its object down by scrollSpeed each frame and, once it passes below lowerLimit, stacks it
 * shiftUp above prevBackground.
 */
using UnityEngine;


public class BackgroundController : MonoBehaviour {

	[SerializeField]
	GameObject prevBackground = default;

	public float lowerLimit
	{
		get;set;
	}

	public float shiftUp
	{
		get;set;
	}

	public float scrollSpeed
	{
		get;set;
	}

	// Update is called once per frame
	void Update () {
        // スクロール速度分だけ下方向に移動する
        transform.Translate(0, -scrollSpeed, 0);

        if (transform.position.y < lowerLimit)
        {
            // Wrapping also resets x and z to 0.
            transform.position = new Vector3(0, prevBackground.transform.position.y + shiftUp, 0);
        }
    }
}
