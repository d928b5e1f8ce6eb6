/*
 * Seeds and wraps the game's saved state in Unity PlayerPrefs: progress counters, coins, five
 * float stats, and one integer count per food, drink and booster item. InitializationKeys writes a
 * default only for keys that are absent. It must run before code that reads these keys if that
 * code should see the seeded defaults rather than PlayerPrefs' own fallback. The static Save and
 * GetValueTo* helpers are thin wrappers over the matching PlayerPrefs setters and getters. SaveAll
 * flushes pending writes to disk.
 */
using UnityEngine;

public class DataSaver : MonoBehaviour
{
	public static void InitializationKeys()
	{
		// Each key is seeded only when HasKey is false, so calling this on every launch never
		// overwrites a saved value; a key deleted from PlayerPrefs gets its default back on the
		// next call.
		if (!PlayerPrefs.HasKey("NumberScene"))
		{
			PlayerPrefs.SetInt("NumberScene", 1);
		}
		if (!PlayerPrefs.HasKey("Experience"))
		{
			PlayerPrefs.SetInt("Experience", 0);
		}
		if (!PlayerPrefs.HasKey("MaxExperience"))
		{
			PlayerPrefs.SetInt("MaxExperience", 30);
		}
		if (!PlayerPrefs.HasKey("MinExperience"))
		{
			PlayerPrefs.SetInt("MinExperience", 0);
		}
		if (!PlayerPrefs.HasKey("Level"))
		{
			PlayerPrefs.SetInt("Level", 1);
		}
		if (!PlayerPrefs.HasKey("Coins"))
		{
			// Coins start at 1000 on a fresh install; NumberScene, Level, Experience,
			// MinExperience and MaxExperience start at 1, 1, 0, 0 and 30.
			PlayerPrefs.SetInt("Coins", 1000);
		}
		if (!PlayerPrefs.HasKey("Sleep"))
		{
			PlayerPrefs.SetInt("Sleep", 0);
		}
		if (!PlayerPrefs.HasKey("Health"))
		{
			// Health, Energy, Satiety, Mood and Hygiene are the only keys written with SetFloat
			// here, so readers must use the float getter (GetValueToFloat) for them and the int
			// getters for every other key.
			PlayerPrefs.SetFloat("Health", 100f);
		}
		if (!PlayerPrefs.HasKey("Energy"))
		{
			PlayerPrefs.SetFloat("Energy", 100f);
		}
		if (!PlayerPrefs.HasKey("Satiety"))
		{
			PlayerPrefs.SetFloat("Satiety", 55f);
		}
		if (!PlayerPrefs.HasKey("Mood"))
		{
			PlayerPrefs.SetFloat("Mood", 55f);
		}
		if (!PlayerPrefs.HasKey("Hygiene"))
		{
			PlayerPrefs.SetFloat("Hygiene", 55f);
		}
		// From here on, every key is an item count starting at 0. FoodObserver looks these counts
		// up by GameObject name, so each key must match an item object's name exactly, including
		// case.
		if (!PlayerPrefs.HasKey("FishSoup"))
		{
			PlayerPrefs.SetInt("FishSoup", 0);
		}
		if (!PlayerPrefs.HasKey("FriedFish"))
		{
			PlayerPrefs.SetInt("FriedFish", 0);
		}
		if (!PlayerPrefs.HasKey("GrilledChicken"))
		{
			PlayerPrefs.SetInt("GrilledChicken", 0);
		}
		if (!PlayerPrefs.HasKey("Pizza"))
		{
			PlayerPrefs.SetInt("Pizza", 0);
		}
		if (!PlayerPrefs.HasKey("Potato"))
		{
			PlayerPrefs.SetInt("Potato", 0);
		}
		if (!PlayerPrefs.HasKey("PumpkinSoup"))
		{
			PlayerPrefs.SetInt("PumpkinSoup", 0);
		}
		if (!PlayerPrefs.HasKey("Rolls"))
		{
			PlayerPrefs.SetInt("Rolls", 0);
		}
		if (!PlayerPrefs.HasKey("Steak"))
		{
			PlayerPrefs.SetInt("Steak", 0);
		}
		if (!PlayerPrefs.HasKey("Bread"))
		{
			PlayerPrefs.SetInt("Bread", 0);
		}
		if (!PlayerPrefs.HasKey("Bun"))
		{
			PlayerPrefs.SetInt("Bun", 0);
		}
		if (!PlayerPrefs.HasKey("Cheese"))
		{
			PlayerPrefs.SetInt("Cheese", 0);
		}
		if (!PlayerPrefs.HasKey("FruitPorridge"))
		{
			PlayerPrefs.SetInt("FruitPorridge", 0);
		}
		if (!PlayerPrefs.HasKey("Omelette"))
		{
			PlayerPrefs.SetInt("Omelette", 0);
		}
		if (!PlayerPrefs.HasKey("Pancakes"))
		{
			PlayerPrefs.SetInt("Pancakes", 0);
		}
		if (!PlayerPrefs.HasKey("Rice"))
		{
			PlayerPrefs.SetInt("Rice", 0);
		}
		if (!PlayerPrefs.HasKey("Sandwich"))
		{
			PlayerPrefs.SetInt("Sandwich", 0);
		}
		// Drink counts follow; like the meal counts above, they are plain int keys seeded to 0.
		if (!PlayerPrefs.HasKey("Cappuccino"))
		{
			PlayerPrefs.SetInt("Cappuccino", 0);
		}
		if (!PlayerPrefs.HasKey("Cocktail"))
		{
			PlayerPrefs.SetInt("Cocktail", 0);
		}
		if (!PlayerPrefs.HasKey("Cocoa"))
		{
			PlayerPrefs.SetInt("Cocoa", 0);
		}
		if (!PlayerPrefs.HasKey("Juice"))
		{
			PlayerPrefs.SetInt("Juice", 0);
		}
		if (!PlayerPrefs.HasKey("Milk"))
		{
			PlayerPrefs.SetInt("Milk", 0);
		}
		if (!PlayerPrefs.HasKey("TeaBlack"))
		{
			PlayerPrefs.SetInt("TeaBlack", 0);
		}
		if (!PlayerPrefs.HasKey("TeaGreen"))
		{
			PlayerPrefs.SetInt("TeaGreen", 0);
		}
		if (!PlayerPrefs.HasKey("Water"))
		{
			PlayerPrefs.SetInt("Water", 0);
		}
		// Fruit counts; the key names are matched verbatim, so any renaming has to be mirrored in
		// the item objects' names.
		if (!PlayerPrefs.HasKey("Apple"))
		{
			PlayerPrefs.SetInt("Apple", 0);
		}
		if (!PlayerPrefs.HasKey("Banana"))
		{
			PlayerPrefs.SetInt("Banana", 0);
		}
		if (!PlayerPrefs.HasKey("Kiwi"))
		{
			PlayerPrefs.SetInt("Kiwi", 0);
		}
		if (!PlayerPrefs.HasKey("Orange"))
		{
			PlayerPrefs.SetInt("Orange", 0);
		}
		if (!PlayerPrefs.HasKey("Pear"))
		{
			PlayerPrefs.SetInt("Pear", 0);
		}
		if (!PlayerPrefs.HasKey("Straberry"))
		{
			PlayerPrefs.SetInt("Straberry", 0);
		}
		if (!PlayerPrefs.HasKey("Watermelon"))
		{
			PlayerPrefs.SetInt("Watermelon", 0);
		}
		// Snack item counts, all seeded to 0.
		if (!PlayerPrefs.HasKey("Carrot"))
		{
			PlayerPrefs.SetInt("Carrot", 0);
		}
		if (!PlayerPrefs.HasKey("Cookies"))
		{
			PlayerPrefs.SetInt("Cookies", 0);
		}
		if (!PlayerPrefs.HasKey("Honey"))
		{
			PlayerPrefs.SetInt("Honey", 0);
		}
		if (!PlayerPrefs.HasKey("Mushroom"))
		{
			PlayerPrefs.SetInt("Mushroom", 0);
		}
		if (!PlayerPrefs.HasKey("Peas"))
		{
			PlayerPrefs.SetInt("Peas", 0);
		}
		if (!PlayerPrefs.HasKey("RedCaviar"))
		{
			PlayerPrefs.SetInt("RedCaviar", 0);
		}
		if (!PlayerPrefs.HasKey("Salad"))
		{
			PlayerPrefs.SetInt("Salad", 0);
		}
		if (!PlayerPrefs.HasKey("Sausage"))
		{
			PlayerPrefs.SetInt("Sausage", 0);
		}
		// Sweet item counts, all seeded to 0.
		if (!PlayerPrefs.HasKey("Applepie"))
		{
			PlayerPrefs.SetInt("Applepie", 0);
		}
		if (!PlayerPrefs.HasKey("Cake"))
		{
			PlayerPrefs.SetInt("Cake", 0);
		}
		if (!PlayerPrefs.HasKey("Chocolate"))
		{
			PlayerPrefs.SetInt("Chocolate", 0);
		}
		if (!PlayerPrefs.HasKey("Donuts"))
		{
			PlayerPrefs.SetInt("Donuts", 0);
		}
		if (!PlayerPrefs.HasKey("IceCream"))
		{
			PlayerPrefs.SetInt("IceCream", 0);
		}
		if (!PlayerPrefs.HasKey("Jelly"))
		{
			PlayerPrefs.SetInt("Jelly", 0);
		}
		if (!PlayerPrefs.HasKey("Lollipop"))
		{
			PlayerPrefs.SetInt("Lollipop", 0);
		}
		if (!PlayerPrefs.HasKey("WhiteChocolate"))
		{
			PlayerPrefs.SetInt("WhiteChocolate", 0);
		}
		if (!PlayerPrefs.HasKey("Peach"))
		{
			PlayerPrefs.SetInt("Peach", 0);
		}
		// The remaining keys are booster-style items in Big, Medium or Small variants, each stored
		// as its own int count.
		if (!PlayerPrefs.HasKey("Baby"))
		{
			PlayerPrefs.SetInt("Baby", 0);
		}
		if (!PlayerPrefs.HasKey("EnergyBig"))
		{
			PlayerPrefs.SetInt("EnergyBig", 0);
		}
		if (!PlayerPrefs.HasKey("EnergySmall"))
		{
			PlayerPrefs.SetInt("EnergySmall", 0);
		}
		if (!PlayerPrefs.HasKey("Giant"))
		{
			PlayerPrefs.SetInt("Giant", 0);
		}
		if (!PlayerPrefs.HasKey("GrowthBig"))
		{
			PlayerPrefs.SetInt("GrowthBig", 0);
		}
		if (!PlayerPrefs.HasKey("GrowthMedium"))
		{
			PlayerPrefs.SetInt("GrowthMedium", 0);
		}
		if (!PlayerPrefs.HasKey("GrowthSmall"))
		{
			PlayerPrefs.SetInt("GrowthSmall", 0);
		}
		if (!PlayerPrefs.HasKey("HappinessBig"))
		{
			PlayerPrefs.SetInt("HappinessBig", 0);
		}
		if (!PlayerPrefs.HasKey("HappinessSmall"))
		{
			PlayerPrefs.SetInt("HappinessSmall", 0);
		}
		if (!PlayerPrefs.HasKey("HealthBig"))
		{
			PlayerPrefs.SetInt("HealthBig", 0);
		}
		if (!PlayerPrefs.HasKey("HealthSmall"))
		{
			PlayerPrefs.SetInt("HealthSmall", 0);
		}
		if (!PlayerPrefs.HasKey("MoodBig"))
		{
			PlayerPrefs.SetInt("MoodBig", 0);
		}
		if (!PlayerPrefs.HasKey("MoodSmall"))
		{
			PlayerPrefs.SetInt("MoodSmall", 0);
		}
		if (!PlayerPrefs.HasKey("SatietyBig"))
		{
			PlayerPrefs.SetInt("SatietyBig", 0);
		}
		if (!PlayerPrefs.HasKey("SatietySmall"))
		{
			// Last default; with every key present, a second call to InitializationKeys does no
			// writes.
			PlayerPrefs.SetInt("SatietySmall", 0);
		}
	}

	/// <summary>
	/// Overload resolution picks by argument type: Save("Health", 50f) stores a float, while
	/// Save("Health", 50) would store an int under the same key.
	/// </summary>
	public static void Save(string savingKey, float savingValue)
	{
		PlayerPrefs.SetFloat(savingKey, savingValue);
	}

	/// <summary>
	/// Integer variant, used for counts, coins and level-style values.
	/// </summary>
	public static void Save(string savingKey, int savingValue)
	{
		PlayerPrefs.SetInt(savingKey, savingValue);
	}

	/// <summary>
	/// Returns PlayerPrefs' float for the key, or PlayerPrefs' default when the key is absent.
	/// </summary>
	public static float GetValueToFloat(string savingKey)
	{
		return PlayerPrefs.GetFloat(savingKey);
	}

	/// <summary>
	/// FoodObserver calls this with item object names to get stock counts; an absent key yields
	/// PlayerPrefs' default of 0.
	/// </summary>
	public static int GetValueToInt(string savingKey)
	{
		return PlayerPrefs.GetInt(savingKey);
	}

	/// <summary>
	/// Reads the key as an int before formatting, so Coins = 1000 returns "1000"; it is meant for
	/// the int keys, not the float stats.
	/// </summary>
	public static string GetValueToString(string savingKey)
	{
		return PlayerPrefs.GetInt(savingKey).ToString();
	}

	/// <summary>
	/// PlayerPrefs.Save writes pending changes to disk right away instead of waiting for the
	/// application to quit.
	/// </summary>
	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}
}
