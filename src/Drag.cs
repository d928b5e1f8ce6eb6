using UnityEngine;

/// <summary>
/// Follows the mouse while dragged and snaps back to its starting local position on release or
/// disable.
/// </summary>
public class Drag : MonoBehaviour
{
	private Vector2 startPosition;

	private void Start()
	{
		// Only x and y are kept; restoring into localPosition sets z to 0.
		startPosition = transform.localPosition;
	}

	private void OnMouseDrag()
	{
		// Passing the object's distance from the camera as the depth keeps the dragged object at its
		// own z.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z));
	}

	private void OnMouseUp()
	{
		transform.localPosition = startPosition;
	}

	private void OnDisable()
	{
		// Also resets when disabled mid-drag, so the object is back in place when it next appears.
		transform.localPosition = startPosition;
	}
}
