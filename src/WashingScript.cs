/*
 * Rotates a washing bucket and plays the washing sound on button calls. Changes to the canvas
 * sorting order mark a washing pass that can award experience once. Enabling resets the order to
 * 1, hides the drip objects and restores the rotation captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WashingScript : MonoBehaviour {

	public GameObject dribbleParticle;
    public GameObject dribbleArea;
    public GameObject dribbleArea3d;

    private Canvas thisCanvas;

    private bool increaseExp;

    private Quaternion startRotation;

	public WashingScript ()
	{
		
	}

    private void Awake()
    {
        startRotation = transform.localRotation;
    }

    public void BucketRotate(float angleZ)
    {
        transform.Rotate(0, 0, angleZ);
        MainSoundManager.MakeWashingSound(angleZ < 0);
    }

    public void ChangeSortingOrder(int order)
    {
        thisCanvas.sortingOrder = order;
        // Experience is armed when order 2 is set at hygiene 80 or less. It is paid at a later
        // order 1 once hygiene is at least 95, and then disarmed. Example: hygiene 70 at order 2
        // and 96 at order 1 give one IncreaseExperience call.
        if (order == 2 && ParameterManager.Hygiene <= 80)
        {
            increaseExp = true;
        }
        if (order == 1 && increaseExp && ParameterManager.Hygiene >= 95)
        {
            ParameterManager.IncreaseExperience();
            increaseExp = false;
        }
    }

    private void OnEnable() {
        thisCanvas = GetComponent<Canvas>();
        thisCanvas.sortingOrder = 1;

        dribbleParticle.SetActive(false);
        dribbleArea.SetActive(false);
        dribbleArea3d.SetActive(false);

        transform.localRotation = startRotation;
    }
}
