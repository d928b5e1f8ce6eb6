/*
 * Fills three labels whenever the menu is shown: entries 0 and 1 of MiniGameManager.needMoneyMenu,
 * then howMuchNotEnaugh, which callers must set before enabling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedMoneyMenu : MonoBehaviour
{
    public Text goShopTextUI;
    public Text howMuchTextUI;
    public Text howMuchNotEnaughUI;

    public static string howMuchNotEnaugh;

    private void OnEnable()
    {
        goShopTextUI.text = MiniGameManager.needMoneyMenu[0];
        howMuchTextUI.text = MiniGameManager.needMoneyMenu[1];
        howMuchNotEnaughUI.text = howMuchNotEnaugh;
    }
}
