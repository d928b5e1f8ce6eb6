/*
 * Shop entry for one food item, keyed by the GameObject's name. On start and on each enable it
 * reads the item's satiety, health, energy and mood effects and its price from
 * ParameterManager.HasFoodToInt. Each effect is drawn as a bar fill, with positive values on the
 * plain image and the rest on its De counterpart. Click spends the price if the balance covers it,
 * stores the new balance and the owned count through DataSaver, flags FoodObserver with the bought
 * name, redraws, and spawns an icon animation. Otherwise it opens the money menu with the
 * shortfall.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buy : MonoBehaviour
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
        // Satiety is divided by 40 and the other effects by 20, so a satiety of 10 fills a quarter
        // of its bar while a health of 10 fills half. Zero takes the else branch and sets the De
        // bar to 0.
        float f = ParameterManager.HasFoodToInt(gameObject.name, "satiety") / 40f;
        if (f > 0)
        {
            Satiety.fillAmount = f;
        }
        else
        {
            DeSatiety.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasFoodToInt(gameObject.name, "health") / 20f;
        if (f > 0)
        {
            Health.fillAmount = f;
        }
        else
        {
            DeHealth.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasFoodToInt(gameObject.name, "energy") / 20f;
        if (f > 0)
        {
            Energy.fillAmount = f;
        }
        else
        {
            DeEnergy.fillAmount = Mathf.Abs(f);
        }

        f = ParameterManager.HasFoodToInt(gameObject.name, "mood") / 20f;
        if (f > 0)
        {
            Mood.fillAmount = f;
        }
        else
        {
            DeMood.fillAmount = Mathf.Abs(f);
        }
        // yourHaveTitle is static, so one prefix is shared by every Buy entry.
        Value.text = yourHaveTitle + DataSaver.GetValueToString(gameObject.name);
        Coins.text = ParameterManager.HasFoodToInt(gameObject.name, "coins").ToString();
    }

    public void Click()
    {
        // A price equal to the balance is allowed. For example, 30 coins against a price of 30
        // leaves 0 and the purchase goes through.
        if ((ParameterManager.Coins - (ParameterManager.HasFoodToInt(gameObject.name, "coins"))) >= 0)
        {
            ParameterManager.Coins = ParameterManager.Coins - ParameterManager.HasFoodToInt(gameObject.name, "coins");

            ParameterManager.IncreaseExperience();

            DataSaver.Save("Coins", ParameterManager.Coins);

            // The owned count is the stored value plus one, written before SaveAll is called.
            DataSaver.Save(gameObject.name, DataSaver.GetValueToInt(gameObject.name) + 1);

            DataSaver.SaveAll();

            FoodObserver.wasBuyed = true;
            FoodObserver.nameBuyedFood = gameObject.name;

            // Re-running Start redraws the bars and shows the newly stored owned count.
            Start();

            // These fields are set on the prefab itself before Instantiate, so the clone copies
            // this button's icon index.
            iconsPrefab.GetComponent<IconsAnimation>().buttonTag = "homeButton";
            iconsPrefab.GetComponent<IconsAnimation>().iconIndex = iconIndex;
            Instantiate(iconsPrefab, new Vector3(transform.position.x - positionX, transform.position.y, transform.position.z), transform.rotation, roomTransform);

            MainSoundManager.MakeBuyingSound();
        }
        else
        {
            // For example, a price of 30 with 12 coins stores "18".
            NeedMoneyMenu.howMuchNotEnaugh = (ParameterManager.HasFoodToInt(gameObject.name, "coins") - ParameterManager.Coins).ToString();

            needMoneyMenu.SetActive(true);
        }
    }

    public void UpdateLanguageTexts()
    {
        Value.text = yourHaveTitle + DataSaver.GetValueToString(gameObject.name);
    }

    /// <summary>
    /// Redraws each time the entry becomes active, so reopening the shop shows the current stored
    /// count.
    /// </summary>
    public void OnEnable()
    {
        Start();
    }
}
