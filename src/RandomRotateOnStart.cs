/*
 * Rotates the object by a random whole-degree angle, from 0 to 359, about NormalizedRotateVector
 * on Start and on every later re-enable.
 */
using UnityEngine;

public class RandomRotateOnStart : MonoBehaviour 
{
	Transform t;
	bool isInitialized;
	public Vector3 NormalizedRotateVector = new Vector3(0, 1, 0);

	void Start()
	{
		t = transform;
		t.Rotate(NormalizedRotateVector * Random.Range(0, 360));
		isInitialized = true;
	}

	void OnEnable()
	{
		if(isInitialized)
			t.Rotate(NormalizedRotateVector * Random.Range(0, 360));
	}

}
