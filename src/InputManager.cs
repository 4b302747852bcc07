using UnityEngine;


/// <summary>
/// Has no behavior yet; both methods are empty.
/// </summary>
public class InputManager : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
