/*
 * Activates one of two canvases at scene start according to MiniGameManager.saveCanvasNumber. On
 * each enable it shows the level-up canvas and plays its sound when ParameterManager.levelUp is
 * set, then clears that flag so the display happens once.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public GameObject zeroCanvas;
    public GameObject firstCanvas;

    public GameObject LevelUpCanvas;

    void Start()
    {
        // Any value other than 0 or 1 leaves both canvases as the scene set them.
        if (MiniGameManager.saveCanvasNumber == 0)
        {
            zeroCanvas.SetActive(true);
            firstCanvas.SetActive(false);
        }

        if (MiniGameManager.saveCanvasNumber == 1)
        {
            zeroCanvas.SetActive(false);
            firstCanvas.SetActive(true);
        }
    }

    private void OnEnable()
    {
        // The flag is cleared only when a level-up canvas is assigned to this instance.
        if (ParameterManager.levelUp && LevelUpCanvas != null)
        {
            ActivateLevelUp();

            ParameterManager.levelUp = false;
        }
    }

    public void ActivateLevelUp()
    {
        LevelUpCanvas.SetActive(true);
        MainSoundManager.MakeNewLevelSound();
    }
}
