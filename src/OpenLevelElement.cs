/*
 * Each time it is enabled, shows only the elements whose "levelopen" value equals the current
 * Level and shows the new-element text when at least one matches; disabling hides the text again.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenLevelElement : MonoBehaviour {

    public GameObject newElementText;
    public GameObject[] Elements;
    
    private void OnEnable()
    {
        foreach (GameObject n in Elements)
        {
            if (ParameterManager.HasFoodToInt(n.name, "levelopen") != ParameterManager.Level)
            {
                n.SetActive(false);
                
            }
            else
            {
                n.SetActive(true);
                newElementText.SetActive(true);
            }

        }
    }

    private void OnDisable()
    {
        newElementText.SetActive(false);
    }
}
