/*
 * Declares a phase number field and empty Start and Update methods.
 */
using UnityEngine;

public class Phase : MonoBehaviour
{
	
	private int thisPhase;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
}
