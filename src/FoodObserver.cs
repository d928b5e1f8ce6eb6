/*
 * Shows one owned food at a time, cycling through six categories (breakfast, dinner, drinks,
 * fruit, snacks, sweets). Each category pairs item GameObjects with localized names by index, and
 * an item counts as owned when its saved count, keyed by the object's name, is non-zero.
 * ChangeToNextFood and ChangeToBackFood step recursively and call ChangeFoodsArray to wrap across
 * categories. Update keeps the name and count text current, jumps to a newly bought item, and
 * moves on once a count reaches 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodObserver : MonoBehaviour
{
	public Text foodName;

	public Text foodCount;

	public GameObject withoutFood;

	public GameObject[] breakfastFoods;

	public GameObject[] dinnerFoods;

	public GameObject[] drinksFoods;

	public GameObject[] fruitFoods;

	public GameObject[] snackFoods;

	public GameObject[] sweetsFoods;

	private GameObject[] tempArrayFoods;

	private List<string> tempArrayNames;

	private GameObject thisFood;

	/// <summary>
	/// indexArray picks the category (0–5), and indexFood is the position within it; -1 or Length
	/// are transient wrap markers.
	/// </summary>
	private int indexArray;

	private int indexFood;

	/// <summary>
	/// Counts recursive steps that found nothing to show; past ±100 the scan gives up and shows
	/// withoutFood.
	/// </summary>
	private int foodChecker;

	private int foodCounter;

	/// <summary>
	/// When set, the next Update scans forward for the item named nameBuyedFood and clears the flag
	/// once that item is shown.
	/// </summary>
	public static bool wasBuyed = false;

	public static string nameBuyedFood;

	private void Start()
	{
		thisFood = withoutFood;
		thisFood.SetActive(true);
		tempArrayFoods = breakfastFoods;
		tempArrayNames = LanguageManager.textContainer.breakfastButtons;
		// Shows the first breakfast item if it is owned; otherwise it searches forward from index
		// 0.
		if (DataSaver.GetValueToInt(tempArrayFoods[0].name) != 0)
		{
			thisFood.SetActive(false);
			thisFood = tempArrayFoods[0];
			thisFood.SetActive(true);
			foodChecker = 0;
			indexArray = 0;
			indexFood = 0;
			foodName.text = tempArrayNames[0];
		}
		else
		{
			ChangeToNextFood();
		}
	}

	private void Update()
	{
		if (wasBuyed)
		{
			ChangeToNextFood();
		}
		else if (gameObject.activeSelf && !thisFood.activeInHierarchy && !withoutFood.activeInHierarchy)
		{
			thisFood.SetActive(true);
			indexFood--;
			ChangeToNextFood();
			ChangeFoodsArray(indexArray);
		}
		if (thisFood != withoutFood)
		{
			foodName.text = tempArrayNames[indexFood];
			foodCounter = DataSaver.GetValueToInt(thisFood.name);
			// Counts are re-read every frame, so food used up elsewhere is skipped as soon as its
			// saved count hits 0.
			if (foodCounter > 0)
			{
				foodCount.text = "×" + foodCounter;
			}
			else
			{
				ChangeToNextFood();
			}
		}
	}

	public void ChangeToNextFood()
	{
		// Reset to 0 on every hit. With every count at 0, 101 consecutive calls end on the
		// placeholder with empty text.
		foodChecker++;
		if (foodChecker > 100)
		{
			foodChecker = 0;
			thisFood.SetActive(false);
			thisFood = withoutFood;
			thisFood.SetActive(true);
			foodName.text = string.Empty;
			foodCount.text = string.Empty;
			return;
		}
		indexFood++;
		if (indexFood < tempArrayFoods.Length && indexFood > -1)
		{
			if (wasBuyed)
			{
				// While a purchase is pending, the scan skips every item except the bought one,
				// whatever its count.
				if (nameBuyedFood == tempArrayFoods[indexFood].name)
				{
					foodChecker = 0;
					thisFood.SetActive(false);
					thisFood = tempArrayFoods[indexFood];
					thisFood.SetActive(true);
					foodName.text = tempArrayNames[indexFood];
					wasBuyed = false;
				}
				else
				{
					ChangeToNextFood();
				}
			}
			else if (DataSaver.GetValueToInt(tempArrayFoods[indexFood].name) != 0)
			{
				foodChecker = 0;
				thisFood.SetActive(false);
				thisFood = tempArrayFoods[indexFood];
				thisFood.SetActive(true);
				foodName.text = tempArrayNames[indexFood];
			}
			else
			{
				ChangeToNextFood();
			}
		}
		// Running past the end moves to the next category. indexFood is set to -1 so the recursive
		// call's increment lands on 0.
		if (indexFood == tempArrayFoods.Length)
		{
			indexFood = -1;
			indexArray++;
			ChangeFoodsArray(indexArray);
			ChangeToNextFood();
		}
	}

	public void ChangeToBackFood()
	{
		foodChecker--;
		if (foodChecker < -100)
		{
			foodChecker = 0;
			thisFood.SetActive(false);
			thisFood = withoutFood;
			thisFood.SetActive(true);
			foodName.text = string.Empty;
			foodCount.text = string.Empty;
			return;
		}
		indexFood--;
		if (indexFood < tempArrayFoods.Length && indexFood > -1)
		{
			if (DataSaver.GetValueToInt(tempArrayFoods[indexFood].name) != 0)
			{
				foodChecker = 0;
				thisFood.SetActive(false);
				thisFood = tempArrayFoods[indexFood];
				thisFood.SetActive(true);
				foodName.text = tempArrayNames[indexFood];
			}
			else
			{
				ChangeToBackFood();
			}
		}
		// Before the start of a category, setting the index to the previous category's Length makes
		// the decrement in the recursive call land on its last element.
		if (indexFood == -1)
		{
			indexArray--;
			ChangeFoodsArray(indexArray);
			indexFood = tempArrayFoods.Length;
			ChangeToBackFood();
		}
	}

	/// <summary>
	/// tempArrayNames must hold at least as many entries as tempArrayFoods, since both are read
	/// with the same index.
	/// </summary>
	public void ChangeFoodsArray(int indexArr)
	{
		if (indexArr == 0)
		{
			tempArrayFoods = breakfastFoods;
			tempArrayNames = LanguageManager.textContainer.breakfastButtons;
		}
		if (indexArr == 1)
		{
			tempArrayFoods = dinnerFoods;
			tempArrayNames = LanguageManager.textContainer.dinnerButtons;
		}
		if (indexArr == 2)
		{
			tempArrayFoods = drinksFoods;
			tempArrayNames = LanguageManager.textContainer.drinksButtons;
		}
		if (indexArr == 3)
		{
			tempArrayFoods = fruitFoods;
			tempArrayNames = LanguageManager.textContainer.fruitButtons;
		}
		if (indexArr == 4)
		{
			tempArrayFoods = snackFoods;
			tempArrayNames = LanguageManager.textContainer.snackButtons;
		}
		if (indexArr == 5)
		{
			tempArrayFoods = sweetsFoods;
			tempArrayNames = LanguageManager.textContainer.sweetsButtons;
		}
		// Out-of-range indices wrap: 6 becomes breakfast (0) and -1 becomes sweets (5). indexArray
		// is corrected so later steps continue from the wrapped category.
		if (indexArr >= 6)
		{
			indexArray = 0;
			tempArrayFoods = breakfastFoods;
			tempArrayNames = LanguageManager.textContainer.breakfastButtons;
		}
		if (indexArr <= -1)
		{
			indexArray = 5;
			tempArrayFoods = sweetsFoods;
			tempArrayNames = LanguageManager.textContainer.sweetsButtons;
		}
	}
}
