using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
	private Vector3 zeroVector;

	private void Start()
	{
		// Looking along world +z with the default up vector gives the identity rotation.
		zeroVector = new Vector3(0f, 0f, 1f);
	}

	private void Update()
	{
		// Reapplied every frame, which cancels any rotation inherited from a parent.
		transform.rotation = Quaternion.LookRotation(zeroVector);
	}
}
