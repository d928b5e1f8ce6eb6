/*
 * Button handlers that load a scene by build index, store a canvas number for MiniGameManager, and
 * zero the shared session coins and scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	public SceneLoader ()
	{
		
	}

	public void LoadScene(int sceneNumber) {
        SceneManager.LoadScene(sceneNumber);
	}

	public void LoadCanvas(int canvasNumber) {
		
		MiniGameManager.saveCanvasNumber = canvasNumber;
	}

	public void RestartObserver() {
		ScoresObserver.coins = 0;
		ScoresObserver.scores = 0;
	}
}
