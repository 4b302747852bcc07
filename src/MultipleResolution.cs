using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
public class MultipleResolution : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
