/*
 * Animates a spawned icon. It sets the icon's sprite, grows and moves it toward a fixed point,
 * then shrinks it while flying it to the button tagged buttonTag. The object destroys itself after
 * 2 seconds regardless of progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconsAnimation : MonoBehaviour
{
	public Sprite[] iconsSprites;

	public int iconIndex;

	private Image buttonImage;

	private Vector3 targetVector;

	private Vector3 targetScale;

	private Vector3 buttonPosition;

	private bool goCenter = true;

	public string buttonTag = "homeButton";

	private void Start()
	{
		buttonImage = GetComponent<Image>();
		if (iconsSprites.Length != 0 && iconIndex < iconsSprites.Length)
		{
			buttonImage.sprite = iconsSprites[iconIndex];
		}
		targetVector = new Vector3(0f, 0f, 9f);
		targetScale = new Vector3(2f, 2f, 2f);
		// FindWithTag returns null when no object has the tag, and the GetComponent call would
		// then throw; the button position is sampled only once.
		buttonPosition = GameObject.FindWithTag(buttonTag).GetComponent<RectTransform>().position;
		Destroy(gameObject, 2f);
	}

	private void FixedUpdate()
	{
		if (goCenter)
		{
			// Each fixed step covers 10% of the remaining distance and scale. Starting at scale 1,
			// the remaining 1.0 shrinks by 0.9 per step, so scale passes 1.7 after 12 steps.
			transform.position = Vector3.Lerp(transform.position, targetVector, 0.1f);
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 0.1f);
			if (transform.localScale.x >= 1.7f)
			{
				goCenter = false;
				targetScale = Vector3.zero;
			}
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, buttonPosition, 0.1f);
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 0.1f);
		}
	}
}
