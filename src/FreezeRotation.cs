using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
	private Vector3 zeroVector;

	private void Start()
	{
		// Looking along world +z with the default up vector gives the identity rotation.
		zeroVector = Vector3.forward;
	}

	private void Update()
	{
		// Reapplied every frame, which cancels any rotation inherited from a parent.
		transform.rotation = Quaternion.LookRotation(zeroVector);
	}
}
