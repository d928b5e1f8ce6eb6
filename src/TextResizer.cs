/*
 * Each frame sets the layout spacing to the child text's length times resizeStep minus 260. With a
 * step of 40, five characters give -60 and seven give 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextResizer : MonoBehaviour {

	private HorizontalLayoutGroup thisLayout;

	private int textLength;

	public float resizeStep = 40f;

	public TextResizer ()
	{
		
	}

	private void Update() {
		thisLayout = GetComponent<HorizontalLayoutGroup>();
		textLength = GetComponentInChildren<Text>().text.Length;
		thisLayout.spacing = (textLength * resizeStep) - 260;
	}
}
