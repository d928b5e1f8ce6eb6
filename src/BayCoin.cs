/*
 * Sets up one shop button for a coin pack. In Start it reads the coin count, the pack price and a
 * coins-to-price coefficient from ParameterManager, and shows a discount badge when the pack price
 * differs from coins times coefficient. A click only sets a local flag; Update waits until the
 * static byed flag is also true, then spawns an icon animation near the button, plays the coin
 * sound and clears both flags. packsPrices must already hold packIdGooglePlay when Start or
 * UpdateLanguageTexts run, or the lookup throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class BayCoin : MonoBehaviour
{
    public Text Price;
    public Text Sale;
    public GameObject SaleImage;
    public static Dictionary<string, string> packsPrices = new Dictionary<string, string>();
    public static bool byed = false;
    public string packIdGooglePlay;
    float coin;
    float packPrice;
    float coinCoefficient;
    float SalePercent;
    float CoinPrice;
    public Transform roomTransform;
    public GameObject iconsPrefab;
    public float positionX;
    public int iconIndex;

    bool thisButton;
    void Start()
    {
        // Once MiniGameManager.disablingAdvertising is set, this pack's button is hidden, but the
        // rest of Start still runs.
        if (packIdGooglePlay == "ru.lordatec.foks.disablingadvertising" && MiniGameManager.disablingAdvertising)
        {
            this.gameObject.SetActive(false);
        }
        coinCoefficient = ParameterManager.HasCoeff("CoinInRUB", "coefficient");
        coin = ParameterManager.HasCoin(this.gameObject.name, "coins");
        packPrice = ParameterManager.HasCoin(this.gameObject.name, "RUB");
        CoinPrice = coinCoefficient * coin;
        // The badge is hidden when there is no discount, when CoinPrice is zero (which also keeps
        // the division below from dividing by zero), or for the DisablingAdvertising object.
        if (CoinPrice == packPrice || CoinPrice == 0||this.gameObject.name== "DisablingAdvertising")
        {
            SaleImage.SetActive(false);
        }
        else
        {
            SaleImage.SetActive(true);
            // Example: coinCoefficient 2 and 100 coins give CoinPrice 200. With packPrice 150 this is
            // (50*100)/200 = 25, shown as "-25%". The int cast drops any fraction.
            SalePercent = ((CoinPrice - packPrice) * 100) / (CoinPrice);
            Sale.text = "-" + (int)SalePercent + "%";
        }
        Price.text = packsPrices[packIdGooglePlay];
    }
    public void ClickThisButton()
    {
        thisButton = true;
    }

    void Update()
    {
        // byed is static and shared by every BayCoin, so only the button whose own thisButton flag
        // is set reacts to it.
        if (thisButton&&byed) 
        {
            // The prefab's fields are set before Instantiate so that the spawned clone carries
            // these values.
            iconsPrefab.GetComponent<IconsAnimation>().buttonTag = "coinButton";
            iconsPrefab.GetComponent<IconsAnimation>().iconIndex = iconIndex;
            Instantiate(iconsPrefab, new Vector3(transform.position.x - positionX, transform.position.y, transform.position.z), transform.rotation, roomTransform);
            MainSoundManager.MakeCoinsSound();
            thisButton = false;
            byed = false;
            // Repeats the check from Start so that the button disappears right after this
            // purchase.
            if (packIdGooglePlay == "ru.lordatec.foks.disablingadvertising" && MiniGameManager.disablingAdvertising)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateLanguageTexts()
    {
        Price.text = packsPrices[packIdGooglePlay];
    }
}
