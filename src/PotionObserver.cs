/*
 * Shows one owned potion at a time and lets the player step forward or back through arrayPotions,
 * skipping potions with a zero count in DataSaver. A placeholder object stands in when nothing is
 * found. Each frame it refreshes the count and moves on when the current potion runs out. The
 * static wasBuyed and nameBuyedPotion pair tells it to jump to a newly bought potion. Display
 * names come from LanguageManager.textContainer.potionButtons by the same index, so that array
 * must line up with arrayPotions.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionObserver : MonoBehaviour
{
    public Text potionName;
    public Text potionCount;
    public GameObject withoutPotion;
    public GameObject[] arrayPotions;

    /// <summary>
    /// The object currently shown: either one entry of arrayPotions or withoutPotion.
    /// </summary>
    GameObject thisPotion;
    int indexPotion;
    /// <summary>
    /// Counts steps taken without finding a potion. Past ±30 the search gives up and shows the
    /// placeholder.
    /// </summary>
    int potionChecker;
    int potionCounter;

    public static bool wasBuyed = false;
    public static string nameBuyedPotion;

    void Start()
    {
        // Starts on the placeholder. Index 0 is checked directly because ChangeToNextPotion
        // advances before checking.
        thisPotion = withoutPotion;
        thisPotion.SetActive(true);

        if (DataSaver.GetValueToInt(arrayPotions[0].name) != 0)
        {
            thisPotion.SetActive(false);
            thisPotion = arrayPotions[0];
            thisPotion.SetActive(true);
            potionChecker = 0;
            indexPotion = 0;
            potionName.text = LanguageManager.textContainer.potionButtons[0];
        }
        else
        {
            ChangeToNextPotion();
        }
    }

    void Update()
    {
        if (wasBuyed == true)
        {
            // Keeps stepping forward each frame until the bought potion is reached and the flag is
            // cleared.
            ChangeToNextPotion();
        }

        else
        if (gameObject.activeSelf && thisPotion.activeInHierarchy == false && withoutPotion.activeInHierarchy == false)
        {
            thisPotion.SetActive(true);
            indexPotion -= 1;
            ChangeToNextPotion();
        }

        if (thisPotion != withoutPotion)
        {
            potionName.text = LanguageManager.textContainer.potionButtons[indexPotion];

            // Once the shown potion's count reaches 0, the view moves to the next owned one.
            potionCounter = DataSaver.GetValueToInt(thisPotion.name);
            if (potionCounter > 0)
            {
                potionCount.text = "×" + potionCounter.ToString();
            }
            else
            {
                ChangeToNextPotion();
            }
        }
    }

    public void ChangeToNextPotion()
    {
        potionChecker += 1;
        if (potionChecker > 30)
        {
            potionChecker = 0;
            thisPotion.SetActive(false);
            thisPotion = withoutPotion;
            thisPotion.SetActive(true);
            potionName.text = string.Empty;
            potionCount.text = string.Empty;
        }
        else
        {
            // Advances first, then tests the new slot, recursing until it finds a match or the
            // checker limit is hit.
            indexPotion += 1;
            if (indexPotion < arrayPotions.Length && indexPotion > -1)
            {
                if (wasBuyed == true)
                {
                    // After a purchase, only the potion whose object name equals nameBuyedPotion
                    // is accepted, whatever the other counts are.
                    if (nameBuyedPotion == arrayPotions[indexPotion].name)
                    {
                        potionChecker = 0;
                        thisPotion.SetActive(false);
                        thisPotion = arrayPotions[indexPotion];
                        thisPotion.SetActive(true);
                        potionName.text = LanguageManager.textContainer.potionButtons[indexPotion];
                        wasBuyed = false;
                    }
                    else
                    {
                        ChangeToNextPotion();
                    }
                }
                else
                {
                    if (DataSaver.GetValueToInt(arrayPotions[indexPotion].name) != 0)
                    {
                        potionChecker = 0;
                        thisPotion.SetActive(false);
                        thisPotion = arrayPotions[indexPotion];
                        thisPotion.SetActive(true);
                        potionName.text = LanguageManager.textContainer.potionButtons[indexPotion];
                    }
                    else
                    {
                        ChangeToNextPotion();
                    }
                }
            }
            // Wraps around. Setting the index to −1 makes the recursive call land on slot 0.
            // Example: with 4 potions, index 4 becomes 0.
            if (indexPotion == arrayPotions.Length)
            {
                indexPotion = -1;
                ChangeToNextPotion();
            }
        }
    }

    public void ChangeToBackPotion()
    {
        // Mirrors ChangeToNextPotion going backward, with the give-up point at −30.
        potionChecker -= 1;
        if (potionChecker < -30)
        {
            potionChecker = 0;
            thisPotion.SetActive(false);
            thisPotion = withoutPotion;
            thisPotion.SetActive(true);
            potionName.text = string.Empty;
            potionCount.text = string.Empty;
        }
        else
        {
            indexPotion -= 1;
            if (indexPotion < arrayPotions.Length && indexPotion > -1)
            {
                if (DataSaver.GetValueToInt(arrayPotions[indexPotion].name) != 0)
                {
                    potionChecker = 0;
                    thisPotion.SetActive(false);
                    thisPotion = arrayPotions[indexPotion];
                    thisPotion.SetActive(true);
                    potionName.text = LanguageManager.textContainer.potionButtons[indexPotion];
                }
                else
                {
                    ChangeToBackPotion();
                }
            }
            // Wraps from −1 to Length, so the recursive call lands on the last slot.
            if (indexPotion == -1)
            {
                indexPotion = arrayPotions.Length;
                ChangeToBackPotion();
            }
        }
    }
}
