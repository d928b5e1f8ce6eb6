/*
 * Opens an exit/pause menu on Escape, freezing game time and hiding the fox collider while it is
 * open, and quits the application on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitMenuScript : MonoBehaviour
{
	public Text exitTitle;

	public Text exitText;

	public GameObject exitMenu;

	public GameObject foxCollider;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ApplicationExitPause(true);
		}
	}

	public void ApplicationExitPause(bool pause)
	{
		if (pause)
		{
			exitMenu.SetActive(true);
			if (foxCollider != null)
			{
				foxCollider.SetActive(false);
			}
			// A timeScale of 0 halts scaled time until ApplicationExitPause(false) restores it to
			// 1.
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
			exitMenu.SetActive(false);
			if (foxCollider != null)
			{
				foxCollider.SetActive(true);
			}
		}
		// Labels refresh on both open and close; MiniGameManager.exitMenuText needs at least two
		// entries.
		if (exitTitle != null)
		{
			exitTitle.text = MiniGameManager.exitMenuText[0];
		}
		if (exitText != null)
		{
			exitText.text = MiniGameManager.exitMenuText[1];
		}
	}

	public void ExitApplication()
	{
		Application.Quit();
	}
}
