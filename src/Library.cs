/*
 * Returns the unsigned Vector3.Angle between world up and the from-to vector, made negative when
 * the target's x offset is zero or more.
 */
using UnityEngine;

public class Library : MonoBehaviour
{
	public float GetGameobjectToGameobjectKakudo(GameObject from, GameObject to)
	{
		float result = 0.0f;
		Vector3 vec = to.gameObject.transform.position - from.gameObject.transform.position;

		if (vec.x < 0.0f)
		{

			//左にいる
			result = Vector3.Angle(vec, new Vector3(0.0f, 1.0f, 0.0f));
		}
		else
		{
			//自分右にいる
			result = Vector3.Angle(vec, new Vector3(0.0f, 1.0f, 0.0f)) * -1;
		}
		return result;
	}

}
