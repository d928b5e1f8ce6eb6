/*
 * Each frame forces world rotation to identity, cancelling any rotation inherited from parents.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
	private Vector3 forwardVector;

	private void Start()
	{
		forwardVector = Vector3.forward;
	}

	private void Update()
	{
		transform.rotation = Quaternion.LookRotation(forwardVector);
	}
}
