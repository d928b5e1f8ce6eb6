/*
 * Shop entry for one potion, keyed by the GameObject's name. It mirrors the food entry, but reads
 * its effects and price from ParameterManager.HasPotion and signals PotionObserver. On start and
 * enable it draws each effect as a bar fill, using the plain image for positive values and the De
 * image otherwise. Click either deducts the price, persists the coins and owned count through
 * DataSaver, flags the bought potion, redraws and spawns an icon animation, or opens the money
 * menu with the amount missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPotion : MonoBehaviour
{
    public Image Satiety;
    public Image Health;
    public Image Energy;
    public Image Mood;
    public Image DeSatiety;
    public Image DeHealth;
    public Image DeEnergy;
    public Image DeMood;
    public Text Coins;
    public Text Value;
    public Text Name;

    public GameObject needMoneyMenu;

    public Transform roomTransform;

    public GameObject iconsPrefab;

    public float positionX;

    public int iconIndex;

    public static string yourHaveTitle;

    private void Start()
    {
        // Every potion effect is divided by 100, so an effect of 25 fills a quarter of its bar and
        // -50 fills half of the De bar. A value of 0 takes the else branch and empties the De bar.
        float f = ParameterManager.HasPotion(gameObject.name, "satiety") / 100f;
        if (f > 0)
        {
            Satiety.fillAmount = f;
        }
        else
        {
            DeSatiety.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasPotion(gameObject.name, "health") / 100f;
        if (f > 0)
        {
            Health.fillAmount = f;
        }
        else
        {
            DeHealth.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasPotion(gameObject.name, "energy") / 100f;
        if (f > 0)
        {
            Energy.fillAmount = f;
        }
        else
        {
            DeEnergy.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasPotion(gameObject.name, "mood") / 100f;
        if (f > 0)
        {
            Mood.fillAmount = f;
        }
        else
        {
            DeMood.fillAmount = Mathf.Abs(f);
        }

        // The static yourHaveTitle prefix is shared by all potion entries.
        Value.text = yourHaveTitle + DataSaver.GetValueToString(gameObject.name);
        Coins.text = ParameterManager.HasPotion(gameObject.name, "coins").ToString();
    }

    public void Click()
    {
        // The purchase succeeds when the balance minus the price is zero or more. For example, 40
        // coins and a price of 25 leave 15.
        if ((ParameterManager.Coins - (ParameterManager.HasPotion(gameObject.name, "coins"))) >= 0)
        {
            ParameterManager.Coins = ParameterManager.Coins - ParameterManager.HasPotion(gameObject.name, "coins");

            ParameterManager.IncreaseExperience();

            DataSaver.Save("Coins", ParameterManager.Coins);

            // The owned count is raised by one from its stored value before SaveAll is called.
            DataSaver.Save(gameObject.name, DataSaver.GetValueToInt(gameObject.name) + 1);

            DataSaver.SaveAll();

            // The observer reads both fields, so the flag and the name are set together.
            PotionObserver.wasBuyed = true;
            PotionObserver.nameBuyedPotion = gameObject.name;

            // Calling Start again refreshes the bars and the owned-count text after the purchase.
            Start();
            // These are assigned on the prefab before Instantiate, so each spawned icon carries
            // this entry's index.
            iconsPrefab.GetComponent<IconsAnimation>().buttonTag = "homeButton";
            iconsPrefab.GetComponent<IconsAnimation>().iconIndex = iconIndex;
            Instantiate(iconsPrefab, new Vector3(transform.position.x - positionX, transform.position.y, transform.position.z), transform.rotation, roomTransform);

            MainSoundManager.MakeBuyingSound();
        }
        else
        {
            // The shortfall is price minus balance; for example, a price of 25 with 10 coins
            // stores "15".
            NeedMoneyMenu.howMuchNotEnaugh = (ParameterManager.HasPotion(gameObject.name, "coins") - ParameterManager.Coins).ToString();

            needMoneyMenu.SetActive(true);
        }
    }

    public void UpdateLanguageTexts()
    {
        Value.text = yourHaveTitle + DataSaver.GetValueToString(gameObject.name);
    }

    public void OnEnable()
    {
        // Redraws whenever the entry is re-enabled, so counts stay current when the shop is
        // reopened.
        Start();
    }
}
