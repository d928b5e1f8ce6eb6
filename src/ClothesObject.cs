/*
 * One clothing tile in the shop. On enable it reads its state from PlayerPrefs under
 * attachmentName: 3 or missing means locked, 2 opened, 1 bought, 0 worn. It sets the locked, buyed
 * and isPutOn flags and the tile tint from that state. UpdateIcons then shows the lock, the
 * unlock-level label, the coin mark and the worn mark from those flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothesObject : MonoBehaviour
{
    public string attachmentName;

    public GameObject lockImage;
    public GameObject levelOpen;
    public Text levelOpenText;
    public GameObject coinImage;
    public GameObject clothedImage;

    public bool locked;
    public bool buyed;
    public bool isPutOn;

    public int levelUnlock;
    public int priceOpen;
    public int priceBuy;

    public static string clothesLvlOpen;

    private void OnEnable()
    {
        int itemState = PlayerPrefs.GetInt(attachmentName, 3);

        if (itemState == 3)
        {
            GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);

            locked = true;
            buyed = false;
            isPutOn = false;

            // A locked item whose levelUnlock is at or below the current level is promoted to 2
            // and saved. Because the next check is a separate if, the opened state is applied in
            // the same call. For example, levelUnlock 3 opens at level 5 but stays grey at level
            // 2.
            if (levelUnlock <= ParameterManager.Level)
            {
                itemState = 2;
                PlayerPrefs.SetInt(attachmentName, 2);
            }
        }

        if (itemState == 2)
        {
            GetComponent<Image>().color = Color.white;

            locked = false;
            buyed = false;
            isPutOn = false;
        }

        if (itemState == 1)
        {
            GetComponent<Image>().color = Color.white;

            locked = false;
            buyed = true;
            isPutOn = false;
        }

        if (itemState == 0)
        {
            GetComponent<Image>().color = Color.white;

            locked = false;
            buyed = true;
            isPutOn = true;
        }

        UpdateIcons();
    }

    public void UpdateIcons()
    {
        // clothesLvlOpen is a static suffix appended to the unlock level for every tile.
        levelOpenText.text = levelUnlock.ToString() + clothesLvlOpen;
        lockImage.SetActive(locked);
        levelOpen.SetActive(locked);
        // The coin mark shows only for items that are opened but not yet bought.
        coinImage.SetActive(!buyed && !locked);
        clothedImage.SetActive(isPutOn);
    }
}
