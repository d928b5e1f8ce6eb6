/*
 * Hides the parameter bar while this menu is enabled and restores it when the menu is disabled.
 */
using UnityEngine;

public class LevelUpMenu : MonoBehaviour
{
    public GameObject parameterBar;

    void OnEnable()
    {
        parameterBar.SetActive(false);
    }

    void OnDisable()
    {
        parameterBar.SetActive(true);
    }
}
